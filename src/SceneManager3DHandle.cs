using System;
using g;
using g.txt;
using com.tellaren.legend.net.protocol;
using g.utils;
using legend.battle.logic;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;
using Libra.Unity;
using Libra.Unity.UI;
using CP = legend.battle.logic.ConstantParameter;
using POrdersListGather = com.battle.check.POrdersListGather;
using POrdersList = com.battle.check.POrdersList;
using POrderNum = com.battle.check.POrderNum;
using TXTskilleffect = g.txt.TXTFactory.TXTskilleffect;
using TXTcharacter = g.txt.TXTFactory.TXTcharacter;
using TXTskill_list = g.txt.TXTFactory.TXTskill_list;
using TXTleveldaily = g.txt.TXTFactory.TXTleveldaily;
using TXTskill = g.txt.TXTFactory.TXTskill;
using TXTstory = g.txt.TXTFactory.TXTstory;

public partial class SceneManager3D : MonoBehaviour, IHitProcess
{
    private IEnumerator StartToLaunch(UnityEngine.Events.UnityAction launchFinishCallback)
    {
        POrderListManager.getInstance().orderPacker.ordersPack.Clear();
        SpecialSkillEffectScript.New();
        CameraAnimationXScript.New();

        ObjectPool.GetInstance().Begin();

        //当前状态的修改
        this.isBattleDefeat = false;
        isOver = false;
        this.isShitNet = false;
        this.isRigged = false;
  
        InitializeCamera();
    
        httpClient = new g.http.GHttpClient(new GDefaultHttpCoder(ProcessHttpResp), this, 30);
        GDefaultHttpCoder.factory = new g.net.GPFactory(com.battle.check.GProtocolFactory.newInstance);

        GameObject hudUI = Util3D.CreatePrefabGameObject("UI/HUD", string.Empty);
        hudUI.name = "HUD";
        CameraShakeScript.GetInstance().cam = Camera.main;
        GameObject tempSelectEffect = new GameObject();
        tempSelectEffect.name = "tempSelectEffect";
        selectEffect = new GameObject[CP.MAX_CHARACTER_TEAM_NUM * 2];
        for (int i = 0; i < selectEffect.Length; i++)
        {
            selectEffect[i] = tempSelectEffect;
        }
        battleManager = GameApp.GetInstance().GetBattleManager();
        if (battleManager == null)
        {
            GameApp.GetInstance().StartNewLevel();
            battleManager = GameApp.GetInstance().GetBattleManager();
            battleManager.battleManagerData = BattleOriginalInfo.GetInstance().battleManagerData;
            battleManager.Init();
            battleManager.InitAlliance();
        }
        SetGameMusic();

        BattleOriginalInfo.GetInstance().ShitNet = false;
        if ((BattleOriginalInfo.GetInstance().isNeedBattleReconnect && !LocalTestApp.GetInstance().localTest) || BattleOriginalInfo.GetInstance().IsRep)
        {
            if (!BattleOriginalInfo.GetInstance().IsRep)
            {
                POrderListManager.getInstance().orderPacker = BattleReconnecter.GetBattleOrders(BattleReconnecter.GetRepIndex());
            }
            else
            {
                POrderListManager.getInstance().orderPacker = BattleReconnecter.GetBattleOrders(BattleOriginalInfo.GetInstance().repIndex);
            }

            repLastWaveIndex = POrderListManager.getInstance().orderPacker.ordersPack.Count - 1;
            repLastTurnIndex = POrderListManager.getInstance().orderPacker.ordersPack[repLastWaveIndex].perWaveOrdersGather.Count - 1;
        }

        if (BattleOriginalInfo.GetInstance().BattleType == 51)
        {
            POrderListManager.getInstance().orderPacker = BattleOriginalInfo.GetInstance().orderPacker;
        }


        for (int section = 1; section <= battleManager.TotalSection; section++)
        {
            if (section > 1 && !BattleOriginalInfo.GetInstance().isNeedBattleReconnect)
            {
                yield return F05;
                yield return F05;
            }
            //初始化position
            string folderName = "positions_" + battleManager.Section;
            GameObject folder = GameObject.Find(folderName);
            int index = (int)CP.MAX_CHARACTER_TEAM_NUM * 2;//add 12
            positions = new Transform[index];
            for (int i = 0; i < index; i++)
            {
                positions[i] = folder.transform.Find(i.ToString());
            }
            HUDScript.GetInstance().SetInit(battleManager);
            if (DebugHUDScript.GetInstance() != null) DebugHUDScript.GetInstance().SetBattleManager(battleManager);
            battleManager.InitEnemy();
            //当前状态的修改
            Time.timeScale = 1.4f;
            isReconnectTurn = false;
            if (BattleOriginalInfo.GetInstance().isNeedBattleReconnect)
            {
                bool isCouldRunNormally = ReconnectBattleRunOneWave(section);
                isReconnectTurn = true;
                if (!isCouldRunNormally)
                {
                    continue;
                }
            }
            List<Character> list = battleManager.GetCharacterList();
            //缓存特效
            int startindex = 0 ;
            if (section > 1)
            {
                startindex = 6;
            }
            List<string> effect = new List<string>();
            List<string> effectEnemy = new List<string>();
            for (int i = startindex; i < list.Count; i++)
            {
                List<string> temp;
                if (i >= 6)
                {
                    temp = effectEnemy;
                }
                else
                {
                    temp = effect;
                }
                for (int j = 0; j < 4; j++)
                {
                    Skill s = list[i].GetSkillBySlot(j, false);
                    if (s != null)
                    {

                        TXTskilleffect seTable = SkillEffectReader.GetInstance().GetTable((int)list[i].cType, (int)s.sID);
                        TXTcharacter txtChar = CharacterReader.GetInstance().GetTable((int)list[i].cType);

                        if (txtChar.p_skill_1 != 0)
                        {
                            TXTskill_list txtSkillList = SkillSoundReader.GetInstance().GetTable("P" + txtChar.p_skill_1);
                            if (txtSkillList != null)
                            {

                                if (Util3D.PrefabExist("BuffEffect/Head/" + txtSkillList.effect))
                                {
                                    if (!temp.Contains("BuffEffect/Head/" + txtSkillList.effect))
                                    {
                                        temp.Add("BuffEffect/Head/" + txtSkillList.effect);
                                    }
                                }
                                else if(Util3D.PrefabExist("BuffEffect/Body/" + txtSkillList.effect))
                                {
                                    if (!temp.Contains("BuffEffect/Body/" + txtSkillList.effect))
                                    {
                                        temp.Add("BuffEffect/Body/" + txtSkillList.effect);
                                    }
                                }
                            }
                        }

                        if (!temp.Contains(ConstantData.VfxFolder + seTable.self_effect_1))
                        {
                            temp.Add(ConstantData.VfxFolder + seTable.self_effect_1);
                        }
                        if (!temp.Contains(ConstantData.VfxFolder + seTable.self_effect_2))
                        {
                            temp.Add(ConstantData.VfxFolder + seTable.self_effect_2);
                        }
                        if (!temp.Contains(ConstantData.VfxFolder + seTable.self_effect_3))
                        {
                            temp.Add(ConstantData.VfxFolder + seTable.self_effect_3);
                        }
                        if (!temp.Contains(ConstantData.VfxFlyingFolder + seTable.flying_res_1))
                        {
                            temp.Add(ConstantData.VfxFlyingFolder + seTable.flying_res_1);
                        }
                        if (!temp.Contains(ConstantData.VfxFlyingFolder + seTable.flying_res_2))
                        {
                            temp.Add(ConstantData.VfxFlyingFolder + seTable.flying_res_2);
                        }
                        if (seTable.attack_effect != string.Empty)
                        {
                            string[] ss = seTable.attack_effect.Split(new char[] { '/' });

                            if (!temp.Contains(ConstantData.VfxFolder + ss[0]))
                            {
                                temp.Add(ConstantData.VfxFolder + ss[0]);
                            }
                        }

                        if (seTable.fire_effect != string.Empty)
                        {
                            string tempE = seTable.fire_effect.Replace("Once", string.Empty).Replace("Aoe", string.Empty).Replace("/", string.Empty).Replace("always", string.Empty);
                            if (!temp.Contains(ConstantData.VfxFolder + tempE))
                            {
                                temp.Add(ConstantData.VfxFolder + tempE);
                            }
                        }
                        if (seTable.target_effect != string.Empty)
                        {
                            string tempE = seTable.target_effect.Replace("Once", string.Empty).Replace("Aoe", string.Empty).Replace("/", string.Empty).Replace("always", string.Empty);
                            if (!temp.Contains(ConstantData.VfxFolder + tempE))
                            {
                                temp.Add(ConstantData.VfxFolder + tempE);
                            }
                        }
                    }
                }
            }

            if (startindex < 6)
            {
                effect.Add(ConstantData.VfxFolder + "gnl_death");
                effect.Add("UI/HitText");
                effect.Add("UI/WordText");
                effect.Add("UI/WordNumText");
                if (BattleOriginalInfo.GetInstance().BattleType == 2)
                {
                    TXTleveldaily ldr = LevelDailyReader.GetInstance().GetTable(BattleOriginalInfo.GetInstance().LevelID);
                    if (ldr.group == 42 || ldr.group == 41)
                    {
                        effect.Add(ConstantData.VfxFolder + "JingYan");
                        effect.Add(ConstantData.VfxFolder + "JingYan_01");
                        effect.Add(ConstantData.VfxFolder + "JinBi");
                        effect.Add(ConstantData.VfxFolder + "JinBi_01");
                    }
                }
            }
            effect.Remove(ConstantData.VfxFolder);
            effect.Remove(ConstantData.VfxFlyingFolder);
            effectEnemy.Remove(ConstantData.VfxFolder);
            effectEnemy.Remove(ConstantData.VfxFlyingFolder);
            for (int i = 0; i < effect.Count; i++)
            {
                GameObject go = ObjectPool.GetInstance().PreAllocate(effect[i]);
                if (i % 4 == 0)
                {
                    yield return 0;
                }
            }

            for (int i = 0; i < effectEnemy.Count; i++)
            {
                GameObject go = ObjectPool.GetInstance().PreAllocate(effectEnemy[i]);
                if (i % 4 == 0)
                {
                    yield return 0;
                }
            }

            #region Initialize positions

            int CharacterIndex = 0;
            #endregion

            //初始化actor
            if (!isReconnectTurn && battleManager.Section > 1)
            {
                for (int cId = (int)CP.MAX_CHARACTER_TEAM_NUM * 2 - 1; cId >= (int)CP.MAX_CHARACTER_TEAM_NUM; cId--)
                {
                    actorList.RemoveAt(cId);
                }
            }

            foreach (Character ch in list)
            {
                Actor3D actor3D;
                //从第二波开始，己方复活了
                if (ch.PosID < (int)CP.MAX_CHARACTER_TEAM_NUM && battleManager.Section > 1 && !isReconnectTurn)
                {

                    if (ch.IsDead)
                    {
                        continue;
                    }
                    actor3D = actorList[ch.PosID];
                }
                else
                {
                    if (ch.IsDead)
                    {
                        actorList.Add(null);
                        continue;
                    }

                    if (!SimpleFramework.AppConst.UsePackaging)
                    {
                        actor3D = CharacterFactory3D.GetInstance().CreateCharacter(ch);
                    }
                    else
                    {
                        actor3D = CharacterFactory3D.GetInstance().CreatActor3D(ch);

                        yield return StartCoroutine(CharacterFactory3D.GetInstance().CreateCharacter((CharacterType)ch.cType, actor3D));

                        string fileName = "Resources/Char/" + ((int)ch.cType).ToString();
                        frNameList.Add(fileName);


                    }

                    actorList.Add(actor3D);//切换需要重新初始化，重新创建actorList
                    if (positions[ch.PosID] == null)
                    {
                        Debug.Log("positions[ch.PosID] == null" + ch.PosID);
                    }
                }
                actor3D.Init();
                if (SimpleFramework.AppConst.UsePackaging)
                {
                    CharacterIndex++;
                }
                yield return 0;
            }//end of foreach

            #region Initialize character prefabs 
            if (battleManager.Section > 1)
            {
                yield return F01;
            }

            if (!isResourceLoaded && launchFinishCallback != null)
            {
                isResourceLoaded = true;
                launchFinishCallback();
            }
            yield return F01;

            InitIconResource(list);
            foreach (Character ch in list)
            {

                Actor3D actor3D = actorList[ch.PosID];
                if (actor3D != null)
                {
                    if (actor3D.isDead)
                    {
                        continue;
                    }
                    if (IsNeedPlayEnemyEnter() && actor3D.IsEnemy())
                    {

                    }
                    else
                    {
                        actor3D.Appear(battleManager.Section == 1 ? Actor3D.AppearType.None : Actor3D.AppearType.Short);
                    }

                }

            }//end of foreach
            #endregion
            if (battleManager.Section > 1)
            {
                Vector3 nextPos = GameObject.Find("M_" + battleManager.Section).transform.position;
                if (!isReconnectTurn)
                {
                    StartCoroutine(MoveToTargetPos(Camera.main.transform, nextPos, 6));
                }
                else
                {
                    Camera.main.transform.position = nextPos;
                }

            }

            if (battleManager.Section == 1)
            {
                yield return new WaitForSeconds(2);
            }
            else
            {
                yield return new WaitForSeconds(6);
            }

            BattleOriginalInfo.GetInstance().isOverUIShow = false;

            startTeachDemo = false;
            TeachDemoBacker = false;
            isReadyDialogueTeachDemo = false;
            StartCoroutine(Play());

            while (!reachNextPosition)
            {
                yield return 0;
            }

            for (int i = 0; i < effectEnemy.Count; i++)
            {
                if (!effect.Contains(effectEnemy[i]))
                {
                    ObjectPool.GetInstance().Deallocate(effectEnemy[i]);
                }
            }

            battleManager.battleQuestBonus.AddCurrentTurnCount(battleManager.GPlayer.GetCurrentTurn().turnID);

            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            Debug.Log("Clear Memory");
            HUDScript.GetInstance().InitRolesRect();
            reachNextPosition = false;
        }
    }
    public void EnemyEnter()
    {
        for (int i = (int)CP.MAX_CHARACTER_TEAM_NUM; i < (int)CP.MAX_CHARACTER_TEAM_NUM * 2; i++)
        {
            Actor3D a = SceneManager3D.GetInstance().actorList[i];
            if (a != null)
            {
                a.Appear(Actor3D.AppearType.Short);
            }
        }
    }
    //设置战斗时的音乐
    public void SetGameMusic()
    {
        ResetGameMusic();
    }
    public void ResetGameMusic()
    {
        if (GameData.GetInstance().IsChapterLastLevel(battleManager.battleManagerData.LevelID))
        {
            AudioManager.GetInstance().PlayMusic("Audio/M3");
        }
        else
        {
            AudioManager.GetInstance().PlayMusic("Audio/M2");
        }
    }

    /// <summary>
    ///When clicking the Restart game button, clear all references
    /// </summary>
    public void Restart()
    {
        foreach (Actor3D a in actorList)
        {
            if (a == null)
            {
                continue;
            }
            UnityEngine.Object.Destroy(a.GetObject());
        }
        actorList.Clear();
    }

    protected void SetAttackRotation(TXTskill skillTable, int attackerID, int targetID)
    {
        if (skillTable.type == 4 ||
            skillTable.type == 19 ||
            skillTable.type == 6 ||
            skillTable.type == 3 ||
            skillTable.type == 13 ||
            skillTable.type == 22)
        {
            actorList[attackerID].RotateTo(actorList[attackerID].initRotate);
        }
        else
        {
            actorList[attackerID].RotateTo(positions[targetID].position);
        }
    }

    protected string PlayAttackAnimation(int attackerID, int targetID, SkillID sType, int skillLv)
    {
        TXTskilleffect seTable = GetSkillEffectTable(actorList[attackerID], (int)sType);
        TXTskill skillTable = SkillReader.GetInstance().GetTable((int)sType, skillLv);
        SetAttackRotation(skillTable, attackerID, targetID);
        string name = ScenePerformance.GetAnimationName(attackerID, sType);
        PlayAttackAnimation(attackerID, seTable, sType, name);
        return name;
    }

    protected string PlayAttackAnimationStandBy(int attackerID, SkillID sType)
    {
        TXTskilleffect seTable = GetSkillEffectTable(actorList[attackerID], (int)sType);
        string name = "attack0" + seTable.animation_id;
        PlayAttackAnimation(attackerID, seTable, sType, name);
        return name;
    }

    protected void PlayAttackAnimation(int attackerID, TXTskilleffect seTable, SkillID sType, string name)
    {
        actorList[attackerID].PlayAnimator(name, 1, seTable);
        StartCoroutine(PlaySelfSoundEffect(seTable));
        CreateSkillSelfEffect(sType, attackerID);
        if (seTable.shake != string.Empty)
        {
            StartCoroutine(ShakeCamera(seTable.shake));
        }
    }
    IEnumerator ShakeCamera(string shakeStr)
    {
        string[] s = shakeStr.Split('/');
        string delaytime = s[0];
        string timelength = s[1];
        yield return new WaitForSeconds(float.Parse(delaytime, CultureInfo.InvariantCulture));
        CameraShakeScript2.GetInstance().shakeCamera(float.Parse(timelength, CultureInfo.InvariantCulture));
    }

    protected void CreateHitText(string text, int targetId, bool isCriticalHit)
    {
        if (IsActorAlive(actorList[targetId]))
        {
            actorList[targetId].PopHitText(text, isCriticalHit, IsEnemy(targetId));
        }
    }

