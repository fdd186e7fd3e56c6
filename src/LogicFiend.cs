/*
 * Drives the fiend screen. OnCreate loads the UIFiend prefab, routes its button callbacks to the
 * shop, skill panel and battle handlers, and initialises the view with a fresh FiendData. Starting
 * a battle stores the fiend info in the shared BattleOriginalInfo singleton and opens a formation
 * screen. The fiend battle request is sent once that screen reports back through its callback.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;

public class LogicFiend : LIBUnityUIObj<UIFiend>
{
    private FiendData m_FiendData = new FiendData();
    protected override void OnCreate()
    {
        base.OnCreate();
        this.SetPrefab("UI/Fiend/UIFiend");
        UIScript.onTapFiendShop = () =>
        {
            LegendRoot.GetInstance().ActiveObj(new LogicFiendShop());
        };
        this.m_FiendData = new FiendData();
        UIScript.onEsc = this.OnEsc;
        UIScript.onTapStartBattle = OnStartBattle;
        UIScript.onTapActiveSkill = OpenActiveSkillPanel;
        UIScript.onTapPassiveSkill = () =>
        {
            UIScript.OpenPassiveSkillPanel();
        };
        UIScript.onTapSkillDesc = OpenActiveSkillPanel;
        UIScript.onTapCancelSkillPanel = () =>
        {
            UIScript.OpenCloseSkillPanel();
        };
        UIScript.Init(this.m_FiendData);
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    void OnStartBattle()
    {
        BattleOriginalInfo.GetInstance().SetFiendData(this.m_FiendData.fiendInfo);
        LogicFormationCompiled ls = new LogicFormationCompiled(false);
        // The formation screen is capped at six characters for this mode.
        ls.ModifyMaxCharacter(6);
        ls.sendBattleRequestHandle = OnSendBattleRequest;
        LegendRoot.GetInstance().ActiveObj(ls);
    }
    void OnSendBattleRequest(int levelID, sbyte[] friendID, int friendPostion)
    {
        // 现在魔女的试炼无好友
        //开始副本战斗
        StartInFiendBattleRequest req = new StartInFiendBattleRequest(BattleOriginalInfo.GetInstance().AttackerFormationList);
        // The request carries the attacker formation held by BattleOriginalInfo, not anything
        // taken from the callback's arguments.
        Libra.Unity.NetworkManager.GetHandler().SendRequest(req);
    }
    void OnEsc()
    {
        Finish();
    }
    void OpenActiveSkillPanel()
    {
        UIScript.OpenActiveSkillPanel();
    }
}
