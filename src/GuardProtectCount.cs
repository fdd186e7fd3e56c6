/*
 * Keeps a counter label positioned over an actor's HP bar, showing how many guard hits remain.
 * Init must run first, because Update does nothing while hpBar is null.
 */
using UnityEngine;
using UnityEngine.UI;
using legend.battle.logic;

public class GuardProtectCount : MonoBehaviour {
    [SerializeField]
    private Text beatenCount;
    private Transform hpBar;
    private Actor3D m_Actor3D;
    public int beGuardedCount;

    public GuardProtectCount() {

    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (hpBar != null) {
            transform.position = HUDScript.GetInstance().GetScreenPos(m_Actor3D.hitPos - m_Actor3D.GetHPBarOffsetPos());
            beatenCount.text = beGuardedCount.ToString();
        }
    }

    public void Init(Actor3D actor, Transform target, Buff buff) {
        m_Actor3D = actor;
        hpBar = target;
        // Remaining count is computed once from the buff; for example, a range value of 3 with 1
        // beaten time shows 2. Later changes to the buff are not reflected.
        beGuardedCount = buff.buffRangeValue - buff.beatenTimes;
        transform.parent = hpBar.parent;
    }
}
