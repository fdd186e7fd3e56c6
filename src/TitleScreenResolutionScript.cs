/*
 * Picks an animator trigger by finding which of 9:16, 2:3 and 3:4 lies nearest the screen's
 * height-to-width ratio. The first two fire the iphone trigger and 3:4 fires the ipad one.
 */
using UnityEngine;

public class TitleScreenResolutionScript : MonoBehaviour {

    public Animator animator;
    public string ipad="ipad";
    public string iphone = "iphone";

    void Awake( ) {
        // Example: 1920x1080 gives 0.5625, nearest to 9/16, and 2048x1536 gives 0.75, the ipad
        // case. If two differences tie, no branch matches and no trigger is set.
        float ratio =  (float)Screen.height / (float)Screen.width;
        float ipadRatio = 9f/16f;
        float eip6ratio = 2f/3f ;
        float ipad2ratio = 3f/4f;
        float iphoneDelt = Mathf.Abs(ratio - ipadRatio);
        float eip6Delt = Mathf.Abs(ratio - eip6ratio);
        float ipad2Delt = Mathf.Abs(ratio - ipad2ratio);
        if(   iphoneDelt < eip6Delt && iphoneDelt < ipad2Delt   ){
            animator.SetTrigger(iphone);
        }
        else if(   eip6Delt < iphoneDelt && eip6Delt < ipad2Delt   ){
            animator.SetTrigger(iphone);
        }
        else if(   ipad2Delt < iphoneDelt && ipad2Delt < eip6Delt   ){
            animator.SetTrigger(ipad);
        }
    }

}
