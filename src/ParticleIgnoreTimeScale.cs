/*
 * Steps the attached particle system and its children by unscaled frame time each frame, so the
 * effect keeps playing while Time.timeScale slows or pauses the game.
 */
using UnityEngine;


/// <summary>
/// 粒子忽略时间缩放.
/// </summary>
public class ParticleIgnoreTimeScale : MonoBehaviour
{
    /// <summary>
    /// 上个时间.
    /// </summary>
    private double lastTime;
    /// <summary>
    /// 粒子系统.
    /// </summary>
    private ParticleSystem particle;

    private void Awake()
    {
        particle = this.GetComponent<ParticleSystem>();
    }

    private void Start()
    {
    }

    private void Update()
    {
        particle.Simulate(Time.unscaledDeltaTime, true, false);
    }

}
