/*
 * Keeps a UI label over a world object and hides it while geometry blocks the view. Each frame,
 * Update casts a ray from the main camera to target against the BuildingLabelMask layer. A hit
 * hides the content; a clear line shows it and moves this rect to the target's screen position.
 * With an Animator on content, hiding and showing run through fade triggers; without one, content
 * is switched on and off.
 */
using Libra.Unity.UI;
using UnityEngine;

public class WorldToScreenScript : BaseUGUI
{

    public Transform target;//目标物体
    [SerializeField]
    private GameObject    content;
    public Vector2 deltaXY;//补正
    private int m_Mask = 0;
    private Animator m_Animator;
    [SerializeField]
    private string m_FadeInTriggerName = "FadeIn";
    [SerializeField]
    private string m_FadeOutTriggerName = "FadeOut";
    [SerializeField]
    private string m_FadeInStateName = "FadeInIdle";
    [SerializeField]
    private string m_FadeOutStateName = "FadeOutIdle";
    private void Awake()
    {
        m_Mask = LayerMask.GetMask("BuildingLabelMask");
        m_Animator = content.GetComponent<Animator>();
    }

    void Update()
    {


        if (target != null)
        {
            Vector3 m_RayOriginTransform = Camera.main.transform.position;//起点
            Vector3 direction = (target.position - Camera.main.transform.position).normalized;
            float distance = Vector3.Distance(m_RayOriginTransform, target.position);
            Debug.DrawRay(m_RayOriginTransform, direction * distance, Color.red);
            RaycastHit Info;
            // The ray length equals the camera-to-target distance, so only colliders between the
            // camera and the target count as blocking.
            if (Physics.Raycast(m_RayOriginTransform, direction, out Info, distance, m_Mask))
            {
                if(m_Animator == null)
                {
                    content.SetActive(false);//遮挡隐藏
                    return;
                }
                AnimatorStateInfo stateInfo = m_Animator.GetCurrentAnimatorStateInfo(0);
                // Triggers fire only from the matching idle state, so a fade that is already
                // running is not restarted every frame.
                if(stateInfo.IsName(m_FadeInStateName))
                {
                    m_Animator.SetTrigger(m_FadeOutTriggerName);
                }
            }
            else
            {
                Vector3 pos = Camera.main.WorldToScreenPoint(target.position);
                if(m_Animator == null)
                {
                    content.SetActive(true);//显示
                }
                else if(m_Animator.GetCurrentAnimatorStateInfo(0).IsName(m_FadeOutStateName))
                {
                    m_Animator.SetTrigger(m_FadeInTriggerName);
                }
               
                // Screen pixels are divided by the root's scale to get canvas units: with a root
                // scale of 0.5, a screen x of 960 becomes 1920, then deltaXY is added.
                rectTransform.anchoredPosition = new Vector2(pos.x/ base.transform.root.localScale.x , pos.y / base.transform.root.localScale.y)+deltaXY; /*跟随目标运动,deltaXY为Image位置补正*/
            }
        }

    }

}