    protected void CreateWordText(string text, int targetId)
    {
        if (IsActorAlive(actorList[targetId]))
        {
            actorList[targetId].PopWordText(text);
        }
    }

    public IEnumerator DoDead(int posID)
    {
        Debug.Log(" actorList[posID].isDead = true;");
        actorList[posID].isDead = true;
        Material[] mn = new Material[5];
        if (actorList[posID].GetTransform() != null)
        {
            actorList[posID].StopAnimation();
            StopCoroutine(PlayOnHit(actorList[posID])); 
            yield return F02;
            //由于玩家操作更改秒杀动画，这个判断需要在一定的延迟后
            if (actorList[posID].GetTransform() != null)
            {
                actorList[posID].DoDropEffect();
                SpecialSkillEffectScript.GetInstance().CreatDeadEffect(actorList[posID].GetTransform().position);

                Shader shader = Shader.Find("Legacy Shaders/Transparent/SpecularX");
                mn = actorList[posID].SetShader(shader);
                SpecialSkillEffectScript.GetInstance().ChangeQueue(actorList[posID]);
                float t = Time.time;
                float duration = 1.2f;
                Color white = new Color(1, 1, 1, 0);
                Color black = new Color(1, 1, 1, 1);
                Vector3 initpos = actorList[posID].GetTransform().position;
                Vector3 targetpos = actorList[posID].GetTransform().position + Vector3.up * 2f;
                actorList[posID].HideShadow();
                actorList[posID].RemoveAllBuff();
                while (true)
                {
                    float diff = Time.time - t;
                    foreach (Material m in mn)
                    {
                        if (m == null)
                        {
                            continue;
                        }
                        m.color = Color.Lerp(black, white, diff / duration);
                    }
                    if (actorList[posID] == null || actorList[posID].GetTransform() == null)
                    {
                        break;
                    }
                    actorList[posID].GetTransform().position = Vector3.Lerp(initpos, targetpos, diff / duration);

                    if (diff > duration)
                    {
                        actorList[posID].DoDead();
                        break;
                    }
                    else
                    {
                        yield return 0;
                    }
                }
            }
        }
    }

    private void CreatTriggerBuffText(Buff buff)
    {
        //有通用类需要buff显示，这个是异常表现，写在这里
        if (IsActorAlive(actorList[buff.buffReceiver.PosID]))
        {
            actorList[buff.buffReceiver.PosID].PopBuffWordText(buff);
        }
    }

    private void CreatAddBuffText(Buff buff)
    {
        //添加buff的时候才显示buff
        if (IsActorAlive(actorList[buff.buffReceiver.PosID]) && buff.buffTipGen != string.Empty)
        {
            actorList[buff.buffReceiver.PosID].PopBuffText(buff, buff.buffTipGen);
        }
    }

    public void CreatRemoveBuffText(Buff buff)
    {
        if (IsActorAlive(actorList[buff.buffReceiver.PosID]))
        {
            actorList[buff.buffReceiver.PosID].PopBuffText(buff, buff.buffTipRemove);
        }
    }

    //被动表现中，回合结束移除buff
    private void RemoveBuff(Buff buff)
    {
        if (!buff.IsPassiveSkillGenerate() && !Buff.IsNoActionBuffButIsNotChaosNotTaunt(buff.buffType))
        {
            if (buff.duration <= 0)
            {
                actorList[buff.buffReceiver.PosID].RemoveBuff(buff.buffID, buff.buffSequenceID);
                CreatRemoveBuffText(buff);
                actorList[buff.buffReceiver.PosID].ResetBuffIndex();
            }
        }
    }

    protected void PlayBuffOnHit(DoBuffResult brbt)
    {
        TXTskill_list skillList = SkillSoundReader.GetInstance().GetTable(
            SkillSoundReader.GetInstance().GetTriggerBuffEffectkey(brbt.buff));
        //DoBuffResult.buff里面没有伤害值，只有创建角色的伤害值
        if (skillList != null && skillList.hitted == 1)
        {
            StartCoroutine(PlayOnHit(actorList[brbt.buff.buffReceiver.PosID]));
            PlayBuffCriticalHit(brbt.buff.buffReceiver.PosID, brbt.isDead);
        }
        else if (brbt.buff.receiverHP != -1)
        {
            if (actorList[brbt.buff.buffReceiver.PosID].hp > brbt.buff.receiverHP || brbt.isDead)
            {
                StartCoroutine(PlayOnHit(actorList[brbt.buff.buffReceiver.PosID]));
                PlayBuffCriticalHit(brbt.buff.buffReceiver.PosID, brbt.isDead);
            }
        }

        if (actorList[brbt.buff.buffReceiver.PosID].isStone)
        {
            actorList[brbt.buff.buffReceiver.PosID].UpdateStoneCount(brbt.buff);
        }
    }

    private void DoBuffResult(DoBuffResult brbt)
    {
        if (brbt.buffResultType == BuffResultType.Summon)
        {
            SummonServant(brbt);
            return;
        }
        PlayBuffOnHit(brbt);
        actorList[brbt.buff.buffReceiver.PosID].UpdateHpMP(brbt.buff.receiverHP, brbt.buff.receiverMP, brbt.buff.receiverShieldPoint, brbt.buff.receiverMaxShieldPoint);
        
        actorList[brbt.buff.buffReceiver.PosID].ChangeBuffDuration(brbt.buff.buffID, brbt.buff.buffSequenceID, brbt.buff.duration);
        actorList[brbt.buff.buffReceiver.PosID].CreatDoBuffEffect(brbt.buff);
        foreach (var item in brbt.buff.receiverEffectIdList)
        {
            actorList[item].CreatDoBuffEffect(brbt.buff);
        }
        actorList[brbt.buff.buffReceiver.PosID].PopBuffWordText(brbt.buff);
    }

    #region BuffShow

    public void OnShowSpecialStatusBeforeAction(DoBuffResult brbt)
    {
        DoBuffResult(brbt);
    }
    public void OnShowDoBuffResultBeforeAction(DoBuffResult brbt)
    {
        DoBuffResult(brbt);
        CreatDisplayBuffFactory(brbt.buff).DisplayBuffWhenBeforeAction();
    }

    public void OnShowDoBuffResultAfterHit(DoBuffResult brbt)
    {
        if (brbt.buff.buffType == BuffType.Transformer)
        {
            SpecialSkillEffectScript.GetInstance().CreatTransformEffect(actorList[brbt.buff.buffReceiver.PosID].GetTransform().position);
            actorList[brbt.buff.buffReceiver.PosID].TransformToCharacterMirror((CharacterType)brbt.buff.buffRangeValue);
        }
        DoBuffResult(brbt);
        CreatDisplayBuffFactory(brbt.buff).DisplayBuffWhenAfterHit();
        actorList[brbt.buff.buffCreator.PosID].UpdateHpMP(brbt.buff.creatorHP, brbt.buff.creatorMP, brbt.buff.creatorShieldPoint, brbt.buff.creatorMaxShieldPoint);
    }

    public void OnBuffPresentRecoveryWhenTurnStart(DoBuffResult brbt)
    {
        DoBuffResult(brbt);
    }

    public void OnBuffPresentRecoveryWhenTurnEnd(DoBuffResult brbt)
    {
        Actor3D actor = actorList[brbt.buff.buffReceiver.PosID];
        if (actor != null)
        {
            actorList[brbt.buff.buffReceiver.PosID].PopBuffWordText(brbt.buff);
            actorList[brbt.buff.buffReceiver.PosID].UpdateHpMP(brbt.buff.receiverHP, brbt.buff.receiverMP, brbt.buff.receiverShieldPoint, brbt.buff.receiverMaxShieldPoint);
        }
    }

    public void OnBuffPresentHitWhenTurnStart(DoBuffResult brbt)
    {
        DoBuffResult(brbt);
    }

    public void OnBuffPresentAddBuffWhenTurnStart(DoBuffResult brbt)
    {
        if (brbt.buff.presentRebornWhenTurnStart)
        {
            StartCoroutine(OnBuffPresentRebornWhenTurnStart(brbt));
        }
        else
        {
            DoBuffResult(brbt);
            CreatDisplayBuffFactory(brbt.buff).DisplayBuffWhenTurnStart();
        }

    }
    public DisplayBuffFactory CreatDisplayBuffFactory(Buff buff)
    {
        DisplayBuffFactory i = new DisplayBuffFactory(buff);
        return i;
    }
    private IEnumerator OnBuffPresentRebornWhenTurnStart(DoBuffResult brbt)
    {
        yield return F02;
        yield return F05;
        SummonServant(brbt);
    }
    private void SummonServant(DoBuffResult brbt)
    {
        actorList[brbt.buff.buffReceiver.PosID] = CharacterFactory3D.GetInstance().CreateCharacter(brbt.buff.buffReceiver);
        actorList[brbt.buff.buffReceiver.PosID].Summon(brbt);
    }
    #endregion

    #region IHitProcess
    public void OnHitProcessRange(OneTimeResult otr, int times, int index, ActionResult ar)
    {
        CalculatorDisplayDamage(otr, new string[] { "1" });
        PlayBeatenAnimation(otr.characterID, otr.chResultList, ar.buffResultAfterHitList, 0);
        StartCoroutine(GuardBack(ar.oneTimeResultList, times));

        if (index == 0 && ar.buffResultAfterHitList != null)
        {
            foreach (DoBuffResult v in ar.buffResultAfterHitList)
            {
                if (times == v.time)
                {
                    OnShowDoBuffResultAfterHit(v);
                }
            }
        }
    }

    public void OnHitProcess(OneTimeResult otr, int displayNum, List<DoBuffResult> buffResultAfterActionList)
    {
        PlayBeatenAnimation(otr.characterID, otr.chResultList, buffResultAfterActionList, displayNum);
    }

    IEnumerator PlayOnHitAnimation(CharacterResult cr)
    {
        if (cr.skillType == SkillID.DragonRocks)
        {
            float time = Time.time;
            while (true)
            {
                if (Time.time - time > 0.5f)
                {
                    actorList[cr.receiverID].PlayAnimatorFromStart("hit", WrapMode.Once, 1);
                    break;
                }
                yield return 0;
            }
        }
        else
        {
            actorList[cr.receiverID].PlayAnimatorFromStart("hit", WrapMode.Once, 1);
        }
    }

    void PopHitText(CharacterResult cr, int displayNum, TXTskilleffect seTable)
    {
        if (cr.aniType == TargetAniType.Healed)
        {
            if (cr.debuffHit)//治疗后的溶解效果
            {
                PlayTargetSoundEffect(seTable);
                PlayOnHitRed(actorList[cr.receiverID], displayNum);
                StartCoroutine(PlayOnHit(actorList[cr.receiverID]));
                StartCoroutine(PlayCriticalHit(cr, displayNum));
            }
            else if (cr.damage != 0)
            {     
                    CreateHitText("+" + cr.damage, cr.receiverID, cr.isCriticalHit);
                    PlayTargetSoundEffect(seTable);        
            }
        }
        else if (cr.miss)
        {
            if (displayNum == 0)
            {
                CreateWordText(LocalizationManager.GetInstance().GetString("${LOC_MISS}"), cr.receiverID);
                StartCoroutine(PlayMiss(cr, displayNum));
            }
        }
        else
        {
            if (cr.displayDamage == null)
            {
                CreateHitText("-" + cr.damage, cr.receiverID, cr.isCriticalHit);
            }
            else
            {
                CreateHitText("-" + cr.displayDamage[displayNum], cr.receiverID, cr.isCriticalHit);
            }


            PlayTargetSoundEffect(seTable);
            PlayOnHitRed(actorList[cr.receiverID], displayNum);
            StartCoroutine(PlayOnHit(actorList[cr.receiverID]));
            StartCoroutine(PlayCriticalHit(cr, displayNum));
        }
        SetHPMP(cr, displayNum);
    }

    void PlayOnHitRed(Actor3D actor, int displayNum)
    {
        if (actor.isStone)
        {
            if (displayNum == 0)
            {
                actor.UpdateStoneCount();
            }
            return;
        }
        foreach (EnemyOnHitColorAlphaScript v in actor.enemyOnHitAlpha)
        {
            v.Init();
        }
        SpecialSkillEffectScript.GetInstance().ChangeQueue(actor);
        PlayPauseOnHit();
    }

    void PlayPauseOnHit()
    {
        pauseTime = Time.realtimeSinceStartup;
        Time.timeScale = 0.01f;
    }
    void PauseRecovery()
    {
        if (Time.timeScale == 0.01f && Time.realtimeSinceStartup - pauseTime > 0.05f)
        {
            Time.timeScale = timeScale;
        }
    }

    public void SetGameTimeScale(float scale)
    {
        timeScale = scale;
        Time.timeScale = scale;
    }

    protected void SetHPMP(CharacterResult cr, int displayNum)
    {
        Actor3D actor = actorList[cr.receiverID];
        int hp = actor.hp;
        int shield = actor.shield;
        if (actor != null)
        {
            if (cr.aniType == TargetAniType.Healed)
            {
                hp = cr.hp;
            }
            else
            {
                if (shield > 0)
                {
                    shield -= cr.displayDamage[displayNum];
                    if (shield < 0)
                    {
                        hp = hp + shield;
                        shield = 0;
                    }
                }
                else if (shield == 0 || shield == -1)
                {
                    hp -= cr.displayDamage[displayNum];
                }

                if (hp < 0)
                {
                    hp = 0;
                }
                if (!cr.isDead && hp == 0)
                {
                    hp = cr.hp;
                }
            }


            actor.UpdateHpMP(hp, -1, shield, -1);
        }
    }

    protected void PlayBeatenAnimation(int attackerID, List<CharacterResult> crList, List<DoBuffResult> buffResultAfterActionList, int displayNum)
    {
        Vector3 clickedPos = Vector3.zero;
        SkillID ss = SkillID.None;
        foreach (CharacterResult cr in crList)
        {
            ss = cr.skillType;
            if (actorList[cr.receiverID].GetTransform() == null)
            {
                Debug.Log("居然模型不见了！！！！来迟了， 被别人打死了吧");
                continue;
            }
            if ((int)cr.aniType == 0 && !cr.miss && !cr.breakHolyShield && cr.damage == 0)
            {
                continue;
            }
            actorList[cr.receiverID].killer = actorList[attackerID];
            TXTskilleffect seTable = GetSkillEffectTable(actorList[attackerID], (int)ss);
            StartCoroutine(PlayOnHitAnimation(seTable, ss, attackerID, cr, displayNum));
        }
        CreateFireSkillEffect(ss, attackerID, crList, displayNum);
    }

    protected IEnumerator PlayOnHitAnimation(TXTskilleffect seTable, SkillID sType, int attackerID, CharacterResult cr, int displayNum)
    {
        yield return StartCoroutine(WaitForOnHit3Display(seTable.onhit3, cr.receiverID % 6));
        CreateTargetSkillEffect(sType, attackerID, actorList[cr.receiverID], displayNum, cr.miss);
        if (displayNum == 0 && seTable.onfire3 != 0)
        {
            yield return new WaitForSeconds(seTable.onfire3);
        }
        PopHitText(cr, displayNum, seTable);

    }

    #endregion
    #region 非通用代码块
    private bool IsDead(CharacterResult cr, int displayNum)
    {
        if (cr.displayDamage == null || displayNum == cr.displayDamage.Length - 1)
        {
            if (cr.isDead)
            {
                return true;
            }
        }
        return false;
    }

    protected Quaternion GetEffectAngle(int attackerID)
    {
        return Quaternion.Euler(actorList[attackerID].GetTransform().localRotation.eulerAngles);
    }

    protected void CreateSelfEffect(SkillID sType, int attackerID, int index)
    {
        TXTskilleffect seTable = GetSkillEffectTable(actorList[attackerID], (int)sType);
        string effectName, boneName;

        if (index == 1)
        {
            effectName = seTable.self_effect_1;
            boneName = seTable.bone_1;
        }
        else if (index == 2)
        {
            effectName = seTable.self_effect_2;
            boneName = seTable.bone_2;
        }
        else
        {
            effectName = seTable.self_effect_3;
            boneName = seTable.bone_3;
        }

        if (effectName != string.Empty)
        {
            GameObject effectObj = null;
            if (actorList[attackerID].GetTransform() != null)
            {
                if (boneName == string.Empty)
                {
                    Vector3 pos = GetVFXPos(effectName, actorList[attackerID]);

                    GameObject go = SpecialSkillEffectScript.GetInstance().CreatVfxEffect(sType, effectName, pos, Quaternion.identity);
                    if (go != null)
                    {
                        go.transform.parent = actorList[attackerID].GetTransform();
                        go.transform.localRotation = Quaternion.identity;
                    }
                }
                else if (boneName == "scene")
                {
                    int sceneEffectPosID = GetSceneEffectPosID(attackerID);
                    GameObject go = SpecialSkillEffectScript.GetInstance().CreatVfxEffect(sType, effectName, positions[sceneEffectPosID + 1].position, GetEffectAngle(attackerID));

                }
                else
                {
                    Transform boneObj = actorList[attackerID].GetTransform().Find(boneName);// "pelvis/spine1/spine2/spine3/thigh_r/calf_l/foot_l/toes_l/R_buff_point"
                    GameObject go = SpecialSkillEffectScript.GetInstance().CreatVfxEffect(sType, effectName, boneObj.position, Quaternion.identity);
                    if (go != null)
                    {
                        go.transform.parent = boneObj;
                        go.transform.localRotation = Quaternion.identity;
                    }
                }

                if (index == 1 && seTable.desc != string.Empty)
                {
                    string[] all = seTable.desc.Split(new char[] { ';' });
                    if (all.Length > 1)
                    {
                        string[] allName = all[0].Split(new char[] { ',' });
                        string[] allBone = all[1].Split(new char[] { ',' });
                        for (int i = 0; i < allName.Length; i++)
                        {
                            Transform boneObj = actorList[attackerID].GetTransform().Find(allBone[i]);// "pelvis/spine1/spine2/spine3/thigh_r/calf_l/foot_l/toes_l/R_buff_point"
                            GameObject go = SpecialSkillEffectScript.GetInstance().CreatVfxEffect(sType, allName[i], boneObj.position, Quaternion.identity);
                            go.transform.parent = boneObj;
                            go.transform.localRotation = Quaternion.identity;
                        }
                    }
                }
            }
        }
    }

