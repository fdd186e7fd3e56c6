/*
 * Opens the main character special level screen for one group and starts its battles. The
 * constructor stores the group id, both here and on BattleOriginalInfo. OnCreate loads the prefab,
 * passes it the group and the flag animation choice, and wires exit and battle. Battle records the
 * level and battle type, then opens the formation screen. That screen calls
 * OnSendMainCharacterBattleRequest to send the start request.
 */
using Libra.Unity.UI;
using Libra.Unity;
using ConstantConfigServer;

/// <summary>
/// 主角关卡特殊地点关卡logic
/// </summary>
public class LogicMainCharacterLevel:LIBUnityUIObj<UIMainCharacterLevel>
{

    bool flagAnimation = false;
    int groupId ;
    public LogicMainCharacterLevel(int groupID, bool needShowLatestFlagAnimation = false)
    {
        flagAnimation = needShowLatestFlagAnimation;
        groupId = groupID;
        BattleOriginalInfo.GetInstance().MainCharacterLevelGroupId = groupID;
    }

    protected override void OnCreate()
    {
        base.OnCreate();

        // The prefab must be set first, because the UIScript calls below act on it.
        SetPrefab("UI/MainCharacterLevel/UIMainCharacterLevel", string.Empty);
        UIScript.SetGroupId(groupId);
        UIScript.SetLevels(flagAnimation);
        UIScript.onExitBtn = () => Finish();
        UIScript.onBattleBtn = () =>
        {
            // The level and battle type go on shared BattleOriginalInfo before the formation
            // screen opens, so later steps read them from there.
            BattleOriginalInfo.GetInstance().LevelID = UIScript.GetBattleID();
            BattleOriginalInfo.GetInstance().BattleType = (int)EnumBattleType.MainCharacterBattle;
            var obj = new LogicFormationCompiled(false);
            obj.sendBattleRequestHandle = OnSendMainCharacterBattleRequest;
            LegendRoot.GetInstance().ActiveObj(obj);
        };
    }
    public void OnSendMainCharacterBattleRequest(int levelID, sbyte[] friendID, int friendPostion)
    {
        // The request uses the levelID from the formation screen's callback and the attacker
        // formation list, with its id set to 0 first.
        BattleOriginalInfo.GetInstance().AttackerFormationList.id = 0;
        var obj = new StartMainCharacterBattleRequest(levelID, BattleOriginalInfo.GetInstance().AttackerFormationList);
        NetworkManager.GetHandler().SendRequest(obj);
    }
}
