/*
 * Once more than 60 seconds of scaled game time have passed since the last run, unloads unused
 * assets and forces a garbage collection.
 */
using UnityEngine;

public class AutoClearMemory : MonoBehaviour
{
    protected float lastTime = 0;
    protected float interval = 60f;   
    void Start()
    {
        
    }

    void Update()
    {
        if (Time.time - lastTime > interval)
        {
            lastTime = Time.time;
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }
}
