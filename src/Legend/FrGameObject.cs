using System.Collections;

namespace Legend
{
    /// <summary>
    /// One object loaded by FrAssetBundleManager: the asset once loading is done.
    /// </summary>
    public class FrGameObject
    {
        public string name = string.Empty;
        public UnityEngine.Object asset;
        public bool isDone;

        /// <summary>
        /// Coroutine that yields each frame until the load is done.
        /// </summary>
        public IEnumerator WaitForDone()
        {
            while (!isDone)
            {
                yield return null;
            }
        }
    }
}
