/*
 * Routes scene loading, prefab loading and GameObject destruction through a swappable ILoader,
 * which defaults to one built on Resources and SceneManager. The ResourcesLoad static constructor
 * installs that default and creates a persistent MemoryRecover object whose ResourcesObsever polls
 * a shared counter. UnloadAsset increments NowMemoryRecoveryCount, and roughly every 0.1 seconds
 * the observer resets it to zero once it reaches MemoryRecoveryCount.
 */
using LitJson;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Libra.Unity
{
	internal class ResourcesObsever : MonoBehaviour
	{
		float m_StartTime;

		private void Awake()
		{
			GameObject.DontDestroyOnLoad(this.gameObject);
			m_StartTime = Time.time;
		}

		void Update()
		{
			if(Time.time - m_StartTime > 0.1f)
			{
				m_StartTime = Time.time;
				// A count of zero or less disables the reset; with the default 6, the counter
				// returns to 0 at the first check after six unloads.
				if(ResourcesLoad.MemoryRecoveryCount > 0 && ResourcesLoad.NowMemoryRecoveryCount >= ResourcesLoad.MemoryRecoveryCount)
				{
					ResourcesLoad.NowMemoryRecoveryCount = 0;
				}
			}
		}
	}


	public class ResourcesLoad
	{
		/// <summary>
		/// 基本ローダー
		/// </summary>
		public static readonly ILoader DefaultLoader = new DefaultResourceLoader();

		internal static int MemoryRecoveryCount = 6;
		internal static int NowMemoryRecoveryCount = 0;

		public interface ILoader
		{
			AsyncOperation LoadSceneAsync(string sceneName);
			void DestroyScene(string sceneName);
			T OnLoadPrefab<T>(string path) where T : UnityEngine.Object;
			GameObject OnLoadPrefabGameObject(string path);
			void OnUnloadGameObject(GameObject obj);
		}

		class DefaultResourceLoader : ILoader
		{
			public AsyncOperation LoadSceneAsync(string levelName)
			{
				return SceneManager.LoadSceneAsync(levelName);
			}

			/// <summary>
			/// The default loader does nothing here, because SceneManager.LoadSceneAsync replaces
			/// the active scene.
			/// </summary>
			public void DestroyScene(string sceneName)
			{
			}

			/// <summary>
			/// プレハブの読み込み。コンポなど
			/// </summary>
			public T OnLoadPrefab<T>(string path) where T : UnityEngine.Object
			{
				return Resources.Load<T>(path);
			}
			/// <summary>
			/// GameObjectデータとして読み込み
			/// </summary>
			public GameObject OnLoadPrefabGameObject(string path)
			{
				// Using "as" makes a missing path and a non-GameObject asset alike yield null,
				// which is logged and returned instead of being instantiated.
				GameObject prefab = Resources.Load(path) as GameObject;
				if (prefab == null)
				{
					//存在しないPrefab
					Debug.LogError("不存在的Prefab路径 " + path);
					return null;
				}
				var obj = GameObject.Instantiate(prefab);
				return obj;
			}

			/// <summary>
			/// ゲームオブジェクト削除呼び出し
			/// </summary>
			public void OnUnloadGameObject(GameObject obj)
			{
				GameObject.Destroy(obj);
			}
		}

		/// <summary>
		/// ロード方法の設定
		/// </summary>
		public static void SetLoader(ILoader loader)
		{
			// Null is ignored, so k_Loader stays non-null once the static constructor has
			// installed the default.
			if (loader != null)
			{
				k_Loader = loader;
			}
		}

		static ResourcesLoad()
		{
			var obj = new GameObject("MemoryRecover");
			obj.AddComponent<ResourcesObsever>();
			// DefaultLoader's field initializer has already run by this point, so the default
			// instance exists.
			SetLoader(DefaultLoader);
		}

		public static void SetMemoryRecoveryCount(int count)
		{
			// Clamped to at least 1, so 0 or a negative becomes 1.
			MemoryRecoveryCount = Mathf.Max(1, count);
		}

		/// <summary>
		/// シーンの非同期読み込み
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return k_Loader.LoadSceneAsync(sceneName);
		}

		public static void DestroyScene(string sceneName)
		{
			k_Loader.DestroyScene(sceneName);
		}

		/// <summary>
		/// 文件载入
		/// </summary>
		public static T LoadAssetWithoutInstance<T>(string path) where T : UnityEngine.Object
		{
			return k_Loader.OnLoadPrefab<T>(path);
		}

		/// <summary>
		/// 載入文件
		/// </summary>
		public static GameObject LoadAsset(string path)
		{
			GameObject ret = null;
			ret = LoadGameObject(path);

			return ret;
		}

		/// <summary>
		///载入文件
		/// </summary>
		public static T LoadAsset<T>(string path) where T : UnityEngine.Object
		{
			var prefab = LoadAsset(path);
			return prefab.GetComponent<T>();
		}
		/// <summary>
		/// Bypasses k_Loader and always loads and instantiates through Resources directly.
		/// </summary>
		public static T LoadAssetByResourceLoad<T>(string path) where T : UnityEngine.Object
		{
			var prefab = Resources.Load(path) as GameObject;
			var obj = GameObject.Instantiate(prefab) as GameObject;
			return obj.GetComponent<T>();
		}

		/// <summary>
		/// ゲームオブジェクトの複製
		/// </summary>
		public static GameObject CloneAsset(GameObject asset)
		{
			// Copies position, rotation and localScale from the source onto the clone.
			var obj = GameObject.Instantiate(asset) as GameObject;
			obj.transform.position = asset.transform.position;
			obj.transform.rotation = asset.transform.rotation;
			obj.transform.localScale = asset.transform.localScale;
			return obj;
		}

		/// <summary>
		/// ゲームの削除
		/// </summary>
		public static void UnloadAsset(GameObject target)
		{
			// A null target is neither passed to the loader nor counted.
			if (target != null)
			{
				k_Loader.OnUnloadGameObject(target);
				NowMemoryRecoveryCount++;
			}

		}

		/// <summary>
		/// GameObjectデータとして読み込み
		/// </summary>
		private static GameObject LoadGameObject(string path)
		{
			GameObject prefab = k_Loader.OnLoadPrefabGameObject(path);
			return prefab;
		}
		private static ILoader k_Loader;
	}
}