    private IEnumerator MovePath(GameObject sfx, TXTskilleffect seTable)
    {
        string[] str = seTable.path.Split('/');
        GameObject gg = UnityEngine.Resources.Load("Path/" + str[0]) as GameObject;
        if (gg != null)
        {
            GameObject go = GameObject.Instantiate(gg) as GameObject;
            go.transform.position = sfx.transform.position;
            yield return new WaitForSeconds(float.Parse(str[1], CultureInfo.InvariantCulture));
            for (int i = 1; i < go.transform.childCount; i++)
            {
                float t = Time.time;
                while (true)
                {
                    if (sfx == null)
                    {
                        break;
                    }
                    float diff = Time.time - t;
                    sfx.transform.position = Vector3.Lerp(sfx.transform.position, go.transform.GetChild(i).position, diff / 0.05f);
                    if (diff > 0.05f)
                    {
                        break;
                    }
                    else
                    {
                        yield return 0;
                    }
                }
            }
        }
    }

    public Vector3 GetVFXPos(String effectname, Actor3D actor)
    {
        Vector3 pos;
        if (effectname.Contains("body"))
        {
            pos = actor.GetOnHitPos();
        }
        else
        {
            pos = actor.GetPosition();
        }
        return pos;
    }

    public void InitIconResource(List<Character> ch)
    {
        for (int i = 0; i < (int)CP.MAX_CHARACTER_TEAM_NUM; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                Skill s = ch[i].GetSkillBySlot(j, false);
                if (s != null)
                {
                    selfSkillSprite.Add(PNGs.LoadSprite("skill"+s.skillTable.icon.ToString("000")));
                    selfSkillSprite.Add(PNGs.LoadSprite("icon_" + s.skillTable.attrribute));
                    selfSkillSprite.Add(PNGs.LoadSprite("shot_" + s.GetRange()));
                }
            }
        }
        for (int i = 0; i < buffEndID; i++)
        {
            selfSkillSprite.Add(PNGs.LoadSprite("buff" +i ));
        }
    }
    protected void InitEffect(List<Character> list, int startindex)
    {
        List<string> effect = new List<string>();
        List<string> effectEnemy = new List<string>();
        
        for (int i = startindex; i < list.Count; i++)
        {
            List<string> temp;
            if (i >= 6)
            {
                temp = effectEnemy;
            }
            else
            {
                temp = effect;
            }
            for (int j = 0; j < 4; j++)
            {
                Skill s = list[i].GetSkillBySlot(j, false);
                if (s != null)
                {
                    TXTskilleffect seTable = SkillEffectReader.GetInstance().GetTable((int)list[i].cType, (int)s.sID);
                    if (!temp.Contains(ConstantData.VfxFolder + seTable.self_effect_1))
                    {
                        temp.Add(ConstantData.VfxFolder + seTable.self_effect_1);
                    }
                    if (!temp.Contains(ConstantData.VfxFolder + seTable.self_effect_2))
                    {
                        temp.Add(ConstantData.VfxFolder + seTable.self_effect_2);
                    }
                    if (!temp.Contains(ConstantData.VfxFolder + seTable.self_effect_3))
                    {
                        temp.Add(ConstantData.VfxFolder + seTable.self_effect_3);
                    }
                    if (!temp.Contains(ConstantData.VfxFlyingFolder + seTable.flying_res_1))
                    {
                        temp.Add(ConstantData.VfxFlyingFolder + seTable.flying_res_1);
                    }
                    if (!temp.Contains(ConstantData.VfxFlyingFolder + seTable.flying_res_2))
                    {
                        temp.Add(ConstantData.VfxFlyingFolder + seTable.flying_res_2);
                    }
                    if (seTable.attack_effect != string.Empty)
                    {
                        string[] ss = seTable.attack_effect.Split(new char[] { '/' });

                        if (!temp.Contains(ConstantData.VfxFolder + ss[0]))
                        {
                            temp.Add(ConstantData.VfxFolder + ss[0] );
                        }
                    }

                    if (seTable.fire_effect != string.Empty)
                    {
                        string tempE = seTable.fire_effect.Replace("Once", string.Empty).Replace("Aoe", string.Empty).Replace("/", string.Empty).Replace("always", string.Empty);
                        if (!temp.Contains(ConstantData.VfxFolder + tempE))
                        {
                            temp.Add(ConstantData.VfxFolder + tempE);
                        }
                    }
                    if (seTable.target_effect != string.Empty)
                    {
                        string tempE = seTable.target_effect.Replace("Once", string.Empty).Replace("Aoe", string.Empty).Replace("/", string.Empty).Replace("always", string.Empty);
                        if (!temp.Contains(ConstantData.VfxFolder + tempE))
                        {
                            temp.Add(ConstantData.VfxFolder + tempE);
                        }
                    }

                }
            }
        }

        if(startindex<6){
            effect.Add("VFX_effect/gnl_death");
        }

        for (int i = 0; i < effect.Count; i++)
        {
            GameObject go = CreatPerfab(effect[i], new Vector3(0, -1000, 0), Quaternion.identity);
            if (go != null)
            {
                selfEffectList.Add(effect[i], go);
                GameObject.Destroy(go.GetComponent<AutoDestroyScript>());
            }
        }
        for (int i = 0; i < effectEnemy.Count; i++)
        {
            CreatPerfab(effectEnemy[i], new Vector3(0, -1000, 0), Quaternion.identity);
        }
    }


    public bool IsAllStone( int index)
    {
        if (actorList.Count == 0)
        {
            return false;
        }
        if (!IsEnemy(index))
        {
            for (int i = 0; i < (int)CP.MAX_CHARACTER_TEAM_NUM ; i++)
            {
                if (IsActorAlive(actorList[i]))
                {
                    if (!actorList[i].character.HasBuff(BuffType.Stone))
                    {
                        return false;
                    }
                }
            }
        }
        else
        {
            for (int i = (int)CP.MAX_CHARACTER_TEAM_NUM; i < (int)CP.MAX_CHARACTER_TEAM_NUM * 2; i++)
            {
                if (IsActorAlive(actorList[i]))
                {
                    if (!actorList[i].character.HasBuff(BuffType.Stone))
                    {
                        return false;
                    }
                }
            }
        }

        return true;
    }
    #endregion

    #region 通用代码块
    public GameObject CreatPerfab(string path)
    {
        GameObject go = ObjectPool.GetInstance().Allocate(path);
        AutoDestroyScript ds = go.GetComponent<AutoDestroyScript>();
        if (ds != null)
        {
            GetInstance().DoWaitForTime(Time.time, ds.life, () =>
            {
                ObjectPool.GetInstance().VFXDeallocate(go);
            });
        }
        return go;
    }

    public GameObject CreatPerfab(string path, Vector3 position, Quaternion rotation)
    {
        GameObject go = ObjectPool.GetInstance().Allocate(path, position, rotation);
        AutoDestroyScript ds = go.GetComponent<AutoDestroyScript>();
        if (ds != null)
        {
            GetInstance().DoWaitForTime(Time.time, ds.life, () =>
            {
                ObjectPool.GetInstance().VFXDeallocate(go);
            });
        }
        return go;
    }

    public GameObject CreatVFXPerfab(string name, Vector3 position, Quaternion rotation)
    {
        return CreatPerfab(ConstantData.VfxFolder + name, position, rotation);
    }

    protected void CreateSkillSelfEffect(SkillID sType, int attackerID)
    {
        CreateSelfEffect(sType, attackerID, 1);
        CreateSelfEffect(sType, attackerID, 2);
        CreateSelfEffect(sType, attackerID, 3);
    }

    IEnumerator CreateAttackSkillEffect(SkillID sType, int attackerID, Vector3 pos)
    {
        TXTskilleffect seTable = GetSkillEffectTable(actorList[attackerID], (int)sType);
        if (seTable.attack_effect != string.Empty)
        {
            string[] ss = seTable.attack_effect.Split(new char[] { '/' });
            yield return new WaitForSeconds(float.Parse(ss[1], CultureInfo.InvariantCulture));
            GameObject effectObj = SpecialSkillEffectScript.GetInstance().CreatVfxEffect(sType, ss[0], pos, GetEffectAngle(attackerID));
        }
    }

    protected void CreateFireSkillEffect(SkillID sType, int attackerID, List<CharacterResult> crList, int displayNum)
    {
        Debug.Log("CreateFireSkillEffect 读取特效配置表" + actorList[attackerID].character.cType + "/" + (int)sType);
        TXTskilleffect seTable = GetSkillEffectTable(actorList[attackerID], (int)sType);
        TXTskill skillTable = SkillReader.GetInstance().GetTable((int)sType, 1);
        Vector3 pos = Vector3.zero;
        int sceneEffectPosID = 0;
        foreach (CharacterResult cr in crList)
        {
            if (cr.guardPos != -1)
            {
                continue;
            }
            
            pos = ScenePerformance.GetEffectRowAndAllPos((TargetChooseType)skillTable.type, cr.receiverID);
        
            break;
        }

        if (seTable.fire_effect != string.Empty && !seTable.fire_effect.Contains("Aoe"))
        {
            string eff = seTable.fire_effect;
            if (seTable.fire_effect.Contains("Once"))
            {
                if (displayNum > 0)
                {
                    return;
                }
                else
                {
                    eff = seTable.fire_effect.Remove(0, 5);
                }
            }
            GameObject effectObj = SpecialSkillEffectScript.GetInstance().CreatVfxEffect(sType, eff, pos, GetEffectAngle(attackerID));
        }
    }

    protected void CreateAoeSkillEffect(OneTimeResult otr)
    {
        SkillID sType = otr.chResultList[0].skillType;
        TXTskilleffect seTable = GetSkillEffectTable(actorList[otr.characterID], (int)sType);
        if (seTable.fire_effect != string.Empty && seTable.fire_effect.Contains("Aoe"))
        {
            GameObject effectObj = SpecialSkillEffectScript.GetInstance().CreatVfxEffect(sType, seTable.fire_effect.Remove(0, 4), GetAoePos( otr.chResultList[0].receiverID), GetEffectAngle(otr.characterID));
            StartCoroutine(MovePath(effectObj, seTable));
        }
    }

    protected void CreateTargetSkillEffect(SkillID sType, int attackerID, Actor3D target, int displayNum,bool isMiss)
    {
        if (actorList[attackerID].GetTransform() != null)
        {
            TXTskilleffect seTable = GetSkillEffectTable(actorList[attackerID], (int)sType);
            Vector3 pos;
            List<String> str = new List<String>();
            if (seTable.onfire4 != string.Empty)
            {
                str.Add(seTable.onfire4);
            }
            if (seTable.target_effect != string.Empty)
            {
                str.Add(seTable.target_effect);
            }
            if (str.Count != 0)
            {
                foreach (var item in str)
                {
                    String s = item;
                    if (isMiss)
                    {
                        if (!s.Contains("always"))
                        {
                            continue;
                        }
                    }
                    if (s.Contains("always"))
                    {
                        s = s.Remove(0,7);
                    }
                    if (s.Contains("Once"))
                    {
                        if (displayNum>0)
                        {
                            return;
                        }
                        else
                        {
                            s = s.Remove(0, 5);
                        }
                    }
                    pos = GetVFXPos(s, target);
                    GameObject effectObj = SpecialSkillEffectScript.GetInstance().CreatVfxEffect(sType, s, pos, GetEffectAngle(attackerID));
                }
            }
        }
    }

    protected GameObject CreateEffect(string name, int targetID)
    {
        Debug.Log("CreateEffect:" + name);
        if ((actorList[targetID].GetTransform() != null) && name != string.Empty)
        {
            Vector3 pos = GetVFXPos(name, actorList[targetID]);
            return Util3D.CreatePrefabGameObject(name, pos, GetEffectAngle(targetID));
        }
        return null;
    }
    #endregion
    protected bool IsThisActionCauseSomeoneDead(ActionResult ar)
    {
        foreach (OneTimeResult otr in ar.oneTimeResultList)
        {
            foreach (CharacterResult cr in otr.chResultList)
            {
                if (cr.isDead)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void CreatStrongShieldEffect( Skill s)
    {
        var list = s.GetStrongShieldTargets();
        for (int j = 0; j < list.Count; j++)
        {
            if (IsActorAlive(actorList[list[j]]))
            {
                actorList[list[j]].strongShield.SetActive(true);
            }
        }
    }
    #region changeScene动画

    public void CreatBulletEffect(string bullet, string hit, Vector3 bornPos, Quaternion bornRotation, float delay, Actor3D target, float runTime, UnityEngine.Events.UnityAction Finish)
    {

        DoWaitForTime(Time.time, delay, () =>
        {
            float startTime = Time.time;
            GameObject bulletObj = SpecialSkillEffectScript.GetInstance().CreatVfxEffect(bullet, bornPos, bornRotation);
            GetInstance().StartCoroutine(GetInstance().DoUntilCondition(() =>
            {
                if (target.GetTransform() == null || Vector3.Distance(target.GetOnHitPos(), bulletObj.transform.position) < 0.1f)
                {
                    if (hit != string.Empty)
                    {
                        SpecialSkillEffectScript.GetInstance().CreatVfxEffect(hit, bulletObj.transform.position, Quaternion.identity);
                    }
                    ObjectPool.GetInstance().VFXDeallocate(bulletObj);
                    if (Finish != null)
                    {
                        Finish();
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }, () =>
            {
                GetInstance().MoveToMoveableTargetPos(bulletObj.transform, bornPos, target.GetOnHitPos(), startTime, runTime);
            }));

        });

    }



    public void DeleteStrongShield()
    {
        for (int i = 0; i < actorList.Count; i++)
        {
            if (IsActorAlive(actorList[i]))
            {
                actorList[i].strongShield.SetActive(false);
            }
        }
    }

    #endregion
    public bool IsActorAlive(Actor3D actor)
    {
        if (actor == null)
        {
            return false;
        }
        else if (actor.isDead)
        {
            return false;
        }
        return true;
    }

    public void OpenStoryMode(int stage, int wave, int position)
    {
        if (GetInstance().IsNewLevel())
        {
            List<TXTstory> table = StoryReader.GetInstance().GetTable(stage, wave, position);
            if (table.Count > 0)
            {
                if (!LocalTestApp.GetInstance().localTest)
                {
                    LegendRoot.GetInstance().ActiveObj(new LogicStoryBox(table));
                }
                else
                {
                    GameObject UIRoot = GameObject.Find("UIRoot");
                    UIRoot.GetComponent<LIBRoot>().ActiveObj(new LogicStoryBox(table));
                }
                isStoryState = true;
            }
            else
            {
                isStoryState = false;
            }
        }
    }

    public IEnumerator Play()
    {
        WaitForSeconds waitNextMoveTime = F02;
        GetOriginalCameraPos();
        //当前状态的修改
        HUDScript.GetInstance().InitStartPlay();
        OpenStoryMode(battleManager.battleManagerData.LevelID, battleManager.Section, 1);
        while (isStoryState)
        {
            yield return 0;
        }
        #region 竞技场战前开始动画

        //判断类型

        if (battleManager.battleManagerData.BattleType == CP.BATTLE_TYPE_ARENA_RIOT ||
            battleManager.battleManagerData.BattleType == CP.BATTLE_TYPE_ARENA_REVENGE)
        {
            GameObject startUI = Util3D.CreatePrefabGameObject("UI/HUDArenaBattleStart", string.Empty);
            startUI.transform.parent = HUDScript.GetInstance().turnLabel.transform.parent;
            yield return StartCoroutine(startUI.GetComponent<HUDArenaBattleStart>().PlayArenaBattleStartAnimation());
            HUDScript.GetInstance().TopTurnShow();
            StartCoroutine(HUDScript.GetInstance().StartPlayWaveStart(battleManager.Section));
        }
        else
        {
            StartCoroutine(HUDScript.GetInstance().StartPlayWaveStart(battleManager.Section));
        }

        #endregion

        POrdersListGather oneWaveOrdersGather = new POrdersListGather();
        if (!BattleOriginalInfo.GetInstance().IsRep)
        {
            if (!isReconnectTurn)
            {
                oneWaveOrdersGather = new POrdersListGather();
                oneWaveOrdersGather.waveNum = battleManager.Section;
                oneWaveOrdersGather.perWaveOrdersGather = new List<POrdersList>();
                SaveOneWaveOrderGather(oneWaveOrdersGather);
            }
            else
            {
                oneWaveOrdersGather = POrderListManager.getInstance().orderPacker.ordersPack[POrderListManager.getInstance().orderPacker.ordersPack.Count - 1];
            }
        }
        else
        {
            oneWaveOrdersGather = POrderListManager.getInstance().orderPacker.ordersPack[POrderListManager.getInstance().orderPacker.ordersPack.Count - 1];
        }


        if (BattleOriginalInfo.GetInstance().IsRep)
        {
            battleManager.isAutoOn = true;
        }
        while (!battleManager.GPlayer.isEnd)
        {
            battleManager.GPlayer.CheckBattleEnds();
            if (battleManager.GPlayer.isEnd)
            {
                break;
            }
            int NumOfDeadEnemies = 0;
            for (int i = (int)CP.MAX_CHARACTER_TEAM_NUM; i < (int)CP.MAX_CHARACTER_TEAM_NUM * 2; i++)
            {
                if (battleManager.GetCharacter(i).IsDead)
                {
                    NumOfDeadEnemies++;
                }
            }

            POrdersList oneTurnOrders;

            if (!isReconnectTurn)
            {
                battleManager.GPlayer.CreateNewEmptyTurn();               
                battleManager.GPlayer.CalculateBuffWhenTurnStart();//捕获逻辑，要先算，因为显示的时候回换人名
                Debug.Log("New Turn Start.. Turn " + battleManager.GPlayer.GetCurrentTurn().turnID);
                battleManager.turnsNum[battleManager.Section - 1] = (battleManager.GPlayer.GetCurrentTurn().turnID);

                StartCoroutine(HUDScript.GetInstance().RoundChange());
                List<DoBuffResult> brbtList = battleManager.GPlayer.GetCurrentTurn().buffResultListAtStart;
                if (brbtList.Count > 0)
                {
                    yield return F05;
                    yield return F05;
                }
                foreach (DoBuffResult brbt in brbtList)
                {
                    OnBuffPresentAddBuffWhenTurnStart(brbt);
                }

                if (battleManager.GPlayer.GetCurrentTurn().buffChangeList != null)
                {
                    ProcessBuffChange(battleManager.GPlayer.GetCurrentTurn().buffChangeList);
                }

                foreach (DoBuffResult dbResult in battleManager.GPlayer.GetCurrentTurn().passiveBuffShowList)
                {
                    actorList[dbResult.buff.buffReceiver.PosID].PopBuffWordText(dbResult.buff);
                }
                oneTurnOrders = new POrdersList();
                oneTurnOrders.orders = new List<POrderNum>();
                oneTurnOrders.turnNum = battleManager.GPlayer.GetCurrentTurn().turnID;

                if (!BattleOriginalInfo.GetInstance().IsRep)
                {
                    oneWaveOrdersGather.perWaveOrdersGather.Add(oneTurnOrders);
                }
                else
                {
                    oneTurnOrders = oneWaveOrdersGather.perWaveOrdersGather[oneWaveOrdersGather.perWaveOrdersGather.Count - 1];
                }
            }
            else
            {
                oneTurnOrders = oneWaveOrdersGather.perWaveOrdersGather[oneWaveOrdersGather.perWaveOrdersGather.Count - 1];
                HUDScript.GetInstance().TopTurnLabel.text = LocalizationManager.GetInstance().GetString("${LOC_TURN_NO}", battleManager.GPlayer.GetCurrentTurn().turnID);
            }
            isReconnectTurn = false;
            nextOrder = -1;
            int lastTeamID = -1;
            AttackerAniType lastAAType = AttackerAniType.None;
            bool lastCauseBuff = false;
            OrderType lastOrderType = OrderType.Normal;
            bool firstOrder = true;
            bool lastOrder = false;


            Character moveCharcter = battleManager.GetNextMove();
            int orderIndex = 0;

            if (!LocalTestApp.GetInstance().localTest)
            {
                BattleReconnecter.BattleOrderRecord(BattleOriginalInfo.GetInstance().repIndex);
            }
            battleManager.GPlayer.CheckBattleEnds();
            if (battleManager.GPlayer.isEnd)
            {
                yield return F02;
                break;
            }
            while (moveCharcter != null)
            {
                if (battleManager.IsLastMove())
                {
                    lastOrder = true;
                }

                nowOrder = moveCharcter.PosID;

                POrderNum pOrder = new POrderNum();
                Order order = null;
                bool isAutoCharInRep = false;//this char should auto or not in rep
                if (BattleOriginalInfo.GetInstance().IsRep)
                {
                    //if not auto orders in rep the char should auto (true)
                    isAutoCharInRep = IsAutoCharacterInRep(POrderListManager.getInstance().orderPacker.ordersPack[battleManager.Section - 1].perWaveOrdersGather[battleManager.GPlayer.GetCurrentTurn().turnID - 1], moveCharcter.PosID);
                }

                ActionResult bbmoAr = new ActionResult();
                battleManager.GPlayer.CalculateBuffBeforeMakeOrder(moveCharcter, bbmoAr);

                isReadyDialogueTeachDemo = true;

                bool manuallyCreateOrder = moveCharcter.PosID / 6 == 0 && !battleManager.isAutoOn
                    && moveCharcter.ReCalcuateIsOrderable () == BuffType.None
                    && !isAutoCharInRep || !isAutoCharInRep && BattleOriginalInfo.GetInstance().IsRep ||
                    BattleOriginalInfo.GetInstance().BattleType == 51;

                if (manuallyCreateOrder)
                {
                    yield return waitNextMoveTime;
                    ProcessBuffChange(bbmoAr.buffChangeList);
                    yield return F05; foreach (var item in actorList)
                    {
                        if (item != null)
                        {
                            item.ResetAttackerPosesTaken();
                        }
                    }

                    actorList[nowOrder].OnOrder();
                    if (!BattleOriginalInfo.GetInstance().IsRep && BattleOriginalInfo.GetInstance().BattleType !=51)
                    {
                        HUDScript.GetInstance().StartOrder(nowOrder);
                        ShowElement();
                    }

                    SpecialSkillEffectScript.GetInstance().OnFinished();
                    
                    while (HUDScript.GetInstance()!=null && (!HUDScript.GetInstance().IsOrderDone() || BattleOriginalInfo.GetInstance().BattleType == 51))
                    {
                        if (battleManager.isAutoOn || BattleOriginalInfo.GetInstance().IsRep || (BattleOriginalInfo.GetInstance().BattleType == 51 && startTeachDemo))
                        {
                            break;
                        }
                        yield return 0;
                    }
                    if (HUDScript.GetInstance()==null)
                    {
                        yield break;
                    }
                    actorList[nowOrder].OnOrderEnd();
                    HideElement();
                    DeleteStrongShield();

                    if (battleManager.isAutoOn)
                    {
                        HUDScript.GetInstance().EndOrder();//*destroy
                        manuallyCreateOrder = false;
                    }
                    else
                    {
                        GetInstance().DeSelectAll();
                        if (!BattleOriginalInfo.GetInstance().IsRep && BattleOriginalInfo.GetInstance().BattleType != 51)
                        {
                            HUDScript.GetInstance().EndOrder();//*destroy
                        }

                        if (!BattleOriginalInfo.GetInstance().IsRep && BattleOriginalInfo.GetInstance().BattleType != 51)        // 如果BattleOriginalInfo.GetInstance().IsRep为true，表示是战报播放，需要根据战报的order决定order
                        {
                            List<int> tempTargets = GetTargetsByClickedChar(HUDScript.GetInstance().clickedEnemyCharacter);
                            order = battleManager.GPlayer.CreateCharacterOrder(nowOrder, HUDScript.GetInstance().skillID, tempTargets);

                            pOrder.charID = nowOrder;
                            pOrder.skillID = HUDScript.GetInstance().skillID;
                            pOrder.ClickedCharID = HUDScript.GetInstance().clickedEnemyCharacter;
                            oneTurnOrders.orders.Add(pOrder);
                        }
                        else     //操作重演，故无法获得order
                        {
                            order = GetRepOrder(POrderListManager.getInstance().orderPacker.ordersPack[battleManager.Section - 1].perWaveOrdersGather[battleManager.GPlayer.GetCurrentTurn().turnID - 1], nowOrder);
                            Debug.LogError("pos:" + order.characterID + " skillIndex:" + order.skillSlotID);
                        }
                    }
                }
                if (!manuallyCreateOrder && !moveCharcter.IsDead)        //0.佣兵   1.敌人
                {
                    yield return waitNextMoveTime;
                    ProcessBuffChange(bbmoAr.buffChangeList);
                    yield return F05;
                    foreach (var item in actorList)
                    {
                        if (item!=null)
                        {
                            item.ResetAttackerPosesTaken();
                        }
                    }
                    order = battleManager.GPlayer.CreateAutoCharacterOrder(nowOrder);
                    SpecialSkillEffectScript.GetInstance().OnFinished();
                }

                if (!LocalTestApp.GetInstance().localTest)
                {
                    BattleReconnecter.BattleOrderRecord(BattleOriginalInfo.GetInstance().repIndex);
                }
                if (order == null)
                {
                    moveCharcter.movedThisTurn = true;
                    moveCharcter = battleManager.GetNextMove();
                }
                else
                {
                    order = battleManager.GPlayer.GetCurrentTurn().GetNextOrder();
                    order.IsFirstOrder = firstOrder;
                    order.IsLastOrder = lastOrder;
                    firstOrder = false;
                    lastOrder = false;
                    while (order != null)
                    {
                        if (order.orderType == OrderType.Hitback)
                        {
                            yield return waitNextMoveTime;
                        }
                        ActionResult ar = battleManager.GPlayer.CalculateOrderLogic(order);
                        if (ar == null)
                        {
                            order = battleManager.GPlayer.GetCurrentTurn().GetNextOrder();
                            continue;
                        }
                        if (order.orderType == OrderType.Normal)
                        {
                            orderIndex += 1;
                            ar.orderIndexThisTurn = orderIndex;
                            currentARQueue.Add(ar);
                        }
                        AttackerAniType aat = AttackerAniType.None;
                        if (Buff.IsNoActionBuffButIsNotChaosNotTaunt(ar.noActionBuff))
                        {
                            foreach (DoBuffResult dbResult in ar.buffResultListBeforeAction)
                            {
                                yield return F03;
                                OnShowSpecialStatusBeforeAction(dbResult);
                                yield return F03;
                            }

                            foreach (DoBuffResult dbResult in ar.buffResultAfterHitList)
                            {

                                OnShowDoBuffResultAfterHit(dbResult);
                            }
                            ProcessBuffChange(ar.buffChangeList);
                            yield return F05;

                            order = battleManager.GPlayer.GetCurrentTurn().GetNextOrder();
                            yield return F05;
                            yield return F05;
                        }
                        else
                        {
                            aat = ar.skill.GetAniType();
                            #region BeatenAnimation
                            ProcessBuffChange(ar.buffChangeListBeforeAction);
                            yield return F05;
                            foreach (DoBuffResult dbResult in ar.buffResultListBeforeAction)
                            {
                                OnShowDoBuffResultBeforeAction(dbResult);
                            }
                            while (isWaitForDisplayBuff)
                            {
                                yield return 0;
                            }
                            int teamID = ar.characterID / (int)CP.MAX_CHARACTER_TEAM_NUM;
                            TXTskill skilltable = SkillReader.GetInstance().GetTable((int)ar.skill.sID, ar.skill.lv);
                            bool thisCauseBuff = ar.buffChangeList.Count>0;
                            OrderType thisOrderType = ar.orderType;
                            playTogether = false;

                            if (thisOrderType == OrderType.Athena)
                            {
                                actorList[ar.characterID].Show();//现在有一个帕陇的技能，施放者死亡
                                SpecialSkillEffectScript.GetInstance().ChangeQueue(actorList[ar.characterID]);
                                SpecialSkillEffectScript.GetInstance().CreatDeadEffect(actorList[ar.characterID].GetPosition());
                            }

                            //被动释放buff
                            foreach (DoBuffResult dbResult in ar.passiveBuffShowList)
                            {
                                if (dbResult.showTime==ShowBuffResultTime.BeforeAction)
                                {
                                    DoBuffResult(dbResult);
                                    yield return F03;
                                }
                            }


                            lastTeamID = teamID;
                            lastCauseBuff = thisCauseBuff;
                            lastOrderType = thisOrderType;

                            #endregion

                            float timeStartWait = Time.time;
                            if (actorList[ar.characterID].GetTransform() != null && actorList[ar.characterID] == null)
                            {
                                while (Vector3.Distance(actorList[ar.characterID].GetPosition(), positions[ar.characterID].position) > 0.1f)
                                {
                                    if (Time.time - timeStartWait > 10)
                                    {
                                        break;
                                    }
                                    yield return 0;
                                    if (actorList[ar.characterID].GetTransform() == null)
                                    {
                                        break;
                                    }
                                }
                            }

                            actorList[ar.characterID].UpdateHpMP(-1, ar.mp, -1, -1);
                            currentOrderDeadEnemy = 0;
                            deadArray = new int[(int)CP.MAX_CHARACTER_TEAM_NUM];
                            order = battleManager.GPlayer.GetCurrentTurn().GetNextOrder();
                            if (thisOrderType == OrderType.Athena && order != null)
                            {

                                StartCoroutine(PlayResult(ar));//不等返回
                            }
                            else
                            {
                                yield return StartCoroutine(PlayResult(ar));
                            }

                            lastAAType = aat;
                        }
                    }

                    moveCharcter = battleManager.GetNextMove();
                    battleManager.GPlayer.CheckBattleEnds();
                    if (battleManager.GPlayer.isEnd)
                    {
                        break;
                    }
                }
            }
            SpecialSkillEffectScript.GetInstance().OnFinished();

            battleManager.ResetMove();
            battleManager.GPlayer.CalculateBuffWhenTurnEnds();
            List<DoBuffResult> brbtEndList = battleManager.GPlayer.GetCurrentTurn().buffResultListAtEnd;/*get buff result after last action*/
            if (brbtEndList.Count > 0)
            {
                yield return F05;
            }

            foreach (DoBuffResult brbt in brbtEndList)
            {
                OnBuffPresentRecoveryWhenTurnEnd(brbt);
            }
            battleManager.GPlayer.CheckBattleEnds();

            if (!battleManager.GPlayer.isEnd)
            {
                battleManager.GPlayer.CheckBattleIsOverLimit();
            }

            for (int i = (int)CP.MAX_CHARACTER_TEAM_NUM; i < (int)CP.MAX_CHARACTER_TEAM_NUM * 2; i++)
            {
                if (battleManager.GetCharacter(i).IsDead)
                {
                    NumOfDeadEnemies--;
                }
            }
            NumOfDeadEnemies = Mathf.Abs(NumOfDeadEnemies);
            for (int i = 0; i < 5; i++)
            {
                if (NumOfDeadEnemies >= i + 2)
                {
                    battleManager.comboKillNums[i]++;
                }
            }
            Debug.Log("******第" + battleManager.GPlayer.GetCurrentTurn().turnID + "回合死了" + NumOfDeadEnemies + "人");
            if (BattleOriginalInfo.GetInstance().BattleType == 51)
            {
                battleManager.GPlayer.isEnd = true;
            }
        }

        yield return F05;
        yield return F02;
        Debug.Log("BattleEnds..");
        string resultText = string.Empty;
        if (battleManager.GPlayer.GetCurrentTurn().buffRemoveListWhenBattleEnds != null)
        {
            ProcessBuffChange(battleManager.GPlayer.GetCurrentTurn().buffRemoveListWhenBattleEnds);
        }
        if (battleManager.GPlayer.winTeam == 0)
        {
            OpenStoryMode(battleManager.battleManagerData.LevelID, battleManager.Section, 2);
            while (isStoryState)
            {
                yield return 0;
            }
            bool canGoNext = battleManager.NextSection();
            if (canGoNext)
            {
                reachNextPosition = true;
            }
            else
            {

                CastManager.GetInstance().PlayVictoryCast();//胜利施法
                BattleOriginalInfo.GetInstance().Result = true;
                if (!LocalTestApp.GetInstance().localTest)
                {
                    BattleReconnecter.BattleOverRecord(BattleOriginalInfo.GetInstance().repIndex);
                }
                bool[] stars = battleManager.battleQuestBonus.GetQuestBonusFinshStatus();
                sbyte checkResult = 1;//0001 pass

                for (int i = 0; i < 3; i++)
                {
                    if (stars[i] == true)
                    {
                        checkResult += (sbyte)(1 << (i + 1));
                    }
                }
                POrderListManager.getInstance().orderPacker.isVictory = checkResult;
                switch(BattleOriginalInfo.GetInstance().BattleType)
                {
                    case 51:
                    case 52:
                    case 53:
                    case 54:
                    case CP.BATTLE_TYPE_ARENA_ACTIVE:
                    case CP.BATTLE_TYPE_ARENA_PASSIVE:
                    case CP.BATTLE_TYPE_ARENA_RIOT:
                    case CP.BATTLE_TYPE_ARENA_REVENGE:
                        break;
                    default:
                        SendOrderGather();
                        break;      
                }
                isOver = true;
            }
        }
        else
        {
            if (!LocalTestApp.GetInstance().localTest)
            {
                BattleReconnecter.BattleOverRecord(BattleOriginalInfo.GetInstance().repIndex);
            }
            POrderListManager.getInstance().orderPacker.isVictory = ConstantParameter.BATTLE_RESULT_FAILED;
            BattleOriginalInfo.GetInstance().Result = false;
            switch (BattleOriginalInfo.GetInstance().BattleType)
            {
                case 51:
                case 52:
                case 53:
                case 54:
                case CP.BATTLE_TYPE_ARENA_ACTIVE:
                case CP.BATTLE_TYPE_ARENA_PASSIVE:
                case CP.BATTLE_TYPE_ARENA_RIOT:
                case CP.BATTLE_TYPE_ARENA_REVENGE:
                    break;
                default:
                    SendOrderGather();
                    break;   
            }
            isOver = true;
        }

        Debug.Log(resultText);
        bool isVictory;

        if (battleManager.GPlayer.winTeam == 0)
        {
            isVictory = true;
        }
        else
        {
            isVictory = false;
        }

        string str = "IsVictory?" + isVictory;
        str += "。Wave Num:" + battleManager.TotalSection;
        for (int i = 0; i < battleManager.TotalSection; i++)
        {
            str += "\nTurn Number Of Wave " + i + ":" + battleManager.turnsNum[i] + "  ";
            List<Character> charList = battleManager.GetCharacterList();
            for (int j = 0; j < 12; j++)
            {
                if (charList[j].cType == CharacterType.None)
                {
                    continue;
                }
                str += j + ":" + charList[j].cAttribute.HP + ",";
            }
            str += "\n";
        }
        Debug.LogError("*****战斗结果******\n" + str);
        resultString = str;
        #region 竞技场肉鸽防守反击获取数据并验算
        if (BattleOriginalInfo.GetInstance().BattleType == CP.BATTLE_TYPE_ARENA_ACTIVE ||
            BattleOriginalInfo.GetInstance().BattleType == CP.BATTLE_TYPE_ARENA_PASSIVE ||
            BattleOriginalInfo.GetInstance().BattleType == CP.BATTLE_TYPE_ARENA_RIOT ||
            BattleOriginalInfo.GetInstance().BattleType == CP.BATTLE_TYPE_ARENA_REVENGE)
        {
            if (!BattleOriginalInfo.GetInstance().isArenaRep)//竞技场 僵尸军团 战报重演不验算
            {

                #region 验算代码
                if (resultString.Equals(BattleOriginalInfo.GetInstance().serverArenaBattleOverInfo))
                {
                    Debug.LogError("竞技场战斗结果相同");
                }
                else
                {
                    Debug.LogError("竞技场战斗结果不同-----------------------------");
                    LegendRoot.GetInstance().PopQueryDialog(
															"異常な戦闘の確認、エラーレポートの送信？",
															(alertDialog, whichBtn, dialogID) =>
															{
																alertDialog.Cancel();
																if (whichBtn == 1)
																{
																	SendBattleLogToServer(battleManager.battleLog);
																}
															}
														);
                }
                #endregion

            }
        }
        #endregion

        int dungeonPoints = 0;
        if (BattleOriginalInfo.GetInstance().BattleType == CP.BATTLE_TYPE_DUNGEON || BattleOriginalInfo.GetInstance().BattleType == CP.BATTLE_TYPE_TOWER)
        {
            Debug.Log("dungeonPoints:" + dungeonPoints);
        }

    }

    public void OverBattleEvents(bool isVictory)
    {
        GameObject UIPop = Util3D.CreatePrefabGameObject("UI/Settlement/UISettlement",string.Empty);
    }

    #region 新加入的

    private IEnumerator GuardBack(List<OneTimeResult> otrList, int index)
    {
        OneTimeResult otr = otrList[index];
        Dictionary<int, int> guardPosList = new Dictionary<int, int>();
        for (int j = 0; j < otr.chResultList.Count; j++)
        {
            if (otr.chResultList[j].guardPos != -1)
            {
                guardPosList.Add(otr.chResultList[j].guardPos, otr.chResultList[j].receiverID);
            }
        }
        if (guardPosList.Count != 0)
        {
            yield return F05;
            yield return F02;
            if (otrList.Count == 1 || otrList.Count - 1 < index + 1)
            {
                foreach (int key in guardPosList.Keys)
                {
                    StartCoroutine(MoveToTargetPos(actorList[guardPosList[key]].GetTransform(), positions[guardPosList[key]].position, 0.1f));
                    actorList[key].ResetShader();
                }
            }
            else
            {
                List<CharacterResult> chResultList = otrList[index + 1].chResultList;
                bool nextback = false;
                for (int j = 0; j < chResultList.Count; j++)
                {
                    if (chResultList[j].guardPos != -1)
                    {
                        if (guardPosList.ContainsValue(chResultList[j].receiverID))
                        {
                            nextback = true;
                        }
                        else
                        {
                            StartCoroutine(MoveToTargetPos(actorList[chResultList[j].receiverID].GetTransform(), positions[chResultList[j].receiverID].position, 0.1f));
                            actorList[chResultList[j].guardPos].ResetShader();
                        }
                    }
                }
                if (!nextback)
                {
                    foreach (int key in guardPosList.Keys)
                    {
                        StartCoroutine(MoveToTargetPos(actorList[guardPosList[key]].GetTransform(), positions[guardPosList[key]].position, 0.1f));
                        actorList[key].ResetShader();
                    }
                }
            }
          
        }
    }

    void HideElement()
    {
    }

    void ShowElement()
    {
    }

    /// <summary>
    /// 击飞的角色被守住的角色支持掩护，回去守护位置上
    /// </summary>
    /// <param name="otr">原始model.</param>
    private void DisplayGuard(OneTimeResult otr)
    {
        for (int i = 0; i < otr.chResultList.Count; i++)
        {
            if (otr.chResultList[i].guardPos != -1)
            {
                Actor3D hited = actorList[otr.chResultList[i].receiverID];
                Actor3D guarded = actorList[otr.chResultList[i].guardPos];
                if (hited.GetTransform() == null)
                {
                    continue;
                }
                if (hited.GetPosition() == guarded.GetPosition())
                {
                    continue;
                }
                StartCoroutine(MoveToTargetPos(hited.GetTransform(), guarded.GetPosition(), 0.2f));
                if (!guarded.isStone)
                {
                    Shader shader = Shader.Find("Legacy Shaders/Transparent/SpecularX");
                    guarded.SetShader(shader);
                }
                guarded.ProcessBeGuarded();
            }
        }
    }

    private IEnumerator Back(ActionResult ar)
    {
        if (actorList[ar.characterID].GetTransform() != null)
        {
            if (ar.skill.IsMoveToAttack())
            {
                float backTime = actorList[ar.characterID].GetAnimatorLength("back") * 0.6f;
                float time = Time.time;
                Vector3 backPos = actorList[ar.characterID].GetPosition();
                yield return StartCoroutine(DoUntilCondition(() =>
                {
                    return Time.time - time > backTime || actorList[ar.characterID].GetTransform() == null;
                }, () =>
                {
                    actorList[ar.characterID].GetTransform().position = Vector3.Lerp(backPos, positions[ar.characterID].position, (float)(Time.time - time) / backTime);
                }));
            }
            if (actorList[ar.characterID].GetTransform() == null)
            {
                Debug.Log("actorList[ar.characterID].GetTransform() == null");
                yield break;
            }

            if (ar.skill.skillTable.move == (int)CharacterRotateType.Back)//指挥官
            {
                yield return F05;
            }

            actorList[ar.characterID].SetAnimatorParameter("attackDone", false);
            actorList[ar.characterID].ResetRotation();
            actorList[ar.characterID].InitPositon();
        }
    }

    public void MoveToMoveableTargetPos(Transform actor, Vector3 oriPos, Vector3 targetPos, float startTime, float runTime)
    {
        actor.position = Vector3.Lerp(oriPos, targetPos, (float)(Time.time - startTime) / runTime);
    }

    /// <summary>
    /// 特效表
    /// </summary>
    /// <param name="actor"></param>
    /// <param name="sType"></param>
    /// <returns></returns>
    public TXTskilleffect GetSkillEffectTable( Actor3D actor3D, int sType)
    {
        CharacterType cType = actor3D.character.cType;
        if (actor3D.isMirroring)
        {
            cType = actor3D.character.cMirror.cType;
        }
        TXTskilleffect ts = SkillEffectReader.GetInstance().GetTable((int)cType, sType);
        if (ts == null)
        {
            Debug.LogError("TXTskilleffect is null");
            ts = SkillEffectReader.GetInstance().GetTable(20, 181);
        }
        return ts;
    }

    private IEnumerator PlayResult(ActionResult ar)
    {
        TXTskill skillTable = SkillReader.GetInstance().GetTable((int)ar.skill.sID, ar.skill.lv);
        Debug.Log("playResult:" + ar.characterID + "/" + actorList[ar.characterID].character.cType + "/" + (int)ar.skill.sID);
        TXTskilleffect seTable = GetSkillEffectTable(actorList[ar.characterID], (int)ar.skill.sID);
        string aniName = string.Empty;
        AttackerAniType attackerAniType = ar.skill.GetAniType();



        StartCoroutine(HUDScript.GetInstance().ShowSkillName(IsEnemy(ar.characterID),
            SkillReader.GetInstance().GetTable((int)ar.skill.sID, ar.skill.lv).name));

        if (ar.oneTimeResultList.Count == 0)
        {
            Debug.LogError("oneTimeResultList count is 0:" + ar.skill.sID + "." + ar.characterID);
        }

        float movetime = 0.1f;

        float time = Time.time;

        SpecialSkillEffectScript.GetInstance().Play(ar, seTable);

        if (ar.oneTimeResultList[0].chResultList[0].receiverID != ar.characterID)
        {
            if (actorList[ar.oneTimeResultList[0].chResultList[0].receiverID].GetTransform() != null)
            {
                if (skillTable.type == 1 ||
                    skillTable.type == 7 ||
                    skillTable.type == 29)
                {
                    actorList[ar.characterID].RotateTo(actorList[ar.oneTimeResultList[0].chResultList[0].receiverID].GetPosition());
                }//if
            }//if GetTransform()
        }//if ar.characterID

        StartCoroutine(CameraAnimationXScript.GetInstance().PlayAnimation(ar, seTable));
        CalculatorDisplayMiss(ar);

        DoWaitForTime(Time.time, 0.01f, () =>
        {
            CastManager.GetInstance().PlaySkillCast(seTable.character_id, int.Parse(seTable.animation_id));//技能施法
        });

        if (attackerAniType == AttackerAniType.StandBy)
        {
            aniName = PlayAttackAnimationStandBy(ar.characterID, ar.skill.sID);
            PlayAttackColumnEffect(ar, skillTable);
            yield return StartCoroutine(DisplayOnHit(ar, skillTable.times_1, seTable));
        }
        else if (attackerAniType == AttackerAniType.RunAndMelee || attackerAniType == AttackerAniType.MidRangeAtk)
        {
            //播放跑向敌人的动画，移动到对方的位置后播放攻击动画，并且通知你打到谁，和计算得出的血量的变化及攻击动作的结束
            Vector3 pos;
            if (attackerAniType == AttackerAniType.RunAndMelee)
            {
                pos = ScenePerformance.CalculatorRunAttackPos(ar.oneTimeResultList[0].chResultList, ar.characterID, skillTable);
            }
            else
            {
                pos = ScenePerformance.CalculatorRunAttackPosLRange(ar, skillTable);
            }
            actorList[ar.characterID].PlayAnimator("move");
            actorList[ar.characterID].RotateTo(pos);

            while (true)
            {
                if (actorList[ar.characterID].IsPlayOn("move"))
                {
                    break;
                }
                yield return 0;
            }
            yield return StartCoroutine(MoveToTargetPos(actorList[ar.characterID].GetTransform(), pos, movetime));
            aniName = PlayAttackAnimation(ar.characterID, ar.oneTimeResultList[0].chResultList[0].receiverID, ar.skill.sID, ar.skill.lv);
            PlayAttackColumnEffect(ar, skillTable);
            yield return StartCoroutine(DisplayOnHit(ar, skillTable.times_1, seTable));

        }
        else if (attackerAniType == AttackerAniType.RangeShoot
            || attackerAniType == AttackerAniType.RangeShootCross
            || attackerAniType == AttackerAniType.Attack18)
        {
            aniName = PlayAttackAnimationStandBy(ar.characterID, ar.skill.sID);
            string[] length = seTable.times.Split('/');
            string[] res = seTable.flying_res_1.Split('/');
            Projectile3D pj3D = null;
            Debug.Log("ar.skill.sID : " + ar.skill.sID);
            if (seTable.flying_res_1 == string.Empty)
            {
                Debug.LogError("flying res is null");
            }
            int sTimes = 0;
            while (sTimes < skillTable.times_1)
            {
                if (ar.oneTimeResultList.Count - 1 < sTimes)
                {
                    break;
                }
                DisplayGuard(ar.oneTimeResultList[sTimes]);
                if (sTimes >= length.Length)
                {
                    yield return F01;
                }
                else
                {
                    yield return new WaitForSeconds(float.Parse(length[sTimes], CultureInfo.InvariantCulture));
                }

                if (ar.oneTimeResultList.Count <= sTimes)
                {
                    break;
                }
                for (int i = 0; i < ar.oneTimeResultList[sTimes].chResultList.Count; i++)
                {
                    if (ar.oneTimeResultList[sTimes].chResultList[i].isGuarded)
                    {
                        continue;
                    }
                    string resName;
                    if (res.Length < skillTable.times_1)
                    {
                        resName = res[0];
                    }
                    else
                    {
                        resName = res[sTimes];
                    }
                    GameObject obj = SpecialSkillEffectScript.GetInstance().CreatFlyingEffect(ar.skill.sID, resName);
                    if (obj != null)
                    {
                        obj.transform.position = actorList[ar.characterID].GetPosition();
                        obj.transform.rotation = actorList[ar.characterID].GetRotation();
                        pj3D = obj.GetComponent<Projectile3D>();
                        if (attackerAniType == AttackerAniType.RangeShootCross)
                        {
                            pj3D.isCross = true;
                        }
                        OneTimeResult tempOneTimeResult = new OneTimeResult(ar.oneTimeResultList[sTimes].characterID, ar.oneTimeResultList[sTimes].sType);
                        tempOneTimeResult.chResultList.Add(ar.oneTimeResultList[sTimes].chResultList[i]);
                        if (actorList[ar.oneTimeResultList[sTimes].chResultList[i].receiverID].GetTransform() != null)
                        {
                            Vector3 pos;
                            if (ScenePerformance.IsEnemy(ar.oneTimeResultList[sTimes].chResultList[i].receiverID))
                            {
                                pos = obj.transform.GetChild(0).localPosition;
                            }
                            else
                            {
                                Vector3 ss = obj.transform.GetChild(0).localPosition;
                                pos = new Vector3(-ss.x, obj.transform.GetChild(0).localPosition.y, -obj.transform.GetChild(0).localPosition.z);
                            }
                            Vector3 targetPos = actorList[ar.oneTimeResultList[sTimes].chResultList[i].receiverID].GetPosition();
                            if (!pj3D.isOnTheGround)
                            {
                                targetPos = actorList[ar.oneTimeResultList[sTimes].chResultList[i].receiverID].GetOnHitPos() - pos;
                            }
                            pj3D.targetPos = targetPos;
                            pj3D.lookPos = actorList[ar.oneTimeResultList[sTimes].chResultList[i].receiverID].GetOnHitPos();
                            pj3D.initPos = actorList[ar.characterID].GetPosition();
                            pj3D.otr = tempOneTimeResult;
                            pj3D.ar = ar;
                            pj3D.times = sTimes;
                            pj3D.index = i;
                            pj3D.SetHitInterface(GetInstance());

                        }
                        else
                        {
                            Debug.Log("pj3D actor target transform null:" + ar.oneTimeResultList[sTimes].chResultList[i].receiverID + "/" + ar.characterID);
                        }
                    }

                }
                if (pj3D != null)
                {
                    yield return new WaitForSeconds(50 / pj3D.speed * 0.3f);
                }
                else
                {
                    yield return F02;
                }
                sTimes++;
            }
        }
        else if (attackerAniType == AttackerAniType.CurveShoot)
        {
            aniName = PlayAttackAnimationStandBy(ar.characterID, ar.skill.sID);
            string[] length = seTable.times.Split('/');
            Debug.Log("ar.skill.sID : " + ar.skill.sID);
            if (seTable.flying_res_1 == string.Empty)
            {
                Debug.LogError("flying res is null");
            }

            for (int sTimes = 0; sTimes < skillTable.times_1; sTimes++)
            {
                if (ar.oneTimeResultList.Count <= sTimes)
                {
                    break;
                }
                DisplayGuard(ar.oneTimeResultList[sTimes]);
                yield return new WaitForSeconds(float.Parse(length[sTimes], CultureInfo.InvariantCulture));
                if (ar.oneTimeResultList.Count <= sTimes)
                {
                    break;
                }
                for (int i = 0; i < ar.oneTimeResultList[sTimes].chResultList.Count; i++)
                {
                    if (ar.oneTimeResultList[sTimes].chResultList[i].isGuarded)
                    {
                        continue;
                    }
                    CreatCurveShoot(ar, sTimes, seTable, i);
                }
                yield return F05;
                yield return F05;
            }
        }
        else if (attackerAniType == AttackerAniType.RangeSummonAttack)
        {
            aniName = PlayAttackAnimationStandBy(ar.characterID, ar.skill.sID);
            for (int i = 0; i < ar.oneTimeResultList[0].chResultList.Count; i++)
            {
                string resName = ConstantData.VfxFlyingFolder + seTable.flying_res_1;
                if (i > 0)
                {
                    resName = ConstantData.VfxFlyingFolder + seTable.flying_res_2;
                }
                GameObject obj = Util3D.CreatePrefabGameObject(resName, actorList[ar.characterID].GetTransform().position, actorList[ar.characterID].GetTransform().rotation);
                Summons3D pj3D = obj.GetComponent<Summons3D>();
                pj3D.attackStandPos = actorList[ar.oneTimeResultList[0].chResultList[i].receiverID].TakeAttackPos(positions[ar.characterID].position, false);
                pj3D.targetPos = positions[ar.oneTimeResultList[0].chResultList[i].receiverID].position;
                pj3D.initPos = actorList[ar.characterID].GetTransform().position;

                CharacterAnimationEventCallBack caeCallBack = obj.GetComponent<CharacterAnimationEventCallBack>();
                caeCallBack.ar = ar;
                caeCallBack.otr = ar.oneTimeResultList[0];
                caeCallBack.SetHitInterface(GetInstance());
                caeCallBack.aniType = AttackerAniType.RangeSummonAttack;
                caeCallBack.isFlyings = true;
                caeCallBack.index = i;


            }
            yield return 0;
            yield return new WaitForSeconds(3);


        }
        else if (ar.skill.IsChargeAttack())
        {
            Vector3 pos = ScenePerformance.CalculatorRunAttackPos(ar.oneTimeResultList[0].chResultList, ar.characterID, skillTable);
            if (ar.skill.IsChargeMiddleAttack())
            {
                pos = positions[1].position + (positions[7].position - positions[1].position) / 2;
            }

            CreateSelfEffect(ar.skill.sID, ar.characterID, 1);
            PlayAttackColumnEffect(ar, skillTable);
            StartCoroutine(PlaySelfSoundEffect(seTable));

            string name = "attack0" + seTable.animation_id;
            if (actorList[ar.characterID].HasAnimator(name + "_1"))
            {
                actorList[ar.characterID].PlayAnimator(name + "_1");
                yield return F02;
                while (true)
                {
                    if (actorList[ar.characterID].IsPlayOn(name + "_1", 0.9f) || actorList[ar.characterID].IsPlayOn("idle"))
                    {
                        break;
                    }
                    yield return 0;
                }
            }
            CreateSelfEffect(ar.skill.sID, ar.characterID, 2);
            if (actorList[ar.characterID].HasAnimator(name + "_2"))
            {
                actorList[ar.characterID].PlayAnimator(name + "_2");
                actorList[ar.characterID].RotateTo(pos);
                float runTime = actorList[ar.characterID].GetAnimatorLength(name + "_2") * 0.9f;
                yield return StartCoroutine(MoveToThreeAtkTargetPos(actorList[ar.characterID].GetTransform(), pos, runTime));
                SetAttackRotation(skillTable, ar.characterID, ar.oneTimeResultList[0].chResultList[0].receiverID);
            }
            else
            {
                actorList[ar.characterID].GetTransform().position = pos;
            }
            actorList[ar.characterID].PlayAnimator(name + "_3", 1, seTable);
            CreateSelfEffect(ar.skill.sID, ar.characterID, 3);
            yield return StartCoroutine(DisplayOnHit(ar, skillTable.times_1, seTable));

            if (actorList[ar.characterID].HasAnimator(name + "_4"))
            {
                while (true)
                {
                    if (actorList[ar.characterID].isDead || actorList[ar.characterID].IsPlayOn(name + "_3", 0.9f) || actorList[ar.characterID].IsPlayOn("idle"))
                    {
                        break;
                    }
                    yield return 0;
                }
                actorList[ar.characterID].PlayAnimator(name + "_4");
                while (true)
                {
                    if (actorList[ar.characterID].IsPlayOn(name + "_4") || actorList[ar.characterID].IsPlayOn("idle"))
                    {
                        actorList[ar.characterID].GetTransform().position = positions[ar.characterID].position;
                        AnimatorStateInfo info = actorList[ar.characterID].GetAnimatorState(0);
                        if (info.normalizedTime > 0.9)
                        {
                            break;
                        }
                    }
                    yield return 0;
                }
            }
        }
        else if (attackerAniType == AttackerAniType.SpecialAtk)
        {
            string name = "attack0" + seTable.animation_id;
            actorList[ar.characterID].PlayAnimator(name, 1, seTable);
            StartCoroutine(PlaySelfSoundEffect(seTable));
            SpecialSkillEffectScript.GetInstance().CreatVfxEffect(ar.skill.sID, seTable.self_effect_1, GetVFXPos(seTable.self_effect_1, actorList[ar.characterID]), Quaternion.identity);

            yield return F02;
            yield return F02;
            while (actorList[ar.characterID].GetTransform().localScale.x < 1.3f)
            {//最长 变大时间 1.04 秒
                actorList[ar.characterID].GetTransform().localScale = actorList[ar.characterID].GetTransform().localScale + new Vector3(0.013f, 0.013f, 0.013f);
                yield return new WaitForSeconds(0.04f);
            }

            actorList[ar.characterID].TransformToGod( CharacterType.Heracles5);
            yield return F01;
            SpecialSkillEffectScript.GetInstance().ChangeQueue(actorList[ar.characterID]);
            yield return F05;
            yield return F02;
            Vector3 pos = ScenePerformance.CalculatorRunAttackPos(ar.oneTimeResultList[0].chResultList, ar.characterID, skillTable);
            actorList[ar.characterID].PlayAnimator("move");
            actorList[ar.characterID].RotateTo(pos);

            #region

            while (true)
            {
                if (actorList[ar.characterID].GetAnimatorState(0).IsName("move"))
                {
                    break;
                }
                yield return 0;
            }
            yield return StartCoroutine(MoveToTargetPos(actorList[ar.characterID].GetTransform(), pos, 0.3f));

            SetAttackRotation(skillTable, ar.characterID, ar.oneTimeResultList[0].chResultList[0].receiverID);
            string name2 = ScenePerformance.GetAnimationName(ar.characterID, ar.skill.sID) + "_2";
            actorList[ar.characterID].PlayAnimator(name2);
            CreateSelfEffect(ar.skill.sID, ar.characterID, 2);
            CreateSelfEffect(ar.skill.sID, ar.characterID, 3);
            yield return StartCoroutine(DisplayOnHit(ar, skillTable.times_1, seTable));

            #endregion
        }
        else if (attackerAniType == AttackerAniType.ThreeAtk)
        {
            CreateSkillSelfEffect(ar.skill.sID, ar.characterID);
            actorList[ar.characterID].PlayAnimator("attack03");

            StartCoroutine(PlaySelfSoundEffect(seTable));
            StartCoroutine(DisplayOnHit(ar, skillTable.times_1, seTable));
            string[] times = seTable.times.Split('/');
            for (int i = 0; i < ar.oneTimeResultList.Count; i++)
            {
                Vector3 pos = actorList[ar.oneTimeResultList[i].chResultList[0].receiverID].TakeAttackPos(positions[ar.characterID].position, true);//动画太长了
                actorList[ar.characterID].GetTransform().position = pos;
                yield return new WaitForSeconds(float.Parse(times[i], CultureInfo.InvariantCulture));
            }
        }
        else if (attackerAniType == AttackerAniType.SceneMidCurveShoot)
        {
            Vector3 pos = positions[1].position + (positions[7].position - positions[1].position) / 2;

            CreateSkillSelfEffect(ar.skill.sID, ar.characterID);
            actorList[ar.characterID].PlayAnimator("move");
            actorList[ar.characterID].RotateTo(pos);
            while (true)
            {
                if (actorList[ar.characterID].IsPlayOn("move"))
                {
                    break;
                }
                yield return 0;
            }
            yield return StartCoroutine(MoveToTargetPos(actorList[ar.characterID].GetTransform(), pos, movetime));
            aniName = PlayAttackAnimation(ar.characterID, ar.oneTimeResultList[0].chResultList[0].receiverID, ar.skill.sID, ar.skill.lv);
            string[] length = seTable.times.Split('/');
            int sTimes = 0;
            while (sTimes < skillTable.times_1)
            {
                DisplayGuard(ar.oneTimeResultList[sTimes]);
                yield return new WaitForSeconds(float.Parse(length[sTimes], CultureInfo.InvariantCulture));
                OneTimeResult tempOTR = ar.oneTimeResultList[sTimes];
                OneTimeResult tempOneTimeResult = new OneTimeResult(tempOTR.characterID, tempOTR.sType);
                for (int i = 0; i < ar.oneTimeResultList[sTimes].chResultList.Count; i++)
                {
                    tempOneTimeResult.chResultList.Add(tempOTR.chResultList[i]);
                }
                GameObject obj = SpecialSkillEffectScript.GetInstance().CreatFlyingEffect(ar.skill.sID, seTable.flying_res_1);

                pos = obj.transform.position;
                obj.transform.position = actorList[ar.characterID].GetTransform().position + pos;
                obj.transform.rotation = actorList[ar.characterID].GetTransform().rotation;
                CurveShoot pj3D = obj.GetComponent<CurveShoot>();

                pj3D.target = GetAoePos(tempOTR.chResultList[0].receiverID);//敌方两排中心pos
                pj3D.otr = tempOneTimeResult;
                pj3D.ar = ar;
                pj3D.SetHitInterface(GetInstance());
                sTimes++;
            }
            yield return F02;
        }
        else if (attackerAniType == AttackerAniType.TwoParagraphAttack)
        {
            //播放跑向敌人的动画，移动到对方的位置后播放攻击动画，并且通知你打到谁，和计算得出的血量的变化及攻击动作的结束
            Vector3 pos = ScenePerformance.CalculatorRunAttackPosLRange(ar, skillTable);

            actorList[ar.characterID].PlayAnimator("move");
            actorList[ar.characterID].RotateTo(pos);

            while (true)
            {
                if (actorList[ar.characterID].IsPlayOn("move"))
                {
                    break;
                }
                yield return 0;
            }
            yield return StartCoroutine(MoveToTargetPos(actorList[ar.characterID].GetTransform(), pos, movetime));
            SetAttackRotation(skillTable, ar.characterID, ar.oneTimeResultList[0].chResultList[0].receiverID);
            actorList[ar.characterID].PlayAnimator("attack03_a", 1, seTable);
            StartCoroutine(PlaySelfSoundEffect(seTable));
            CreateSelfEffect(ar.skill.sID, ar.characterID, 1);

            if (ar.SecondAttack.buff != null)
            {
                actorList[ar.oneTimeResultList[0].chResultList[0].receiverID].DisplayMiss = false;
            }
            yield return StartCoroutine(DisplayOnHit(ar, skillTable.times_1, seTable));
            if (ar.SecondAttack.buff != null)
            {
                string[] times = seTable.times.Split('/');
                for (int times_2 = 1; times_2 < times.Length; times_2++)
                {
                    OneTimeResult otr = new OneTimeResult(ar.characterID, ar.skill.sID);
                    otr.time = times_2;
                    ar.oneTimeResultList.Add(otr);

                    CharacterResult guardedCr = new CharacterResult();
                    guardedCr.whichTime = times_2;
                    guardedCr.receiverID = ar.oneTimeResultList[0].chResultList[0].receiverID;
                    guardedCr.skillType = ar.skill.sID;
                    guardedCr.damage = ar.SecondAttack.buff.resultValue / (times.Length - 1);
                    guardedCr.aniType = TargetAniType.Beaten;
                    guardedCr.isDead = ar.SecondAttack.isDead;
                    otr.chResultList.Add(guardedCr);
                }

                actorList[ar.characterID].PlayAnimator("attack03_b", 1, seTable);
                CreateSelfEffect(ar.skill.sID, ar.characterID, 2);
                yield return StartCoroutine(DisplayOnHit(ar, times.Length, seTable, 1));
            }
        }

        yield return 0;
        HUDScript.GetInstance().turnLabel.enabled = false;
        float protectTime = Time.time;
        if (actorList[ar.characterID].GetTransform() != null)
        {
            if (ar.skill.IsMoveToAttack())       //near attack return to init position  服务器尽量不判断玩家操作，动作还是必须等玩家点击
            {
                if (!actorList[ar.characterID].GetPosition().Equals(positions[ar.characterID].position))
                {
                    actorList[ar.characterID].SetAnimatorParameter("attackDone", true);
                    yield return StartCoroutine(DoUntilCondition(() =>
                    {
                        return Time.time - protectTime > 5 || actorList[ar.characterID].IsPlayOn("back");
                    }, null));
                }
            }//if
        }//if
        yield return StartCoroutine(Back(ar));
        OnShowDoBuffResultAfterAction(ar);

        ProcessBuffChange(ar.buffChangeList);
        yield return F02;
    }

    private void CreatCurveShoot(ActionResult ar, int sTimes, TXTskilleffect seTable, int chresultIndex)
    {
        OneTimeResult tempOtr = ar.oneTimeResultList[sTimes];
        GameObject obj = SpecialSkillEffectScript.GetInstance().CreatFlyingEffect(ar.skill.sID, seTable.flying_res_1);
        obj.transform.position = actorList[ar.characterID].GetTransform().position;
        obj.transform.rotation = actorList[ar.characterID].GetTransform().rotation;
        CurveShoot pj3D = obj.GetComponent<CurveShoot>();

        OneTimeResult tempOneTimeResult = new OneTimeResult(tempOtr.characterID, tempOtr.sType);
        tempOneTimeResult.chResultList.Add(tempOtr.chResultList[chresultIndex]);
        if (actorList[tempOtr.chResultList[chresultIndex].receiverID].GetTransform() != null)
        {
            Vector3 pos;
            if (ScenePerformance.IsEnemy(tempOtr.chResultList[chresultIndex].receiverID))
            {
                pos = obj.transform.GetChild(0).localPosition;
            }
            else
            {
                Vector3 ss = obj.transform.GetChild(0).localPosition;
                pos = new Vector3(-ss.x, obj.transform.GetChild(0).localPosition.y, -obj.transform.GetChild(0).localPosition.z);
            }
            pj3D.target = actorList[tempOtr.chResultList[chresultIndex].receiverID].GetOnHitPos() - pos;
            pj3D.otr = tempOneTimeResult;
            pj3D.ar = ar;
            pj3D.times = sTimes;
            pj3D.index = chresultIndex;

            pj3D.SetHitInterface(GetInstance());
        }
        else
        {
            Debug.Log("pj3D actor target transform null:" + tempOtr.chResultList[chresultIndex].receiverID + "/" + ar.characterID);
        }
    }

    public float CalculatorSpeed(Vector3 initPos,Vector3 targetPos)
    {
        float Z = 3.5f;
        if (Math.Abs(targetPos.z - initPos.z)/Z<1)
        {
            return 0.5f;
        }
        else if (Math.Abs(targetPos.z - initPos.z)/Z > 1.3)
        {
            return 0.65f;
        }
        else
        {
            return Math.Abs(targetPos.z - initPos.z) / Z;
        }
    }

    private IEnumerator MoveToThreeAtkTargetPos(Transform actor, Vector3 targetPos, float runTime)
    {
        float t = Time.time;
        Vector3 initPos = actor.position;
        while (true)
        {
            float diff = Time.time - t;
            actor.position = Vector3.Lerp(initPos, targetPos, diff / runTime);

            if (diff > runTime)
            {
                break;
            }
            else
            {
                yield return 0;
            }
        }
    }

    public IEnumerator MoveToTargetPos(Transform actor, Vector3 targetPos, float runTime)
    {
        if (actor!=null)
        {
            float t = Time.time;
            Vector3 initPos = actor.position;
            runTime = CalculatorSpeed(initPos, targetPos)*runTime;
            while (true)
            {
                if (actor == null)
                {
                    break;
                }
                float diff = Time.time - t;
                actor.position = Vector3.Lerp(initPos, targetPos, diff / runTime);

                if (diff > runTime)
                {
                    break;
                }
                else
                {
                    yield return 0;
                }
            }
        }
    }

    private IEnumerator MoveToTargetPos(ActionResult ar, Actor3D actor, Vector3 targetPos, float runTime)
    {
        float t = Time.time;
        Vector3 initPos = actor.GetPosition();
        runTime = CalculatorSpeed(initPos, targetPos) * runTime;
        while (true)
        {
            float diff = Time.time - t;
            actor.GetTransform().position = Vector3.Lerp(initPos, targetPos, diff / runTime);

            actor.RotateTo(actorList[ar.oneTimeResultList[0].chResultList[0].receiverID].GetPosition());

            if (diff > runTime)
            {
                break;
            }
            else
            {
                yield return 0;
            }
        }
    }

    private void PlayAttackColumnEffect(ActionResult ar, TXTskill skillTable)
    {
        Vector3 pos = ScenePerformance.CalculatorRunAttackPos(ar.oneTimeResultList[0].chResultList, ar.characterID, skillTable);
        StartCoroutine(CreateAttackSkillEffect(ar.skill.sID, ar.characterID, pos));
    }

    private IEnumerator PlaySelfSoundEffect(TXTskilleffect seTable)
    {
        if (seTable.audio != string.Empty)
        {
            string[] soundName = seTable.audio.Split('/');
            string[] soundTime = seTable.audiotime.Split('/');
            for (int i = 0; i < soundTime.Length; i++)
            {
                float t = float.Parse(soundTime[i], CultureInfo.InvariantCulture);
                float time = Time.time;
                while (true)
                {
                    if (Time.time - time > t)
                    {
                        AudioManager.GetInstance().PlaySound("Audio/" + soundName[i]);
                        break;
                    }
                    yield return 0;
                }
            }
        }
    }

    private void PlayTargetSoundEffect(TXTskilleffect seTable)
    {
        if (seTable.audiotarget != string.Empty  )
        {
            if (!AudioManager.GetInstance().IsPlayingSound(seTable.audiotarget,Time.time))
            {
                Debug.Log("AudioManager.GetInstance().IsPlayingSound(seTable.audiotarget)");
                AudioManager.GetInstance().PlaySound("Audio/" + seTable.audiotarget);
            }
        }
    }

    private IEnumerator DisplayOnHit(ActionResult ar, int times_1, TXTskilleffect seTable, int startIndex = 0)
    {
        CreateAoeSkillEffect(ar.oneTimeResultList[0]);


        float time = Time.time;
        string[] times = seTable.times.Split('/');
        for (int i = startIndex; i < times_1; i++)
        {
            if (ar.oneTimeResultList.Count <= i)
            {
                break;
            }
            DisplayGuard(ar.oneTimeResultList[i]);
            if (times.Length == 1)
            {
                yield return new WaitForSeconds(float.Parse(times[0], CultureInfo.InvariantCulture));
            }
            else
            {
                yield return new WaitForSeconds(float.Parse(times[i], CultureInfo.InvariantCulture));
            }
            string[] s = seTable.multi_attack.Split('/');
            string[] d = seTable.multi_damage.Split('/');
            CalculatorDisplayDamage(ar.oneTimeResultList[i], d);
            CalculatorDisplayDead(ar.oneTimeResultList, i);
            for (int j = 0; j < s.Length; j++)
            {
                float t = float.Parse(s[j], CultureInfo.InvariantCulture);
                while (true)
                {
                    if (Time.time - time > t)
                    {
                        if (d[j] == "0")
                        {
                            break;
                        }
                        OnHitProcess(ar.oneTimeResultList[i], j, ar.buffResultAfterHitList);
                        break;
                    }
                    yield return 0;
                }
            }

            CastManager.GetInstance().victoryCastId = (int)actorList[ar.characterID].character.cType;//被打倒id
            yield return StartCoroutine(WaitForOnHit3Display(seTable.onhit3, 1));
            StartCoroutine(GuardBack(ar.oneTimeResultList, i));
            StartCoroutine(OnShowDoBuffResultAfterHit(ar, i));
        }

        if (seTable.onfire3 != 0)
        {
            yield return new WaitForSeconds(seTable.onfire3);
        }
    }

    private IEnumerator WaitForOnHit3Display(string onhit3, int index)
    {
        if (onhit3 != string.Empty)
        {
            string[] jjj = onhit3.Split('/');
            yield return new WaitForSeconds(float.Parse(jjj[index], CultureInfo.InvariantCulture));
        }
    }

    private IEnumerator OnShowDoBuffResultAfterHit(ActionResult ar, int i)
    {
        if (ar.buffResultAfterHitList != null)
        {
            foreach (DoBuffResult dbResult in ar.buffResultAfterHitList)
            {
                //新加的判断防止空引用
                if (actorList[dbResult.buff.buffReceiver.PosID] == null || actorList[dbResult.buff.buffReceiver.PosID].GetTransform() == null)
                {
                    continue;
                }
                else if (dbResult.time == i)
                {
                    if (dbResult.buff.buffType != BuffType.DamageSecondShot)
                    {
                        yield return F05;
                    }
                    OnShowDoBuffResultAfterHit(dbResult);
                }
            }
        }
    }

    private void OnShowDoBuffResultAfterAction(ActionResult ar)
    {
        if (ar.buffResultAfterAction != null)
        {
            foreach (DoBuffResult brbt in ar.buffResultAfterAction)
            {
                if (!IsActorAlive(actorList[brbt.buff.buffReceiver.PosID]))
                {
                    continue;
                }
                DoBuffResult(brbt);
            }
        }
    }

    private void CalculatorDisplayMiss(ActionResult ar)
    {
        for (int i = 0; i < actorList.Count; i++)
        {
            if (actorList[i] != null)
            {
                actorList[i].DisplayMiss = true;
            }
        }
        for (int i = 0; i < ar.oneTimeResultList.Count; i++)
        {
            for (int j = 0; j < ar.oneTimeResultList[i].chResultList.Count; j++)
            {
                if (!ar.oneTimeResultList[i].chResultList[j].miss)
                {
                    actorList[ar.oneTimeResultList[i].chResultList[j].receiverID].DisplayMiss = false;
                }
            }
        }
    }

    private void CalculatorDisplayDamage(OneTimeResult otr, string[] damage)
    {
        for (int i = 0; i < otr.chResultList.Count; i++)
        {
            otr.chResultList[i].displayDamage = new int[damage.Length];
            for (int j = 0; j < damage.Length; j++)
            {
                otr.chResultList[i].displayDamage[j] = (int)(otr.chResultList[i].damage * float.Parse(damage[j], CultureInfo.InvariantCulture) + 0.5);
            }
        }
    }

    private void CalculatorDisplayDead(List<OneTimeResult> ot, int index)
    {
        if (ot.Count > 1 && index != ot.Count - 1)
        {
            for (int i = 0; i < ot[index].chResultList.Count; i++)
            {//aoe bug display repeat dead name
                if (ot[index].chResultList[i].isDead)
                {
                    for (int j = index + 1; j < ot.Count; j++)
                    {
                        for (int cr = 0; cr < ot[j].chResultList.Count; cr++)
                        {
                            if (ot[j].chResultList[cr].receiverID == ot[index].chResultList[i].receiverID && ot[j].chResultList[cr].isDead)
                            {
                                ot[index].chResultList[i].isDead = false;
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// add or remove or change
    /// </summary>
    /// <param name="buffChangeList">Buff change list.</param>
    /// 
    protected void ProcessBuffChange(List<BuffChangeAfterAction> buffChangeList)
    {
        if (buffChangeList == null)
        {
            return;
        }
        foreach (BuffChangeAfterAction bc in buffChangeList)
        {
            Buff buff = bc.buff;
            if (bc.changeType == BuffChangeType.Add)
            {
                if (buff.triggerType == BuffTriggerType.NoTrigger)
                {
                    continue;
                }
                if (actorList[buff.buffReceiver.PosID] != null)
                {
                    actorList[buff.buffReceiver.PosID].AddBuff(buff);
                    CreatAddBuffText(buff);
                }
                else
                {
                    Debug.LogError("actorList[buff.buffReceiver.PosID] == null:" + buff.buffReceiver.PosID);
                }
            }
            else if (bc.changeType == BuffChangeType.Remove)
            {
                if (buff.buffType == BuffType.Transformer)
                {
                    SpecialSkillEffectScript.GetInstance().CreatDeadEffect( actorList[buff.buffReceiver.PosID].GetPosition());
                    actorList[buff.buffReceiver.PosID].TransformBackToSelf();
                }
                else if (buff.skillID == 12 || buff.skillID == 90012)
                {
                    SpecialSkillEffectScript.GetInstance().CreatDeadEffect( actorList[buff.buffReceiver.PosID].GetPosition());
                    actorList[buff.buffReceiver.PosID].TransformBackToSelf();
                }
                if (actorList[buff.buffReceiver.PosID] != null)
                {
                    actorList[buff.buffReceiver.PosID].RemoveBuff(buff.buffID, buff.buffSequenceID);
                    CreatRemoveBuffText(buff);
                }
                else
                {
                    Debug.LogError("remove buff actor3D is null:" + buff.buffReceiver.PosID);
                }
            }
            else if (bc.changeType == BuffChangeType.ChangeDuration)
            {
                actorList[buff.buffReceiver.PosID].ChangeBuffDuration(buff.buffID, buff.buffSequenceID, buff.duration);
                Debug.Log("change buff:" + buff.buffTip + "/" + buff.duration + "/" + buff.buffReceiver.PosID + "/buffID:" + buff.buffID);
            }//Update 盾值显示 
            if (bc.buff.IsShieldBuff())
            {
                actorList[bc.buff.buffReceiver.PosID].UpdateShield(buff.receiverShieldPoint, buff.receiverMaxShieldPoint);
            }
        }
        for (int i = 0; i < actorList.Count; i++)
        {
            if (actorList[i] != null)
            {
                actorList[i].ResetBuffIndex();
            }
        }
    }
    public List<int> GetTargetsByClickedChar(int clickedChar)
    {
        List<int> tempTargets = new List<int>();
        Character attacker = battleManager.GetCharacter(HUDScript.GetInstance().charID);//选中角色
        Skill skill = attacker.GetSkillBySlot(HUDScript.GetInstance().skillID, GetInstance().actorList[attacker.PosID].isMirroring);//选中技能
        tempTargets = skill.GetTargetsManually(clickedChar, HUDScript.GetInstance().charID);
        return tempTargets;
    }

    IEnumerator ChangeScale(Transform actor)
    {
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.02f);
            actor.localScale = new Vector3(actor.localScale.x, actor.localScale.y, 0.8f);
            yield return new WaitForSeconds(0.02f);
            actor.localScale = new Vector3(actor.localScale.x, actor.localScale.y, 1f);
        }
    }

    private IEnumerator PlayOnHit(Actor3D actor)
    {
        bool isStun = false;
        if (actor.IsPlayOn("stun"))
        {
            isStun = true;
        }
        if (!actor.IsAttackAnimationPlaying() && !actor.isStone)
        {
            actor.PlayAnimatorFromStart("hit", WrapMode.Default, 0);
        }
        if (isStun)
        {
            while (true)
            {
                if (actor.GetTransform() == null)
                {
                    break;
                }
                if (actor.IsPlayOn("idle"))
                {
                    actor.PlayAnimatorFromStart("stun", WrapMode.Default, 0);
                    isStun = false;
                    break;
                }
                yield return 0;
            }
        }
    }

    private IEnumerator PlayMiss(CharacterResult cr, int displayNum)
    {
        Actor3D actor = actorList[cr.receiverID];
        if (actor != null && actor.GetObject() != null)
        {
            if (!actor.isPlayingMissing && actor.DisplayMiss)
            {
                actor.isPlayingMissing = true;
                int moveRange = 2;
                if (!actor.IsEnemy())
                {
                    moveRange = -2;
                }
                GameObject obj1 = CreatVFXPerfab("canying", Vector3.zero, Quaternion.identity);
                obj1.GetComponent<canying>().Init(actor.GetObject());

                AudioManager.GetInstance().PlaySound("Audio/E65");

                Vector3 oriPos = actor.GetTransform().localPosition;
                Vector3 forward = new Vector3((oriPos.x), actor.GetTransform().localPosition.y, actor.GetTransform().localPosition.z + moveRange);
                Vector3 initPos = actor.GetTransform().position;
                yield return StartCoroutine(MoveToTargetPos(actor.GetTransform(), forward, 0.4f));
                yield return F02;
                actor.PlayAnimator("move");
                yield return StartCoroutine(MoveToTargetPos(actor.GetTransform(), initPos, 0.8f));
                actor.PlayAnimator("idle");
                actor.isPlayingMissing = false;
            }
            //防反时启动死亡动画
            if (IsDead(cr, displayNum))
            {

                StartCoroutine(DoDead(cr.receiverID));
            }
        }
    }
    /// <summary>
    /// 暴击显示倍数 描线      抖动击飞或退后  ++++ more offen 37  guard 死亡
    /// </summary>
    /// <returns>The on hit.</returns>
    /// <param name="actor">Actor.</param>
    /// <param name="damage">Damage.</param>
    private IEnumerator PlayCriticalHit(CharacterResult cr, int displayNum)
    {
        Actor3D actor = actorList[cr.receiverID];
        Vector3 pos = actorList[cr.receiverID].GetPosition();
        if (cr.isCriticalHit)
        {
            CameraShakeScript.GetInstance().shakeCamera(0.4f);//倍抖动
        }
        float moveRange = 0.5f;
        if (!actor.IsEnemy())
        {
            moveRange = -0.5f;
        }

        Vector3 forward = new Vector3((pos.x), pos.y, pos.z + moveRange);
        yield return StartCoroutine(MoveToTargetPos(actor.GetTransform(), forward, 0.1f));
        yield return F01;

        if (!IsDead(cr, displayNum))
        {
            if (cr.guardPos != -1)
            {
                yield return StartCoroutine(MoveToTargetPos(actor.GetTransform(), pos, 0.1f));
            }
            else
            {
                yield return StartCoroutine(MoveToTargetPos(actor.GetTransform(), positions[cr.receiverID].position, 0.1f));
            }
        }
        else
        {
            StartCoroutine(DoDead(cr.receiverID));
            yield break;
        }
    
    }
    
    private void PlayBuffCriticalHit(int characterID, bool isdead)
    {
        Transform pos = positions[characterID];
       
        if (isdead)
        {
            StartCoroutine(DoDead(characterID));

            return;
        }
    }


    #region 指令保存组
    private void SaveNowPOrderList(com.battle.check.POrdersListGather oneWaveOrders, POrdersList nowPOrderList)
    {
        foreach (Order item in battleManager.GPlayer.GetCurrentTurn().orderList)
        {
            POrderNum pOrderItem = new POrderNum();
            pOrderItem.charID = item.characterID;
            pOrderItem.skillID = item.skillSlotID;
            nowPOrderList.orders.Add(pOrderItem);
        }

        oneWaveOrders.perWaveOrdersGather.Add(nowPOrderList);
        Debug.Log("POrderListManager.getInstance().orderListGather.Count" + oneWaveOrders.perWaveOrdersGather.Count);
    }

    private void SaveOneWaveOrderGather(POrdersListGather oneWaveOrders)
    {
        POrderListManager.getInstance().orderPacker.ordersPack.Add(oneWaveOrders);
    }

    //popup dialog when timeout
    private void PopQueryResendBattleOrders()
    {
        LegendRoot.GetInstance().PopQueryDialog(
												"是否重新验证战斗结果?",
												(alertDialog, whichBtn, dialogID) =>
												{
													alertDialog.Cancel();
													if (whichBtn == 1)
													{
														SendOrderGather();
													}
												}
											);
    }

    public void SendOrderGather()
    {
        if (BattleOriginalInfo.GetInstance().BattleType == CP.BATTLE_TYPE_DUNGEON ||
            BattleOriginalInfo.GetInstance().BattleType == CP.BATTLE_TYPE_TOWER)
        {
            battleManager.SaveCharactersState();
        }
        if (!LocalTestApp.GetInstance().localTest)
        {
#if !LOCALTEST
            StartCoroutine(SendToBattleServer());
#endif
        }
    }

    IEnumerator SendToBattleServer()
    {
        POrderListManager.getInstance().orderPacker.battleType = BattleOriginalInfo.GetInstance().BattleType;        
        POrderListManager.getInstance().orderPacker.pID = GameData.GetInstance().Player.pid;
        POrderListManager.getInstance().orderPacker.host = GameData.GetInstance().SeverInfo.verifyResultHost;
        POrderListManager.getInstance().orderPacker.port = GameData.GetInstance().SeverInfo.verifyResultPort;
        POrderListManager.getInstance().orderPacker.version = (sbyte)ConstantData.reportProtocolVersion;
        POrderListManager.getInstance().orderPacker.dungeonCharacters = new g.utils.HashSet<com.battle.check.PDungeonCharacter>();
        POrderListManager.getInstance().orderPacker.weakenCoefficient = BattleOriginalInfo.GetInstance().WeakenCoefficient;
        if (BattleOriginalInfo.GetInstance().BattleType == CP.BATTLE_TYPE_DUNGEON || BattleOriginalInfo.GetInstance().BattleType == CP.BATTLE_TYPE_TOWER)
        {
            foreach (PDungeonCharacter one in BattleOriginalInfo.GetInstance().DungeonCharacters.Values())
            {
                com.battle.check.PDungeonCharacter tempPDC = new com.battle.check.PDungeonCharacter();
                tempPDC.id = one.id;
                tempPDC.hpPct = one.hpPct;
                tempPDC.mpPct = one.mpPct;
                POrderListManager.getInstance().orderPacker.dungeonCharacters.Add(tempPDC);
            }
        }
        Debug.Log("host:port " + POrderListManager.getInstance().orderPacker.host + ":" + POrderListManager.getInstance().orderPacker.port);

            g.net.GSocketRequest request = g.net.GSocketRequest.Build(2933, new System.Object[] {POrderListManager.getInstance().orderPacker});
            Dictionary<string, string> tempDic = new Dictionary<string, string>();

            httpClient.PostAccess(new g.http.GHttpRequest(ConstantData.BattleServerAddress + "?t=" + DateTime.Now.Ticks, request, tempDic));

        yield return 0;
    }

    private void SendBattleLogToServer(string logStr)
    {
        com.battle.check.POrdersPacker pack = new com.battle.check.POrdersPacker();
        pack.pID = GameData.GetInstance().Player.pid;
        pack.battleType = battleManager.battleManagerData.BattleType;
        pack.host = logStr;
        g.net.GSocketRequest request = g.net.GSocketRequest.Build(2936, new System.Object[] { pack });
        Dictionary<string, string> tempDic = new Dictionary<string, string>();

        httpClient.PostAccess(new g.http.GHttpRequest(ConstantData.BattleServerAddress + "?t=" + DateTime.Now.Ticks, request, tempDic));
    }
    #endregion
    public void OnDrawGizmo()
    {
    }

    #region 清除项
    public void Clear()
    {

        Time.timeScale = 1;

        BattleOriginalInfo.GetInstance().arenaRepIsAttack = true;//表示玩家攻击（防守方设置默认是玩家是攻击者）       

        BattleOriginalInfo.GetInstance().ArenaNPCID = 0;//默认是玩家 其他为NPCid大于0
        BattleOriginalInfo.GetInstance().IsRep = false;//锁住操作脚本

        BattleOriginalInfo.GetInstance().isArenaRep = false;//战报重演状态为false

        BattleOriginalInfo.GetInstance().SixManIndex = -1;
        BattleOriginalInfo.GetInstance().SixManCharacter = null;

        ObjectPool.GetInstance().ReleaseAll();
        actorList.Clear();
        currentARQueue.Clear();
        selfSkillSprite.Clear();
        frNameList.Clear();
        currentARQueue.Clear();
    }
    #endregion
    public void Update()
    {
        foreach (Actor3D a in actorList)
        {
            if (a != null)
            {
                a.Update();
            }
        }

        if (LocalTestApp.GetInstance().localTest)
        {
            UpdateFov(Camera.main.fieldOfView);//测试可以改变fov
        }

        lastStep = Time.realtimeSinceStartup;
        {
            timeleft -= Time.deltaTime;
            timesAcum += (Time.realtimeSinceStartup - lastStep) * 1000;
            frames++;
            // Interval ended - update time
            if (timeleft <= 0f)
            {
                timeleft = timeInterval;
                stepCost = timesAcum / frames;
                frames = 0;
                timesAcum = 0f;
            }
        }

        PauseRecovery();
    }
    public void UpdateFov(float cameraFov)
    {
        if (cameraFov != -1f)
        {
            Camera.main.fieldOfView = cameraFov;
        }
        float l = -1.775f * Camera.main.nearClipPlane * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float r = -l;
        float d = r / Camera.main.aspect;
        float u = -d;
        Camera.main.projectionMatrix = PerspectiveOffCenter(l, r, u, d, Camera.main.nearClipPlane, Camera.main.farClipPlane);
        
        if (effectCamera == null)
        {
            effectCamera = Util3D.CreatePrefabGameObject("CameraPath/EffectCamera", Camera.main.transform.position, Camera.main.transform.rotation).GetComponent<Camera>();
        }
        effectCamera.fieldOfView = Camera.main.fieldOfView;
        effectCamera.projectionMatrix = Camera.main.projectionMatrix;
        effectCamera.nearClipPlane = Camera.main.nearClipPlane;
        effectCamera.farClipPlane = Camera.main.farClipPlane;
        effectCamera.transform.SetParent( Camera.main.transform);
        
    }

    /// <summary>
    /// 手指划动屏幕，快速结束战斗，判定玩家战斗失败
    /// </summary>
    public void QuickDefeat()
    {
        isOver = true;
        BattleReconnecter.BattleOverRecord(BattleOriginalInfo.GetInstance().repIndex);
        Debug.Log("quickDefeat");
        POrderListManager.getInstance().orderPacker.isVictory = ConstantParameter.BATTLE_RESULT_FAILED;

        if (battleManager.battleManagerData.BattleType != ConstantParameter.BATTLE_TYPE_ARENA_ACTIVE &&
            battleManager.battleManagerData.BattleType != ConstantParameter.BATTLE_TYPE_ARENA_PASSIVE &&
            battleManager.battleManagerData.BattleType != 51 && 
            battleManager.battleManagerData.BattleType != 52 &&
            battleManager.battleManagerData.BattleType != 53 &&
            battleManager.battleManagerData.BattleType != 31 &&
            battleManager.battleManagerData.BattleType != 30 &&
            battleManager.battleManagerData.BattleType != 54 &&
            battleManager.battleManagerData.BattleType != 70 &&
            battleManager.battleManagerData.BattleType != ConstantParameter.BATTLE_TYPE_ARENA_RIOT &&
            battleManager.battleManagerData.BattleType != ConstantParameter.BATTLE_TYPE_ARENA_REVENGE)//add更新快速判断条件
        {
            SendOrderGather();
            BattleOriginalInfo.GetInstance().Result = false;
        }

        if (battleManager.battleManagerData.BattleType == 31 || battleManager.battleManagerData.BattleType == 30)
        {
            TeachDemoBacker = true;
        }
    }

    /// <summary>
    /// 手指划动屏幕，快速结束战斗，判定玩家战斗胜利
    /// </summary>
    public void QuickVictory()
    {
        isOver = true;
        Debug.Log("quickVictory");

        POrderListManager.getInstance().orderPacker.isVictory = 1;
        BattleOriginalInfo.GetInstance().Result = true;
        if (BattleOriginalInfo.GetInstance().BattleType != ConstantParameter.BATTLE_TYPE_ARENA_ACTIVE &&
         BattleOriginalInfo.GetInstance().BattleType != ConstantParameter.BATTLE_TYPE_ARENA_PASSIVE &&
         battleManager.battleManagerData.BattleType != 51 && 
            battleManager.battleManagerData.BattleType != 52 && 
            battleManager.battleManagerData.BattleType != 53 && 
            battleManager.battleManagerData.BattleType != 54 &&
            battleManager.battleManagerData.BattleType != ConstantParameter.BATTLE_TYPE_ARENA_RIOT &&
            battleManager.battleManagerData.BattleType != ConstantParameter.BATTLE_TYPE_ARENA_REVENGE)
        {
            SendOrderGather();
        }

    }
    private void LogResult(ActionResult ar)
    {
        string str = "\r\n";
        str += "now wave:" + battleManager.Section + " now turn:" + battleManager.GPlayer.GetCurrentTurn().turnID + " ";
        TXTcharacter ta = CharacterReader.GetInstance().GetTable((int)ar.cType);
        str += "行动角色位置:" + ar.characterID + ",角色名字:" + ta.name + "\r\n";
        if (ar.noActionBuff == BuffType.None)
        {
            str += "没有限制行动buff，正常施放技能:" + ar.skill.sID + "\r\n";
            foreach (OneTimeResult otr in ar.oneTimeResultList)
            {
                str += "连击次数：" + otr.chResultList.Count + "\r\n";
                foreach (CharacterResult cr in otr.chResultList)
                {
                    str += "被攻击者位置：" + cr.receiverID + ",造成伤害：" + cr.damage + "，是否死亡：" + cr.isDead+"，是否miss:"+cr.miss+",是否暴击：" + cr.isCriticalHit + "，hp：" + cr.hp + "，mp：" + cr.mp + "\r\n";
                }
            }
        }
        else
        {
            str += "存在限制行动buff:" + ar.noActionBuff + "\r\n";
        }
        Debug.LogWarning(str);
    }
    /// <summary>
    /// 战报继续演播，返回值为false时为异常战报
    /// </summary>
    /// <returns><c>true</c>, if battle run one wave was reconnected, <c>false</c> otherwise.</returns>
    /// <param name="waveIndex">Wave index.</param>
    private bool ReconnectBattleRunOneWave( int waveIndex)
    {
        waveIndex--;
        com.battle.check.POrdersPacker orderPacker = POrderListManager.getInstance().orderPacker;
        Debug.LogError(waveIndex + " " + orderPacker.ordersPack.Count);
        for (int i = 0; i < orderPacker.ordersPack[waveIndex].perWaveOrdersGather.Count; i++)
        {
            com.battle.check.POrdersList tempOrderList = orderPacker.ordersPack[waveIndex].perWaveOrdersGather[i];
            Debug.LogError("回合：" + tempOrderList.turnNum);
            Debug.LogError("now turn orders num:" + tempOrderList.orders.Count);
            //批量处理当前回合之前的回合，最后一次客户端没有上报（亦或者是因为服务器和客户端延迟问题，客户端已经发送报文，服务端未接收到），此时无法验证客户端战斗直至结束，
            //由于服务端可以验证，所以客户端需要演播至战斗最终状态，再进行服务端回复，与让客户端执行到回合未结束后发送，发送之前无法验证客户端，此种情况通过先判断服务端结果。
            int tempTurnIndex = CalculateToAnyTurn(tempOrderList.turnNum - 1);
            if (tempTurnIndex != 0)//异常战报
            {
                isRigged = true;
            }
            //客户端未验证到战斗结束，需填充进入下一栏的信息
            if (waveIndex == orderPacker.ordersPack.Count - 1 && i == orderPacker.ordersPack[waveIndex].perWaveOrdersGather.Count - 1)
            {
                //无论何种情况先演播到客户端所缺少的回合，同时不发送客户端服务端
                ExecteOneTurn(tempOrderList, false);
            }
            else
            {
                ExecteOneTurn(tempOrderList);
            }
        }
        if (waveIndex < orderPacker.ordersPack.Count - 1)//战报完整无异常演播已达到战斗结束状态
        {
            Debug.LogError("执行到回合结束");
            while (!battleManager.GPlayer.isEnd)
            {
                ExecteOneTurn(new POrdersList());
            }
            if (battleManager.GPlayer.winTeam == 0)
            {

                battleManager.NextSection();
            }
            return false;
        }
        else
        {
            Debug.LogError("继续正常");
            BattleOriginalInfo.GetInstance().isNeedBattleReconnect = false;
        }
        return true;
    }
    /// <summary>
    /// 回合快进，无奖励结算，目标回合之前的不需要结算
    /// </summary>
    /// <returns>The to any turn.</returns>
    /// <param name="targetsTurn">Targets turn.</param>
    public int CalculateToAnyTurn(int targetsTurn)
    {
        int nowTurn = 0;
        if (battleManager.GPlayer.GetCurrentTurn() != null)
        {
            nowTurn = battleManager.GPlayer.GetCurrentTurn().turnID;
        }
        if (targetsTurn < nowTurn)
        {
            //portException 非法的回合
            return 1;
        }
        while (!battleManager.GPlayer.isEnd && nowTurn < targetsTurn)
        {
            ExecteOneTurn(new POrdersList());
            if (battleManager.GPlayer.GetCurrentTurn() != null)
            {
                nowTurn = battleManager.GPlayer.GetCurrentTurn().turnID;
            }
        }
        if (nowTurn < targetsTurn)
        {
            //异常战报验算超时未结束
            return -1;
        }
        return 0;
        
    }
    public void ExecteOneTurn(POrdersList orderList, bool notLastTurn = true)
    {
        if (!battleManager.GPlayer.isEnd)
        {
            battleManager.GPlayer.CheckBattleEnds();
            if (battleManager.GPlayer.isEnd)
            {
                return;
            }
            battleManager.GPlayer.CreateNewEmptyTurn();
            int NumOfDeadEnemies = 0;
            for (int i = (int)CP.MAX_CHARACTER_TEAM_NUM; i < (int)CP.MAX_CHARACTER_TEAM_NUM * 2; i++)
            {
                if (battleManager.GetCharacter(i).IsDead)
                {
                    NumOfDeadEnemies++;
                }
            }
            battleManager.GPlayer.CalculateBuffWhenTurnStart();//捕获逻辑，要先算，因为显示的时候回换人名
            
            battleManager.turnsNum[battleManager.Section - 1] = (battleManager.GPlayer.GetCurrentTurn().turnID);

            int nowOrder = 0;
            OrderType lastOrderType = OrderType.Normal;
            bool firstOrder = true;
            bool lastOrder = false;

            Character moveCharcter = battleManager.GetNextMove();

            battleManager.GPlayer.CheckBattleEnds();
            if (battleManager.GPlayer.isEnd)
            {
                return;
            }

            bool getLastOrder = false;
            while (moveCharcter != null)
            {
                if (battleManager.IsLastMove())
                {
                    lastOrder = true;
                }
                Order order = null;
                nowOrder = moveCharcter.PosID;
                bool isOrderCreate = false;
                ActionResult bbmoAr = new ActionResult();
                battleManager.GPlayer.CalculateBuffBeforeMakeOrder(moveCharcter, bbmoAr);
                if (orderList.orders!=null)
                {
                    for (int i = 0; i < orderList.orders.Count; i++)
                    {
                        if (orderList.orders[i].charID==nowOrder)
                        {
                            List<int> tempTargets = GetTargetsByClickedChar(nowOrder, orderList.orders[i].skillID, orderList.orders[i].ClickedCharID);      
                            isOrderCreate = true;
                            Debug.LogError("char :" + nowOrder + " skill:" + orderList.orders[i].skillID);
                            foreach (var item in tempTargets)
                            {
                                Debug.LogError(item);
                            }
                            order = battleManager.GPlayer.CreateCharacterOrder(nowOrder, orderList.orders[i].skillID, tempTargets);
                            
                            if (i == orderList.orders.Count -1)
                            {
                                getLastOrder = true;
                            }
                            
                            break;
                        }
                    }
                }
                //战报演播时，当最后一个回合无指令，跳出循环
                if (!notLastTurn && orderList.orders.Count == 0)
                {
                    getLastOrder = true;
                }
                //战报模拟客户端演播，防止客户端缺失的内容是英雄的auto==true
                if (!isOrderCreate)
                {
                    order = battleManager.GPlayer.CreateAutoCharacterOrder(nowOrder);
                }
                

                if (order == null)
                {
                    moveCharcter.movedThisTurn = true;
                    moveCharcter = battleManager.GetNextMove();
                }
                else
                {
                    order = battleManager.GPlayer.GetCurrentTurn().GetNextOrder();
                    order.IsFirstOrder = firstOrder;
                    order.IsLastOrder = lastOrder;
                    firstOrder = false;
                    lastOrder = false;


                    while (order != null)
                    {
                        ActionResult ar = battleManager.GPlayer.CalculateOrderLogic(order);
                        if (ar == null)
                        {
                            order = battleManager.GPlayer.GetCurrentTurn().GetNextOrder();
                            continue;
                        }
                        AttackerAniType aat = AttackerAniType.None;
                        if (Buff.IsNoActionBuffButIsNotChaosNotTaunt(ar.noActionBuff))
                        {
                            order = battleManager.GPlayer.GetCurrentTurn().GetNextOrder();
                            continue;
                        }
                        else
                        {
                            aat = ar.skill.GetAniType();
                            order = battleManager.GPlayer.GetCurrentTurn().GetNextOrder();
                            continue;
                        }
                    }
                    if (!notLastTurn)//服务端验算最后一次
                    {
                        if (getLastOrder)
                        {
                            Debug.LogError("最后一个回合，最后一个指令！");
                            return;
                        }
                    }


                    moveCharcter = battleManager.GetNextMove();
                    battleManager.GPlayer.CheckBattleEnds();
                    if (battleManager.GPlayer.isEnd)
                    {
                        break;
                    }
                }

            }

            battleManager.ResetMove();
            battleManager.GPlayer.CalculateBuffWhenTurnEnds();
            battleManager.GPlayer.CheckBattleEnds();
            if (!battleManager.GPlayer.isEnd)
            {
                battleManager.GPlayer.CheckBattleIsOverLimit();
            }

            for (int i = (int)CP.MAX_CHARACTER_TEAM_NUM; i < (int)CP.MAX_CHARACTER_TEAM_NUM * 2; i++)
            {
                if (battleManager.GetCharacter(i).IsDead)
                {
                    NumOfDeadEnemies--;
                }
            }
            NumOfDeadEnemies = Math.Abs(NumOfDeadEnemies);
            for (int i = 0; i < 5; i++)
            {
                if (NumOfDeadEnemies >= i + 2)
                {
                    battleManager.comboKillNums[i]++;
                }
            }
        }
        else
        {
            return;
        }
    }
    private List<int> GetTargetsByClickedChar(int charID,int skillID,int clickedChar)
    {
        List<int> tempTargets = new List<int>();
        Character attacker = battleManager.GetCharacter(charID);//选中角色
        Skill skill = attacker.GetSkillBySlot(skillID, attacker.isMirroring);//选中技能
        tempTargets = skill.GetTargetsManually(clickedChar, charID);
        return tempTargets;
    }
    /// <summary>
    /// 判断角色指令是否在重演战报
    /// </summary>
    /// <returns><c>true</c>, if auto character in rep was ised, <c>false</c> otherwise.</returns>
    /// <param name="orderList">指令集合.</param>
    /// <param name="charID">角色编号.</param>
    private bool IsAutoCharacterInRep(POrdersList orderList,int charID)
    {
        bool isAutoCharInRep = false;
        bool isUserOperationAll = false;
        if (orderList.orders.Count == 0 || orderList.orders == null)
        {
            isUserOperationAll = true;
        }
        for (int i = 0; i < orderList.orders.Count; i++)
        {
            if (orderList.orders[i].charID == charID)
            {
                isAutoCharInRep = true;
                break;
            }
        }
        if (repLastWaveIndex == battleManager.Section - 1 && repLastTurnIndex == battleManager.GPlayer.GetCurrentTurn().turnID - 1)
        {
            if (isUserOperationAll)
            {
                BattleOriginalInfo.GetInstance().IsRep = false;
            }

        }
        return !isAutoCharInRep;
    }
    /// <summary>
    /// 获得战报中的指令
    /// </summary>
    /// <returns>战报中的CharacterOrder.</returns>
    /// <param name="orderList">指令集合.</param>
    /// <param name="charID">角色编号.</param>
    private Order GetRepOrder(POrdersList orderList, int charID)
    {
        Order order = null;
        bool isAllOver = false;
        for (int i = 0; i < orderList.orders.Count; i++)
        {
            if (orderList.orders[i].charID == charID)
            {

                order = battleManager.GPlayer.CreateCharacterOrder(charID, orderList.orders[i].skillID, GetTargetsByClickedChar(charID, orderList.orders[i].skillID, orderList.orders[i].ClickedCharID));
                if (i == orderList.orders.Count - 1)
                {
                    isAllOver = true;
                }
                break;
            }
        }

        if (repLastWaveIndex == battleManager.Section - 1 && repLastTurnIndex == battleManager.GPlayer.GetCurrentTurn().turnID - 1)
        {
            if (isAllOver)
            {
                BattleOriginalInfo.GetInstance().IsRep = false;

            }
        }
        return order;

    }
    public delegate bool CoroutineCondition();
}
