/*
 * Base for scripts on the bag object. baseBag fetches the required UIBaseBag once and caches it.
 */
using UnityEngine;

[RequireComponent(typeof(UIBaseBag))]
public class UIBaseBagController : MonoBehaviour
{
    private UIBaseBag m_UIBaseBag;

    protected UIBaseBag baseBag
    {
        get
        {
            if (this.m_UIBaseBag == null)
            {
                this.m_UIBaseBag = base.GetComponent<UIBaseBag>();
            }
            return this.m_UIBaseBag;
        }
    }
}
