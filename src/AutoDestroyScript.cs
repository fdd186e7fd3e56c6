/*
 * Destroys its GameObject life seconds after Start, optionally looping a sound from delayTime
 * until destruction.
 */
using UnityEngine;

/// <summary>
/// 自动销毁脚本
/// </summary>
public class AutoDestroyScript : MonoBehaviour
{
    public float life;
    protected float createdTime = 0.0f;
    public float delayTime =0;
    public string soundname = string.Empty;

    void Start()
    {
        createdTime = Time.time;
    }

    void Update()
    {
        if(Time.time - createdTime>delayTime)
        {
            if (soundname != string.Empty)
            {
                AudioManager.GetInstance().PlaySoundLoop("Audio/" + soundname);
            }
            // Pushed far beyond any normal lifetime so the sound starts only once. Example:
            // delayTime 1 and life 3 start the sound after about 1 s and stop it with the object
            // after 3 s.
            delayTime = 99999;
        }
        if (Time.time - createdTime > life)
        {
            if (soundname != string.Empty)
            {
                AudioManager.GetInstance().StopSound(soundname);
            }
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Also stops the sound when other code destroys the object before life runs out.
    /// </summary>
    void OnDestroy()
    {
        if(soundname != string.Empty)
        {
            AudioManager.GetInstance().StopSound(soundname);
        }
    }
}
