/*
 * Shows one dungeon buff from a network message: a percentage value, a remaining round count and
 * an icon. SetDungeonBuff writes both texts first, then picks an icon sprite name from the buff
 * id.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;

public class ComDungeonBuff : MonoBehaviour {
    [SerializeField]
    private Image buffIcon;
    [SerializeField]
    private Text buffValue;
    [SerializeField]
    private Text buffTime;
    // Use this for initialization
    void Start () {
    
    }
	
	// Update is called once per frame
	void Update () {
    
    }

    public void SetDungeonBuff(com.tellaren.legend.net.protocol.PDungeonBuf dungeonBuff) {
        string pngName = string.Empty;
        buffValue.text = "+"+dungeonBuff.bufVal+"%";
        // A round count of zero or less clears the timer text rather than showing a number.
        if (dungeonBuff.bufRound > 0) {
            buffTime.text = dungeonBuff.bufRound + "";
        } else {
            buffTime.text = "";
        }
        switch (dungeonBuff.bufId) {
            case 4:
                pngName = "buff_wugong";
                break;
            case 5:
                pngName = "buff_wufang";
                break;
            case 6:
                pngName = "buff_mogong";
                break;
            case 7:
                pngName = "buff_mofang";
                break;
            case 8:
                pngName = "buff_sudu";
                break;
            case 11:
                pngName = "buff_baoji";
                break;
            case 10:
                pngName = "buff_shanbi";
                break;
            // Unlisted ids return here, so the texts are updated but the icon keeps whatever
            // sprite it already had.
            default:
                return;
        }
        PNGs.SetImage(buffIcon, pngName);
    }
}
