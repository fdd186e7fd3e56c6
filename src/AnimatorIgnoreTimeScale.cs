/*
 * Each frame, sets the attached Animator to unscaled time so its animations keep playing when
 * Time.timeScale slows or pauses the game.
 */
using UnityEngine;

/// <summary>
/// 让Animator组件忽略TimeScale变化
/// </summary>
public class AnimatorIgnoreTimeScale : MonoBehaviour
{
    private Animator animator;

    void Awake()
    {
        animator = this.GetComponent<Animator>();
    }

    void Start()
    {
       
    }

    void Update()
    {
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
    }
}
