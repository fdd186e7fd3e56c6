// Stand-in for the DOTween plug-in (Demigiant): the tweens the game starts. The shortcut extensions build linear tweens
// (eases are accepted and not applied) that a hidden component on a DontDestroyOnLoad GameObject advances every frame
// by Time.deltaTime; a tween whose target was destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		OutSine,
		InExpo,
		InOutCubic,
		OutElastic
	}

	public enum LoopType
	{
		Restart,
		Yoyo,
		Incremental
	}

	public enum RotateMode
	{
		Fast,
		FastBeyond360,
		LocalAxisAdd
	}

	public class Tweener
	{
		internal readonly UnityEngine.Object target;
		internal object id;
		internal bool killed;
		readonly float duration;
		readonly float[] endValue;
		readonly Func<float[]> getter;
		readonly Action<float[]> setter;
		readonly bool shortestAngles;
		float[] from;
		float[] to;
		float delay;
		float delayLeft;
		float position;
		int loops = 1;
		int completedLoops;
		LoopType loopType;
		bool relative;
		bool started;
		bool paused;
		TweenCallback onComplete;

		internal Tweener(UnityEngine.Object target, float duration, float[] endValue, Func<float[]> getter, Action<float[]> setter, bool shortestAngles = false)
		{
			this.target = target;
			this.duration = duration;
			this.endValue = endValue;
			this.getter = getter;
			this.setter = setter;
			this.shortestAngles = shortestAngles;
			DOTween.Add(this);
		}

		/// <summary>
		/// The ease is ignored and every tween moves linearly, unlike DOTween, which applies it
		/// (OutQuad by default).
		/// </summary>
		public Tweener SetEase(Ease ease)
		{
			return this;
		}

		/// <summary>
		/// The curve is ignored as well, where DOTween would ease by it.
		/// </summary>
		public Tweener SetEase(AnimationCurve animCurve)
		{
			return this;
		}

		public Tweener SetDelay(float delay)
		{
			this.delay = delay;
			delayLeft = delay;
			return this;
		}

		public Tweener SetRelative()
		{
			relative = true;
			return this;
		}

		public Tweener SetLoops(int loops)
		{
			return SetLoops(loops, LoopType.Restart);
		}

		public Tweener SetLoops(int loops, LoopType loopType)
		{
			this.loops = loops == 0 ? 1 : loops;
			this.loopType = loopType;
			return this;
		}

		public Tweener OnComplete(TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		public Tweener SetId(object id)
		{
			this.id = id;
			return this;
		}

		public void Kill(bool complete = false)
		{
			if (killed)
			{
				return;
			}
			if (complete)
			{
				Complete();
			}
			killed = true;
		}

		internal void Update(float deltaTime)
		{
			if (paused)
			{
				return;
			}
			if ((object)target != null && target == null)
			{
				killed = true;
				return;
			}
			if (delayLeft > 0f)
			{
				delayLeft -= deltaTime;
				if (delayLeft > 0f)
				{
					return;
				}
				deltaTime = -delayLeft;
				delayLeft = 0f;
			}
			if (!started)
			{
				Startup();
			}
			if (duration <= 0f)
			{
				Complete();
				return;
			}
			position += deltaTime;
			while (position >= duration)
			{
				completedLoops++;
				if (loops > 0 && completedLoops >= loops)
				{
					Complete();
					return;
				}
				position -= duration;
			}
			Apply(completedLoops, position / duration);
		}

		internal void Rewind(bool includeDelay)
		{
			if (started)
			{
				Apply(0, 0f);
			}
			position = 0f;
			completedLoops = 0;
			if (includeDelay)
			{
				delayLeft = delay;
			}
			paused = true;
		}

		void Startup()
		{
			started = true;
			from = getter();
			to = new float[endValue.Length];
			for (int i = 0; i < to.Length; i++)
			{
				to[i] = relative ? from[i] + endValue[i] : endValue[i];
				if (shortestAngles)
				{
					float diff = (to[i] - from[i]) % 360f;
					if (diff > 180f)
					{
						diff -= 360f;
					}
					else if (diff < -180f)
					{
						diff += 360f;
					}
					to[i] = from[i] + diff;
				}
			}
		}

		// The value in loop number loop at fraction t of it.
		void Apply(int loop, float t)
		{
			if (loopType == LoopType.Incremental)
			{
				t += loop;
			}
			else if (loopType == LoopType.Yoyo && loop % 2 == 1)
			{
				t = 1f - t;
			}
			float[] value = new float[from.Length];
			for (int i = 0; i < value.Length; i++)
			{
				value[i] = from[i] + (to[i] - from[i]) * t;
			}
			setter(value);
		}

		void Complete()
		{
			if (killed)
			{
				return;
			}
			if ((object)target == null || target != null)
			{
				if (!started)
				{
					Startup();
				}
				Apply(loops > 0 ? loops - 1 : completedLoops, 1f);
			}
			killed = true;
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}

	public static class DOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();
		static DOTweenComponent driver;

		public static void Init()
		{
			EnsureDriver();
		}

		public static int Kill(object targetOrId, bool complete = false)
		{
			int count = 0;
			foreach (Tweener t in tweens.ToArray())
			{
				if (!t.killed && Matches(t, targetOrId))
				{
					t.Kill(complete);
					count++;
				}
			}
			return count;
		}

		public static int Rewind(object targetOrId, bool includeDelay = true)
		{
			int count = 0;
			foreach (Tweener t in tweens)
			{
				if (!t.killed && Matches(t, targetOrId))
				{
					t.Rewind(includeDelay);
					count++;
				}
			}
			return count;
		}

		static bool Matches(Tweener t, object targetOrId)
		{
			return (object)t.target == targetOrId || (t.id != null && t.id.Equals(targetOrId));
		}

		internal static void Add(Tweener t)
		{
			EnsureDriver();
			tweens.Add(t);
		}

		static void EnsureDriver()
		{
			if (driver == null)
			{
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<DOTweenComponent>();
			}
		}

		internal static void Update(float deltaTime)
		{
			foreach (Tweener t in tweens.ToArray())
			{
				if (t.killed)
				{
					continue;
				}
				try
				{
					t.Update(deltaTime);
				}
				catch (Exception e)
				{
					t.killed = true;
					Debug.LogError(e);
				}
			}
			tweens.RemoveAll(t => t.killed);
		}
	}

	// The hidden driver: advances every live tween once a frame.
	public sealed class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			DOTween.Update(Time.deltaTime);
		}
	}

	public static class ShortcutExtensions
	{
		static float[] V(Vector3 v)
		{
			return new float[] { v.x, v.y, v.z };
		}

		static Vector3 V3(float[] v)
		{
			return new Vector3(v[0], v[1], v[2]);
		}

		static float[] C(Color c)
		{
			return new float[] { c.r, c.g, c.b, c.a };
		}

		static Color Alpha(Color c, float a)
		{
			c.a = a;
			return c;
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, V(endValue), () => V(target.localScale), v => target.localScale = V3(v));
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, new float[] { endValue }, () => new float[] { target.localScale.x }, v => target.localScale = new Vector3(v[0], target.localScale.y, target.localScale.z));
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, new float[] { endValue }, () => new float[] { target.localScale.y }, v => target.localScale = new Vector3(target.localScale.x, v[0], target.localScale.z));
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, V(endValue), () => V(target.position), v => target.position = V3(v));
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, V(endValue), () => V(target.localPosition), v => target.localPosition = V3(v));
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, new float[] { endValue }, () => new float[] { target.localPosition.x }, v => target.localPosition = new Vector3(v[0], target.localPosition.y, target.localPosition.z));
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, new float[] { endValue }, () => new float[] { target.localPosition.y }, v => target.localPosition = new Vector3(target.localPosition.x, v[0], target.localPosition.z));
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			if (mode == RotateMode.LocalAxisAdd)
			{
				Quaternion start = Quaternion.identity;
				return new Tweener(target, duration, V(endValue), () => { start = target.rotation; return new float[3]; }, v => target.rotation = start * Quaternion.Euler(V3(v)));
			}
			return new Tweener(target, duration, V(endValue), () => V(target.eulerAngles), v => target.eulerAngles = V3(v), mode == RotateMode.Fast);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			if (mode == RotateMode.LocalAxisAdd)
			{
				Quaternion start = Quaternion.identity;
				return new Tweener(target, duration, V(endValue), () => { start = target.localRotation; return new float[3]; }, v => target.localRotation = start * Quaternion.Euler(V3(v)));
			}
			return new Tweener(target, duration, V(endValue), () => V(target.localEulerAngles), v => target.localEulerAngles = V3(v), mode == RotateMode.Fast);
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
		{
			return new Tweener(target, duration, new float[] { endValue.x, endValue.y }, () => new float[] { target.anchoredPosition.x, target.anchoredPosition.y }, v => target.anchoredPosition = new Vector2(v[0], v[1]));
		}

		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return new Tweener(target, duration, new float[] { endValue }, () => new float[] { target.color.a }, v => target.color = Alpha(target.color, v[0]));
		}

		public static Tweener DOColor(this Image target, Color endValue, float duration)
		{
			return new Tweener(target, duration, C(endValue), () => C(target.color), v => target.color = new Color(v[0], v[1], v[2], v[3]));
		}

		public static Tweener DOFade(this Text target, float endValue, float duration)
		{
			return new Tweener(target, duration, new float[] { endValue }, () => new float[] { target.color.a }, v => target.color = Alpha(target.color, v[0]));
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return new Tweener(target, duration, new float[] { endValue }, () => new float[] { target.alpha }, v => target.alpha = v[0]);
		}

		public static Tweener DOFade(this Material target, float endValue, string property, float duration)
		{
			return new Tweener(target, duration, new float[] { endValue }, () => new float[] { target.GetColor(property).a }, v => target.SetColor(property, Alpha(target.GetColor(property), v[0])));
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}
	}
}
