/*
 * Drives one battle combatant's 3D model and the HUD widgets that follow it on screen. The model
 * is built by CharacterFactory3D and placed at the scene manager's slot for character.PosID; each
 * Update call then projects hit and HP-bar points to the screen and animates the HP, shield and MP
 * fills. Battle results come in through UpdateHpMP/UpdateShield and AddBuff/RemoveBuff, which keep
 * buffList, buffDisplayList and the buffObjList effect map in step and spawn or pool effects,
 * icons, pop texts and the stone and guard counters. Init must run before any Update, because it
 * binds the model's children and builds the widgets UpdateHPBar moves.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using g.txt;

using com.tellaren.legend.net.protocol;
using legend.battle.logic;
using Libra.Unity.UI;
using static UnityEngine.Object;

public class Actor3D : GameEntity , IBuffArrowProcess
{
    /// <summary>
    /// Only Short is tested in MoveAppear; Long, None and NORNMAL all take the other branch, which
    /// turns the model toward its slot and runs there over 6 seconds.
    /// </summary>
    public enum AppearType
    {
        Short,
        Long,
        None,
        NORNMAL,
    }

    public Character character;
    public GameObject targetObj;
    public GameObject uiPanel;
    public Actor3D killer;
    
    /// <summary>
    /// HP lost since the lagging display bar last caught up. UpdateHpMP adds each drop to it,
    /// UpdateHPDisplayFilledSprite uses it to set the drain speed and zeroes it once the bar has
    /// caught up.
    /// </summary>
    public int displayHP;

    public int displayMP;

    /// <summary>
    /// Seconds left before the lagging HP and shield bars start to drain. Each HP or shield drop
    /// resets it to 2.5.
    /// </summary>
    public float startDisplay;

    /// <summary>
    /// Shield counterpart of displayHP: accumulated shield loss that sets how fast
    /// shieldFillDisplay drains.
    /// </summary>
    public int displayShield;

    public int hp;

    public int mp;

    public int shield;

    public int maxShield;

    public int lastSkillSlot;

    public bool isDead;

    public Quaternion initRotate;

    public Vector3 hpPosInit;

    public Vector3 hitPos;

    public Vector3 hpPos;

    public GameObject bipObj;

    public GameObject hpBarObj;

    public GameObject buffBarObj;

    public GameObject renderObj;

    public GameObject shadowObj;

    public Text buffLabel;

    public GameObject roleBody;

    public GameObject couldSelect;

    public GameObject onSelect;

    public Image element;

    protected GameObject hpLow;

    public GameObject strongShield;

    private AnimationCurve animationCure;

    public EffectData hitEffect;

    public EffectData alwaysEffect;


    public List<EnemyOnHitColorAlphaScript> enemyOnHitAlpha = new List<EnemyOnHitColorAlphaScript>();

    public List<Buff> buffList = new List<Buff>();

    public List<Buff> buffDisplayList = new List<Buff>();

    /// <summary>
    /// Persistent (looping) buff effect objects, keyed by SkillSoundReader.GetBuffEffectKey. Only
    /// the first object stored under a key is kept, and RemoveBuffEffect returns it to the
    /// ObjectPool.
    /// </summary>
    public Dictionary<string, GameObject> buffObjList = new Dictionary<string, GameObject>();

    private AcotrBlinkScript actorBlink = new AcotrBlinkScript();

    public List<Shader> shaderList = new List<Shader>();

    public string buffText = System.String.Empty;

    /// <summary>
    /// Clip name to clip length, filled from the Animator controller on first Init and refilled by
    /// Transformer. Dictionary.Add throws on a duplicate name, so a fill must not run twice without
    /// a Clear.
    /// </summary>
    protected Dictionary<string, float> animationLength = new Dictionary<string, float>();

    /// <summary>
    /// Bob settings for the couldSelect marker. The marker swings between midpoint minus range and
    /// midpoint plus range; duration is the time in seconds of one sweep, counted as 60 frames per
    /// second.
    /// </summary>
    public float upAndDownMidPointHeight = 2.5f;

    public float upAndDownRange = 12f;

    public float upAndDownduration = 1.8f;

    private float upAndDownDelta = 0.0001f;

    /// <summary>
    /// Frame counter for the couldSelect bob; it steps by upAndDownTimeDelta (+1 or -1) each frame.
    /// </summary>
    private float upAndDownTimer;

    private float upAndDownTimeDelta = 1f;

    private float upAndDownNowHeight = 2;

    /// <summary>
    /// Running index handed to each BuffText's TextAlphaMove, so consecutive buff texts get 0, 1,
    /// 2, and so on until ResetBuffIndex sets it back to 0.
    /// </summary>
    private int buffindex;

    /// <summary>
    /// Frame counter, direction and height for the onSelect marker's bob, which UpdateOnSelect
    /// drives with fixed values instead of the public settings.
    /// </summary>
    private float upAndDownTimerS;

    private float upAndDownDeltaS = 0.0001f;
    
    private float upAndDownTimeDeltaS = 1f;

    private float upAndDownNowHeightS = 2;

    public bool isMirroring;

    public bool createdComplete;

    public bool isLoadRoleRect;

    public bool isPlayingMissing;

    private GameObject MidHitText;

    public bool DisplayMiss;

    protected GuardProtectCount targetBeGuardTimes;

    public bool isStone;

    protected GameObject stoneBeatenTimes;

    /// <summary>
    /// Word texts currently stacked above the HP bar. The count sets the height of the next one,
    /// and each entry is dropped again 2.4 seconds after it is added.
    /// </summary>
    private List<GameObject> MidWordText = new List<GameObject>();

    protected GameObject selectSign;

    protected SceneManager3D M_SceneManager3D;

    private LifeConnectionMapScript mLifeConnection;

    private Actor3D mLifeConnectionTarget;

    /// <summary>
    /// Three ground points around this actor's slot where attackers can stand, rebuilt by
    /// ResetForOneSection, with matching taken flags.
    /// </summary>
    protected Vector3[] attackerPoses;

    protected bool[] attackerPosesTaken;

    private bool isNowOrder;

    /// <summary>
    /// Original shaders and colours of every material under renderObj, flattened in
    /// mesh-then-material order. ResetShader walks the same order to restore them, so the arrays
    /// hold at most 10 materials.
    /// </summary>
    private int shaderlength = 10;

    private Shader[] oriShader = new Shader[10];

    private Color[] oriColor = new Color[10];


    //@rect wh
    protected int mRoleRectX = 120;
    protected int mRoleRectY = 145;

    //血条
    protected Image hpFillSprite;
    protected Image hpFillDisplay;
    //魔法
    protected Image mpFillSprite;
    //盾
    protected Image shieldFillSpriteAlpha;
    protected Image shieldFillSprite;
    protected Image shieldFillDisplay;
    protected Text hpText;
    protected Text levelText;

    /// <summary>
    /// Builds a six-key animation curve and caches the SceneManager3D singleton. Every later
    /// position lookup goes through that cached reference.
    /// </summary>
    public Actor3D()
    {
        AnimationCurve _animationCure = new AnimationCurve(new Keyframe[]
        {
            new Keyframe
            {
                time = .097f,
                value = 4.37f
            },
            new Keyframe
            {
                time = .188f,
                value = 2.61f
            },
            new Keyframe
            {
                time = .305f,
                value = 3.36f
            },
            new Keyframe
            {
                time = .455f,
                value = 2.18f
            },
            new Keyframe
            {
                time = .555f,
                value = 2.69f
            },
            new Keyframe
            {
                time = .7f,
                value = 1.96f
            },
        });
        animationCure = _animationCure;

        M_SceneManager3D = SceneManager3D.GetInstance();
    }

    /// <summary>
    /// Shows or clears the ground ring under the actor. The ring is parented to the
    /// "positions_&lt;section&gt;/&lt;nowOrder&gt;" scene object, raised 0.1, and the actor's
    /// shadow is hidden while it is shown. It is created only when the model exists, and destroyed
    /// only if one was made.
    /// </summary>
    public void ShowSelectSign(bool bYes)
    {
        if (bYes)
        {
            if (this.entityTransform == null)
            {
                return;
            }
            else
            {
                selectSign = Util3D.CreatePrefabGameObject("UI/SelectSign", " ");
                Debug.Log("HUDScript.GetInstance().charID:" + SceneManager3D.GetInstance().nowOrder);
                // The parent path is built from the battle section and the scene manager's current
                // nowOrder, so the ring sits on the slot whose turn it is rather than always on
                // this actor's own slot.
                selectSign.transform.parent = GameObject.Find("positions_" + character.skillManager.GetBattleManager().Section + "/" + SceneManager3D.GetInstance().nowOrder).transform;
                selectSign.transform.localPosition = new Vector3(0, 0.1f, 0);
                
                shadowObj.SetActive(false);
            }

        }
        else
        {
            if (selectSign != null)
            {
                Destroy(selectSign);
                shadowObj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Swaps this actor's model for the CreateHCharacterObject model of the given type, keeping
    /// position and rotation.
    /// </summary>
    public void TransformToGod(CharacterType cType)
    {
       GameObject obj=  CharacterFactory3D.GetInstance().CreateHCharacterObject(cType);
        Transformer(cType, obj);
    }

    /// <summary>
    /// Swaps in the ordinary battle model of another character type and flags the actor as
    /// mirroring until TransformBackToSelf runs.
    /// </summary>
    public void TransformToCharacterMirror(CharacterType cType)
    {
        GameObject obj = CharacterFactory3D.GetInstance().CreateCharacterBattleObject(cType);
        Transformer(cType, obj);
        isMirroring = true;
    }


    /// <summary>
    /// Replaces the model in place. It saves the old pose, destroys the old object, puts the new
    /// one at the same pose, rebuilds the clip-length table from the new Animator, starts idle and
    /// rebinds the shadow, bip and render children through InitScript.
    /// </summary>
    public void Transformer(CharacterType cType, GameObject obj)
    {
        //获取原位置
        Vector3 tempPos = entityTransform.position;
        Quaternion tempRot = entityTransform.rotation;
        // The main camera is unparented first: Destroy also takes children, so a camera parented
        // under the old model would be destroyed with it.
        Camera.main.transform.SetParent(null);
        Destroy(entityObject);
        entityObject = obj;
        entityTransform = entityObject.transform;
        entityTransform.position = tempPos;
        entityTransform.rotation = tempRot;

        // Cleared first because the loop uses Dictionary.Add, which throws on a clip name left
        // over from the previous model.
        animationLength.Clear();
        foreach (AnimationClip clip in GetTransform().GetComponent<Animator>().runtimeAnimatorController.animationClips)
        {
            animationLength.Add(clip.name, clip.length);
        }

        PlayAnimator("idle");
        InitScript();
    }


    public RenderQueueScript GetRenderQueueScript()
    {
        return this.GetTransform().GetComponent<RenderQueueScript>();
    }


    /// <summary>
    /// Binds to the current model's children. The child named Shadow must carry a ShadowPosScript,
    /// whose target becomes bipObj (the anchor for hit positions). Child index 1 is taken as
    /// renderObj, the mesh holder. It also attaches CreatBuffEffectArray and snapshots material
    /// shaders and colours.
    /// </summary>
    private void InitScript()
    {
        Transform shadowTransform;

        shadowTransform = entityTransform.FindChild("Shadow");

        this.bipObj = shadowTransform.GetComponent<ShadowPosScript>().targetTrans.gameObject;
        this.shadowObj = shadowTransform.gameObject;
        this.renderObj = entityTransform.GetChild(1).gameObject;
        this.entityObject.AddComponent<CreatBuffEffectArray>().actor = this;

        initSelect();

        // t indexes materials across all meshes in order. With two meshes of 2 and 3 materials,
        // they fill slots 0-4, and ResetShader must see the same hierarchy to match them.
        int t = 0;
        foreach (Transform oneMesh in this.renderObj.transform)
        {
            Material [] mats= oneMesh.GetComponent<Renderer>().materials;
            foreach (Material oneMaterial in mats)
            {
                oriShader[t] = oneMaterial.shader;
                // Materials without _Color keep whatever colour is already in their slot.
                if (oneMaterial.HasProperty("_Color"))
                {
                    oriColor[t] = oneMaterial.GetColor("_Color");
                }
                t++;
            }
        }

        // Adds EnemyOnHitColorAlphaScript to meshes that lack one and lists the newly added
        // components.
        enemyOnHitAlpha.Clear();
        foreach (Transform oneMesh in this.renderObj.transform)
        {
            EnemyOnHitColorAlphaScript mod = oneMesh.gameObject.GetComponent<EnemyOnHitColorAlphaScript>();
            if (mod == null)
            {
            	mod =oneMesh.gameObject.AddComponent<EnemyOnHitColorAlphaScript>();
                enemyOnHitAlpha.Add(mod);
            }
        }
    }

    public void initSelect()
    {
    }

    public bool IsFiendBoss()
    {
        return character.IsFiendBoss();
    }


    /// <summary>
    /// Snaps the model onto the scene manager's slot transform for this character's PosID.
    /// </summary>
    public void InitPositon()
    {
        GetTransform().position = M_SceneManager3D.positions[character.PosID].position;
    }

    /// <summary>
    /// Sets the slot's rotation at once and also passes it to RotateTo, then caches the result as
    /// initRotate, which ResetRotation returns to.
    /// </summary>
    private void InitRotation()
    {
        GetTransform().rotation = M_SceneManager3D.positions[character.PosID].rotation;

        RotateTo(M_SceneManager3D.positions[character.PosID].rotation);

        initRotate = GetTransform().rotation;
    }

    /// <summary>
    /// Short starts the model 8 units along world -forward from its slot and runs it in over 2
    /// seconds. Every other type turns the model to face the slot from where it stands and runs
    /// there over 6 seconds.
    /// </summary>
    public virtual void MoveAppear(AppearType appearType)
    {
        if (appearType == AppearType.Short)
        {
            GetTransform().position = M_SceneManager3D.positions[character.PosID].position - Vector3.forward * 8f;

            MoveToTargetPos(M_SceneManager3D.positions[character.PosID].position, 2f);
        }
        else
        {
            Vector3 tPos = M_SceneManager3D.positions[character.PosID].position;
            RotateTo(Quaternion.LookRotation(tPos - GetPosition()));

            MoveToTargetPos(tPos, 6f);
        }
    }

    /// <summary>
    /// Plays move, faces the slot and starts the entry run. A scene-manager coroutine polls until
    /// the model is within 0.1 units of its slot and then switches to idle.
    /// </summary>
    public void Appear(AppearType appearType)
    {
        PlayAnimator("move");

        InitRotation();

        MoveAppear(appearType);

        M_SceneManager3D.StartCoroutine(M_SceneManager3D.DoWaitForCondition(
            delegate()
            {
                return Vector3.Distance(GetPosition(), M_SceneManager3D.positions[character.PosID].position) < 0.1f;
            },
            delegate()
            {
                PlayAnimator("idle");
            }));

        this.initRotate = this.GetRotation();
    }

    /// <summary>
    /// Brings a summoned actor into the battle. It runs the full Init, snaps to the slot, pops the
    /// buff's word text, plays the death-style burst at the spot, and takes HP, MP and shield from
    /// the buff's receiver values.
    /// </summary>
    public void Summon(DoBuffResult brbt)
    {
        Init();
        InitPositon();
        InitRotation();
        PopBuffWordText(brbt.buff);
        SpecialSkillEffectScript.GetInstance().CreatDeadEffect(GetPosition());

        UpdateHpMP(brbt.buff.receiverHP, brbt.buff.receiverMP, brbt.buff.receiverShieldPoint, brbt.buff.receiverMaxShieldPoint);
    }

    public void MoveToTargetPos(Vector3 targetPos, float runTime)
    {
        M_SceneManager3D.StartCoroutine(M_SceneManager3D.MoveToTargetPos(GetTransform(), targetPos, runTime));
    }

    public void TransformBackToSelf()
    {
        GameObject obj = CharacterFactory3D.GetInstance().CreateCharacterBattleObject(character.cType);
        Transformer(character.cType, obj);
        isMirroring = false;
    }



    /// <summary>
    /// Buffs are identified by the pair buffID plus buffSequenceID, since one buff type can be
    /// applied several times. Returns the first match or null.
    /// </summary>
    public Buff GetBuff(int buffID, int sequenceID)
    {
        foreach (Buff buff in buffList)
        {
            if (buff.buffID == buffID && buff.buffSequenceID == sequenceID)
            {
                return buff;
            }
        }
        return null;
    }

    /// <summary>
    /// Sets the duration of the first buff matching the ID pair; with no match nothing changes.
    /// </summary>
    public void ChangeBuffDuration(int buffID,int sequenceID, int duration)
    {
        foreach (Buff buff in buffList)
        {
            if (buff.buffID == buffID && buff.buffSequenceID==sequenceID)
            {
                buff.duration = duration;
                break;
            }
        }
    }

    //延时获取音效播放
    private IEnumerator PlayBuffEffectSound(TXTFactory.TXTskill_list seTable)
    {
        if (seTable.e_delay != 0)
            yield return new WaitForSeconds(seTable.s_delay);

        if (AudioManager.GetInstance().IsPlayingSound(seTable.sound, Time.time) == false)
        {
            AudioManager.GetInstance().PlaySound("Audio/"+seTable.sound);
        }
    }
    /// <summary>
    /// Uses up one guard on the protection counter; the count never goes below 0 and nothing
    /// happens if no counter exists.
    /// </summary>
    public void ProcessBeGuarded()
    {
        if (targetBeGuardTimes != null && targetBeGuardTimes.beGuardedCount>0)
        {
            targetBeGuardTimes.beGuardedCount--;
        }
    }

    /// <summary>
    /// Creates the ProtectTimes counter prefab once and reuses it. Each new guard buff
    /// re-initialises it against this actor's HP bar.
    /// </summary>
    public void BeGuarded(Buff buff)
    {
        if (targetBeGuardTimes == null)
        {
            GameObject tObjectTmp = Util3D.CreatePrefabGameObject("UI/ProtectTimes", " ");
            targetBeGuardTimes = tObjectTmp.GetComponent<GuardProtectCount>();
        }
        targetBeGuardTimes.Init(this, this.hpBarObj.transform, buff);
    }

    public void RemoveBeGuarded()
    {
        if (targetBeGuardTimes != null)
        {
            Destroy(targetBeGuardTimes.gameObject);
            targetBeGuardTimes = null;
        }
    }
    /// <summary>
    /// Forwards a stone buff update to the stone counter; both overloads do nothing unless Stone
    /// has created the counter.
    /// </summary>
    public void UpdateStoneCount(Buff buff)
    {
        if (stoneBeatenTimes != null)
        {
            stoneBeatenTimes.GetComponent<StoneBeatenCountScript>().UpdateCount(buff);
        }
    }
    public void UpdateStoneCount()
    {
        if (stoneBeatenTimes != null)
        {
            stoneBeatenTimes.GetComponent<StoneBeatenCountScript>().UpdateCount();
        }
    }
    /// <summary>
    /// Turns the actor to stone. It freezes animation, creates the stone counter by the HP bar,
    /// records every render material's shader into shaderList in mesh-then-material order, and then
    /// swaps all of them to the Legacy Shaders/Stone shader.
    /// </summary>
    public void Stone(Buff buff)
    {
        isStone = true;

        StopAnimation();

        stoneBeatenTimes = Util3D.CreatePrefabGameObject("UI/StoneBeatenTimes", " ");

        stoneBeatenTimes.GetComponent<StoneBeatenCountScript>().Init(this, hpBarObj.transform, buff);

        foreach (Transform oneMesh in this.renderObj.transform)
        {
            Material[] mats = oneMesh.GetComponent<Renderer>().materials;
            foreach (Material oneMaterial in mats)
            {
                shaderList.Add(oneMaterial.shader);
            }
        }

        Shader stone = Shader.Find("Legacy Shaders/Stone");

        foreach (Transform oneMesh in this.renderObj.transform)
        {
            Material[] mats = oneMesh.GetComponent<Renderer>().materials;
            foreach (Material oneMaterial in mats)
            {
                oneMaterial.shader = stone;
            }
        }
    }

    /// <summary>
    /// Ends the stone state and restores shaders from shaderList. It walks children named renderObj
    /// in the same order Stone recorded them, stops when the list runs out, and clears the list so
    /// a later Stone starts fresh.
    /// </summary>
    public void RemoveStone()
    {
        isStone = false;

        RecoverAnimation();

        Destroy(stoneBeatenTimes);

        int t = 0;

        foreach (Transform transform in GetTransform())
        {
            if (transform.name == "renderObj")
            {
                foreach (Transform orgTrans in transform.transform)
                {
                    Material[] mats = orgTrans.GetComponent<Renderer>().materials;
                    foreach (Material oneMaterial in mats)
                    {
                        if (t >= shaderList.Count)
                        {
                            break;
                        }
                        oneMaterial.shader = shaderList[t];
                        t++;
                    }
                }
            }
        }
        shaderList.Clear();
    }

    //只有自身的buff触发才有光效
    public bool IsOnlyBuffCreatEffect(Buff buff)
    {
        if (buff.buffType == BuffType.ReboundTheLongRangeDamage)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Picks which effect, if any, this actor shows for a buff. Creator-only buffs give an empty
    /// name on anyone but the creator. The receiver gets the table's effect, and actors listed in
    /// receiverEffectIdList get effect_rec. Example: a rebound buff cast by slot 2 on slot 5 gives
    /// slot 5 an empty name.
    /// </summary>
    public String GetBuffEffectName(Buff buff, TXTFactory.TXTskill_list seTable)
    {
        //防护罩光效，目标有，双方只显示目标
        if (IsOnlyBuffCreatEffect(buff) && this.character.PosID != buff.buffCreator.PosID)
        {
            return System.String.Empty;
        }
        if (this.character.PosID == buff.buffReceiver.PosID)
        {
            return seTable.effect;
        }
        if (buff.receiverEffectIdList.Contains(this.character.PosID))
        {
            return seTable.effect_rec;
        }

        return System.String.Empty;
    }
    /// <summary>
    /// Applies the visuals for a newly added buff. Guard buffs get their counter, and the sound
    /// coroutine starts. Effect names containing "Loop" become persistent objects tracked in
    /// buffObjList; other names play once through CreatBuffEffectArray and set the bar icon.
    /// Without a sound/effect table only the icon is set.
    /// </summary>
    public void CreatAddBuffEffect(Buff buff,bool isInsertList)
    {
        if (GetObject()!=null)
        {
            if (IsBeGuarded(buff.buffType))
            {
                BeGuarded(buff);
            }
            TXTFactory.TXTskill_list seTable = SkillSoundReader.GetInstance().GetAddBuffTable(buff);
            if (seTable!=null)
            {
                SceneManager3D.GetInstance().StartCoroutine(PlayBuffEffectSound(seTable));

                string effectName = GetBuffEffectName(buff, seTable);
                if (effectName != string.Empty)
                {
                    if (effectName.Contains("Loop"))
                    {
                        CreatBuffEffectObj(buff, isInsertList, effectName, seTable);
                    }
                    else if (entityObject!=null)
                    {
                        entityObject.GetComponent<CreatBuffEffectArray>().Init(buff);
                        if (buffBarObj != null)
                        {
                            buffBarObj.GetComponent<BuffBarScript>().SetBuffIcon(buff.buffType);
                        }
                    }
                }
            }
            else if (buffBarObj != null)
            {
                buffBarObj.GetComponent<BuffBarScript>().SetBuffIcon(buff.buffType);
            }
        }
    }
    /// <summary>
    /// Coroutine that waits the table's e_delay, when it is non-zero, and creates the effect
    /// untracked (isInsertList false). It then starts the sound coroutine; the sound starts even
    /// when this actor shows no effect.
    /// </summary>
    public IEnumerator CreatDelayBuffEffect(TXTFactory.TXTskill_list seTable,Buff buff)
    {
        string effectname = GetBuffEffectName(buff, seTable);
        if (effectname != string.Empty)
        {
            if (seTable.e_delay != 0f)
                yield return new WaitForSeconds(seTable.e_delay);
            CreatBuffEffectObj(buff, false, effectname, seTable);
        }
        SceneManager3D.GetInstance().StartCoroutine(PlayBuffEffectSound(seTable));
    }
    /// <summary>
    /// Effects for a buff being triggered. It looks up the trigger-buff table and, when one exists,
    /// runs CreatDelayBuffEffect on the scene manager's coroutine runner.
    /// </summary>
    public void CreatDoBuffEffect(Buff buff)
    {
        if (GetObject()!=null)
        {
            TXTFactory.TXTskill_list seBuffArrowTable = SkillSoundReader.GetInstance().GetTable(SkillSoundReader.GetInstance().GetBuffArrowEffectkey(buff));

            TXTFactory.TXTskill_list seTriggerBuffTable = SkillSoundReader.GetInstance().GetTable(SkillSoundReader.GetInstance().GetTriggerBuffEffectkey(buff));

            if (seTriggerBuffTable != null)
            {
                SceneManager3D.GetInstance().StartCoroutine(CreatDelayBuffEffect(seTriggerBuffTable, buff));
            }
        }
    }

    /// <summary>
    /// Spawns the effect prefab for a buff. A BuffEffect/Head prefab wins over a BuffEffect/Body
    /// one; if neither exists obj stays null and AddBuffEffect will not track it. Nothing is
    /// spawned while the actor is hidden or dead.
    /// </summary>
    public void CreatBuffEffectObj(Buff buff, bool isInsertList, String effectName, TXTFactory.TXTskill_list seTable)
    {
        if (IsHide() || isDead)
            return;
        bool bHeadBuff = false;
        Vector3 headBuffLocalPosition = Vector3.zero;

        if (Util3D.PrefabExist("BuffEffect/Head/" + effectName, ""))
            bHeadBuff = true;
        GameObject obj = null;
        if (bHeadBuff || Util3D.PrefabExist("BuffEffect/Body/" + effectName, ""))
        {
            SpecialSkillEffectScript.GetInstance().ChangeQueue(this);

            if (bHeadBuff)
            {
                // Head effects float 1.25 above the HP-bar point. Stun effects instead sit at the
                // model's x and z, 1 unit above the hit height, so they ring the head whatever the
                // bar offset is.
                if (!IsStunBuff(buff.buffType))
                    headBuffLocalPosition = hpPos + Vector3.up * 1.25f;
                else
                {
                    Vector3 tTempPos = GetPosition();
                    headBuffLocalPosition = new Vector3(tTempPos.x, hitPos.y + 1.0f, GetPosition().z);
                }
                obj = SpecialSkillEffectScript.GetInstance().CreatHeadBuffEffect((SkillID)buff.skillID, effectName, headBuffLocalPosition, GetTransform().rotation);
            }
            else
            {
                headBuffLocalPosition = SceneManager3D.GetInstance().GetVFXPos(effectName, this);
                obj = SpecialSkillEffectScript.GetInstance().CreatBodyBuffEffect((SkillID)buff.skillID, effectName, headBuffLocalPosition, GetTransform().rotation);

            }

            Transform oriTransform = GetTransform();
            // The table's bip field chooses the parent. "1", or a prefab name containing Bip,
            // parents to bipObj so the effect follows the animated skeleton. "0" keeps the model
            // root. Any other value is a child path under the model, and the effect is moved to
            // that child's origin.
            if (obj.name.Contains("Bip") || seTable.bip == "1")
            {
                oriTransform = this.bipObj.transform;
            }
            else if (seTable.bip != "0" && seTable.bip != "1")
            {
                oriTransform = GetTransform().Find(seTable.bip);
                obj.transform.SetParent(oriTransform);
                obj.transform.localPosition = Vector3.zero;
            }

            obj.transform.SetParent(oriTransform);
        }
        if (isInsertList)
        {
            AddBuffEffect(buff, obj);
        }
    }

    /// <summary>
    /// Tracks a persistent effect under its buff key and shows the buff icon. If the key is already
    /// present the existing object is kept and the new one is not stored.
    /// </summary>
    private void AddBuffEffect(Buff buff, GameObject obj)
    {
        string key = SkillSoundReader.GetInstance().GetBuffEffectKey(buff);
        if (!buffObjList.ContainsKey(key) && obj != null)
        {
            buffObjList.Add(key, obj);
        }
        if (buffBarObj != null)
        {
            buffBarObj.GetComponent<BuffBarScript>().SetBuffIcon(buff.buffType);
        }
    }

    /// <summary>
    /// Returns the keyed effect object to the ObjectPool, forgets it and removes the buff icon.
    /// </summary>
    private void RemoveBuffEffect(Buff buff)
    {
        string key = SkillSoundReader.GetInstance().GetBuffEffectKey(buff);
        if (buffObjList.ContainsKey(key))
        {
            ObjectPool.GetInstance().Deallocate(buffObjList[key]);
            buffObjList.Remove(key);
        }
        if (buffBarObj != null)
        {
            buffBarObj.GetComponent<BuffBarScript>().RemoveBuffIcon(buff.buffType);
        }
    }

    /// <summary>
    /// Registers a buff on a live model. Sleep and Dizzy replay the stun clip once from the start.
    /// Stone swaps to the stone look instead of spawning a normal effect. Every buff is appended to
    /// both buffList and buffDisplayList.
    /// </summary>
    public void AddBuff(Buff buff)
    {
        if (GetObject() == null)
        {
            return;
        }

        if (IsStunBuff(buff.buffType))
        {
            PlayAnimatorFromStart("stun", WrapMode.Once, 1);
        }

        if (IsStone(buff.buffType))
        {
            Stone(buff);
        }
        else
        {
            CreatAddBuffEffect(buff, true);
        }

        buffList.Add(buff);
        buffDisplayList.Add(buff);
    }

    /// <summary>
    /// Removes buffs matching the ID pair from both lists together with their tracked effect. It
    /// then undoes their state: stun returns to idle, stone restores shaders, and guard destroys
    /// the counter.
    /// </summary>
    public void RemoveBuff(int buffID, int sequenceID)
    {
        List<Buff> tmpBuffList = buffList;
        for (int index = 0; index < tmpBuffList.Count; index++)
        {
            Buff buff = tmpBuffList[index];
            
            if (buff.buffID == buffID && buff.buffSequenceID == sequenceID)
            {
                RemoveBuffEffect(buff);
                buffList.Remove(buff);
                buffDisplayList.Remove (buff);
                if (IsStunBuff(buff.buffType))
                {
                    PlayAnimator("idle");
                }
                else if(IsStone(buff.buffType))
                {
                    RemoveStone();
                }
                else if (IsBeGuarded(buff.buffType))
                {
                    RemoveBeGuarded();
                }
            }
        }
    }

    public void ResetBuffIndex()
    {
        this.buffindex = 0;
    }

    private bool IsBeGuarded(BuffType buffType)
    {
        return buffType == BuffType.BeGuarded;
    }

    private bool IsStone(BuffType buffType)
    {
        return buffType == BuffType.Stone;
    }

    private bool IsStunBuff(BuffType buffType)
    {
        // Sleep and Dizzy both count as stun; the non-short-circuit | gives the same result as ||
        // here.
        return buffType == BuffType.Sleep | buffType == BuffType.Dizzy;
    }

    /// <summary>
    /// True when any active buff is Sleep or Dizzy.
    /// </summary>
    public bool IsStun()
    {
        Buff buff;

        for (int i = 0; i < buffList.Count; i++)
        {
            buff = buffList[i];
            if (IsStunBuff(buff.buffType))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns every tracked effect object to the pool and empties buffList and the effect map.
    /// </summary>
    public void RemoveAllBuff()
    {
        foreach (KeyValuePair<string, GameObject> pair in buffObjList)
        {
            ObjectPool.GetInstance().Deallocate(pair.Value);
        }
        buffList.Clear();
        buffObjList.Clear();
    }


    public bool IsEnemy()
    {
        return this.character.IsEnemy();
    }

    /// <summary>
    /// Pops a localised BuffText under the HUD centre, 2 units (scaled by model height) above the
    /// hit point. The Text starts disabled and gets the next buffindex, which TextAlphaMove uses to
    /// order the texts.
    /// </summary>
    public void PopBuffText(Buff buff, string text)
    {
        GameObject tObjectTmp = Util3D.CreatePrefabGameObject("UI/BuffText", " ");
        text = LocalizationManager.GetInstance().GetString(text);
        tObjectTmp.transform.SetParent(HUDScript.GetInstance().CenterText);
        tObjectTmp.GetComponent<Text>().text = text;
        tObjectTmp.GetComponent<Text>().enabled = false;
        Vector3 pos = 	this.hitPos + new Vector3(0f, 2f, 0f) * this.entityTransform.localScale.y;

        tObjectTmp.transform.position = HUDScript.GetInstance().GetScreenPos(pos);

        tObjectTmp.transform.localScale = Vector3.one;
        tObjectTmp.GetComponent<TextAlphaMove>().index = buffindex;
        SetBuffTextColor(buff, tObjectTmp.GetComponent<Text>());
        buffindex++;
    }

    /// <summary>
    /// Pops a damage or heal number above the HP-bar point. X and Y each get a random offset of
    /// 0.2-0.5 in a random direction, but all offsets are zeroed while MidHitText is null. Text
    /// containing "-" is red, or yellow for a critical hit, and text containing "+" is green.
    /// </summary>
    public void PopHitText(string text, bool isCriticalHit, bool isEnemy)
    {
        int tval = UnityEngine.Random.Range(0, 2);
        float offsetX = 0f;
        float offsetY = 0f;
        float offsetZ = 0f;
        float randfloat = 0.5f;
        if (tval == 0)
        {
            offsetX = UnityEngine.Random.Range(0.2f, randfloat);
        }
        else
        {
            offsetX = UnityEngine.Random.Range(-0.2f, -randfloat);
        }
        tval = UnityEngine.Random.Range(0, 2);
        if (tval == 0)
        {
            offsetY = UnityEngine.Random.Range(0.2f, randfloat);
        }
        else
        {
            offsetY = UnityEngine.Random.Range(-0.2f, -randfloat);
        }

        if (MidHitText == null)
        {
            offsetZ = offsetY = offsetX = 0;
        }

        if (bipObj == null)
        {
            Debug.Log("bipObj == null");
        }

        this.hpPosInit = this.hpPos;

        Vector3 fHitTextPos = this.hpPos + new Vector3(offsetX, 1f + offsetY, offsetZ) * this.entityTransform.localScale.y;
        GameObject obj = BattlePopText.GetInstance().PopHitText(fHitTextPos, text, isCriticalHit);
        if (text.Contains("-"))
        {
            if (isCriticalHit)
            {
                obj.GetComponent<Text>().color = new Color(251 / 256f, 234 / 256f, 60 / 256f);
            }
            else
            {
                obj.GetComponent<Text>().color = new Color(252 / 256f, 58 / 256f, 47 / 256f);
            }
        }
        else if (text.Contains("+"))
        {
            obj.GetComponent<Text>().color = new Color(115 / 256f, 255 / 256f, 38 / 256f);
        }
    }

    /// <summary>
    /// Stacks word texts upward. The height is 0.7 plus 0.65 per live entry in MidWordText, scaled
    /// by the model. Example: with two live texts the next one goes 2.0 above the HP-bar point at
    /// scale 1.
    /// </summary>
    private Vector3 GetPopTextPostion()
    {
        float offsetX = 0f;
        float offsetY = 0.65f;
        float offsetZ = 0f;

        if (bipObj == null)
            Debug.Log("bipObj == null");
        Vector3 pos = this.hpPos + new Vector3(offsetX, 0.7f + offsetY * MidWordText.Count, offsetZ) * this.entityTransform.localScale.y;
        return pos;
    }

    public void PopWordText(string text)
    {
        GameObject obj = null;
        Vector3 fHitTextPos = GetPopTextPostion();
        obj = BattlePopText.GetInstance().PopWordText(fHitTextPos, text);
        obj.GetComponent<Text>().color = new Color(252 / 256f, 255 / 256f, 255 / 256f);
        AddMidWordText(obj);
    }

    /// <summary>
    /// Adds the text to the stack and registers a callback with the scene manager, with a
    /// 2.4-second wait, that removes it so later texts can drop back down.
    /// </summary>
    private void AddMidWordText(GameObject mwt)
    {
        MidWordText.Add(mwt);
        M_SceneManager3D.DoWaitForTime(Time.time, 2.4f, delegate () {
            MidWordText.Remove(mwt);
        });
    }
    /// <summary>
    /// Pops a buff's tip unless it is empty or the actor is hidden. A "/" splits it into a main
    /// part and a second part: the second part is cut from the main text and shown in child label 0
    /// (e.g. "Shield/3" shows "Shield" with "3" beside it). Tips with + or - use the number style,
    /// others the word style, and both clear the child label.
    /// </summary>
    public void PopBuffWordText(Buff buff)
    {
        if (buff.buffTipApp != string.Empty && !IsHide())
        {
            GameObject obj;
            string strText = buff.buffTipApp;
            if (strText.Contains("/"))
            {
                string[] strArray = new string[2];
                strArray = strText.Split('/');
                obj = BattlePopText.GetInstance().PopWordNumText(GetPopTextPostion(), strText);
                string wordText = obj.GetComponent<Text>().text;
                obj.GetComponent<Text>().text = wordText.Replace("/" + strArray[1], string.Empty);
                obj.transform.GetChild(0).GetComponent<Text>().text = strArray[1];
            }
            else
            {
                if (strText.Contains("+") || strText.Contains("-"))
                {
                    obj = BattlePopText.GetInstance().PopWordNumText(GetPopTextPostion(), strText);
                }
                else
                    obj = BattlePopText.GetInstance().PopWordText(GetPopTextPostion(), strText);

                obj.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
            }

            AddMidWordText(obj);
            // The child label copies whatever colour SetBuffTextColor chose for the main text.
            obj.transform.GetChild(0).GetComponent<Text>().color = SetBuffTextColor(buff, obj.GetComponent<Text>());
        }
    }

    /// <summary>
    /// Colours a buff text and returns the colour. A "-" or "+" in the text wins first, then
    /// passive skill, beneficial, debuff and abnormal in that order. MP recovery or reduction
    /// overrides all of these with blue.
    /// </summary>
    private Color SetBuffTextColor(Buff buff, Text text)
    {
        if (text.text.Contains("-"))
        {
            text.color = new Color(252 / 256f, 14 / 256f, 0 / 256f);
        }
        else if (text.text.Contains("+"))
        {
            text.color = new Color(115 / 256f, 255 / 256f, 38 / 256f);
        }
        else if (buff.IsPassiveSkill())
        {
            text.color = new Color(21 / 256f, 183 / 256f, 253 / 256f);
        }
        else if (buff.isGoodBuff())//增益
        {
            text.color = new Color(115 / 256f, 255 / 256f, 38 / 256f);
        }
        else if (buff.isDebuff())// 减益
        {
            text.color = new Color(252 / 256f, 14 / 256f, 0 / 256f);
        }
        else if (buff.isAbnormalBuff()) //异常
        {
            text.color = new Color(241 / 256f, 149 / 256f, 255 / 256f);
        }
        if (buff.isRecoverMp() || buff.isReduceMp())
        {
            text.color = new Color(57 / 256f, 139 / 256f, 234 / 256f);
        }
        return text.color;
    }

    /// <summary>
    /// Base MaxHP, used only for the low-HP threshold; the bar fill divides by the current
    /// value[MaxHP] instead.
    /// </summary>
    public int GetMaxHp()
    {
        return this.character.cAttribute.baseValue[CharAttrType.MaxHP];
    }


    /// <summary>
    /// Draws a link line from this actor's hit point to another actor's. Only one link exists at a
    /// time; later calls are ignored while one is active.
    /// </summary>
    public void CreatLifeConnection(Actor3D actor)
    {
        if (mLifeConnection == null)
        {

            GameObject lc = new GameObject();
            lc.name = "lifeLink";
            lc.transform.position = this.GetOnHitPos();
            lc.AddComponent<LifeConnectionMapScript>().Show(actor.GetOnHitPos());
            mLifeConnection = lc.GetComponent<LifeConnectionMapScript>();
            mLifeConnectionTarget = actor;
        }
    }

    /// <summary>
    /// Each Update keeps the link's ends on both hit points and destroys it as soon as either actor
    /// is dead.
    /// </summary>
    private void UpdateLifeConnection()
    {
        if (mLifeConnectionTarget != null)
        {
            if (mLifeConnectionTarget.isDead||isDead)
            {
                Destroy(mLifeConnection.gameObject);
                mLifeConnection = null;
                mLifeConnectionTarget = null;
            }
            else
            {
                mLifeConnection.transform.position = GetOnHitPos();
                mLifeConnection.SetEnd(mLifeConnectionTarget.GetOnHitPos());
            }
        }
    }

    /// <summary>
    /// Shows the three shield images while the shield fill is above zero and hides them at zero,
    /// changing only those whose state differs.
    /// </summary>
    protected void SetShieldSprite()
    {
        if (this.shieldFillSprite.fillAmount > 0f)
        {
            if (shieldFillSprite != null && !shieldFillSprite.gameObject.activeInHierarchy)
            {
                shieldFillSprite.gameObject.SetActive(true);
            }
            if (shieldFillDisplay != null && !shieldFillDisplay.gameObject.activeInHierarchy)
            {
                shieldFillDisplay.gameObject.SetActive(true);
            }
            if (shieldFillSpriteAlpha != null && !shieldFillSpriteAlpha.gameObject.activeInHierarchy)
            {
                shieldFillSpriteAlpha.gameObject.SetActive(true);
            }
        }
        else
        {
            if (shieldFillSprite != null && shieldFillSprite.gameObject.activeInHierarchy)
            {
                shieldFillSprite.gameObject.SetActive(false);
            }
            if (shieldFillDisplay != null && shieldFillDisplay.gameObject.activeInHierarchy)
            {
                shieldFillDisplay.gameObject.SetActive(false);
            }
            if (shieldFillSpriteAlpha != null && shieldFillSpriteAlpha.gameObject.activeInHierarchy)
            {
                shieldFillSpriteAlpha.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Switches both HP images to the blood_barred sprite and shows the HPLow marker below 30% of
    /// base MaxHP, and switches back at or above it. Example: max 1000, hp 299 is low, hp 300 is
    /// not. The sprite name check stops the sprites being reloaded every frame.
    /// </summary>
    protected void SetHPLowSprite()
    {
        if (hp < GetMaxHp() * 0.3f)
        {
            if (hpFillSprite != null && hpFillSprite.sprite.name.Contains("barred")==false)
            {
                hpFillSprite.sprite = PNGs.LoadSprite("blood_barred");
                hpFillDisplay.sprite = PNGs.LoadSprite("blood_barred");
                hpLow.SetActive(true);
            }
        }
        else
        {
            if (hpFillSprite != null && hpFillSprite.sprite.name.Contains("barred"))
            {
                hpFillSprite.sprite = PNGs.LoadSprite("blood_bar");
                hpFillDisplay.sprite = PNGs.LoadSprite("blood_bar");
                hpLow.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Takes new values from battle results; -1 means leave that value unchanged. An HP drop adds
    /// the lost amount to displayHP and restarts the 2.5-second hold, while a heal only moves hp.
    /// Example: 500 to 320 adds 180.
    /// </summary>
    public void UpdateHpMP(int _hp, int _mp ,int _shield,int maxShield)
    {
        if (_hp!=-1)
        {
            if (this.hp > _hp)
            {
                startDisplay = 2.5f;
                displayHP += Mathf.Abs(this.hp - _hp);
            }
            this.hp = _hp;
        }

        UpdateShield(_shield, maxShield);

        if (_mp!=-1)
        {
            this.mp = _mp;
        }

        SetHPLowSprite();
    }

    /// <summary>
    /// Same rules as HP for the shield: -1 keeps the old value, and a drop feeds displayShield and
    /// restarts the shared hold timer.
    /// </summary>
    public void UpdateShield(int _shield, int maxShield)
    {
        if (_shield != -1)
        {
            if (this.shield > _shield)
            {
                startDisplay = 2.5f;
                displayShield += Mathf.Abs(this.shield - _shield);
            }
            this.shield = _shield;
        }

        if(maxShield!=-1)
            this.maxShield = maxShield;
    }


    /// <summary>
    /// Per-frame HUD refresh, skipped until the bip anchor and HUD exist. It recomputes hitPos, and
    /// hpPos as 1.3 model-scaled units above it plus the type's offset. It projects the bar to the
    /// screen, places the buff label and bar above it, then updates the fills before
    /// SetShieldSprite reads the freshly set shield fill.
    /// </summary>
    protected void UpdateHPBar()
    {
        if (bipObj == null || HUDScript.GetInstance()==null)
            return;
        hitPos = GetOnHitPos();
        hpPos = hitPos + Vector3.up * 1.3f * this.entityTransform.localScale.y + GetHPBarOffsetPos();
        hpBarObj.transform.position = HUDScript.GetInstance().GetScreenPos(hpPos);
        hpBarObj.transform.localScale = Vector3.one;

        // With a shield the number shows HP plus shield combined, e.g. 800 HP and 200 shield shows
        // 1000.
        if (this.shield > 0)
        {
            this.hpText.text = (this.shield + this.hp).ToString();
        }
        else
        {
            this.hpText.text = this.hp.ToString();
        }

        this.levelText.text = this.character.Level.ToString();
        
        buffLabel.transform.localScale = Vector3.one;
        buffLabel.transform.localPosition = hpBarObj.transform.localPosition + Vector3.up * 5f - Vector3.forward * 10;

        buffBarObj.transform.localScale = Vector3.one;
        buffBarObj.transform.localPosition = hpBarObj.transform.localPosition + Vector3.up * 53;

        couldSelect.transform.localScale = Vector3.one;
        onSelect.transform.localScale = Vector3.one;

        buffLabel.text = buffText;

        UpdateHPDisplayFilledSprite();

        UpdateShieldDisplayFilledSprite();

        UpdateMPFilledSprite();

        SetShieldSprite();

        UpdateRoleRect();

        UpdateCouldSelect();

        UpdateOnSelect();
    }

    /// <summary>
    /// The front HP fill jumps straight to hp/maxHP. After the hold timer expires, the display fill
    /// drains toward it each frame by displayHP/maxHP times deltaTime, clamped so it never passes
    /// the front fill. Example: maxHP 1000 and 180 lost drains 0.18 per second, so 0.5 to 0.32
    /// takes about a second. Once caught up it snaps and displayHP resets.
    /// </summary>
    protected void UpdateHPDisplayFilledSprite()
    {
        int maxHP = character.cAttribute.value[CharAttrType.MaxHP];

        if (hpFillSprite != null)
        {
            hpFillSprite.fillAmount = (hp * 1.0f) / maxHP;
        }

        if (startDisplay > 0)
        {
            startDisplay -= Time.deltaTime;
        }
        else
        {
            if (hpFillDisplay != null)
            {
                if (hpFillSprite.fillAmount < hpFillDisplay.fillAmount)
                {
                    // With nothing recorded to drain, the display fill just snaps down to match.
                    if (displayHP == 0)
                    {
                        hpFillDisplay.fillAmount = hpFillSprite.fillAmount;
                    }else
                    {
                        hpFillDisplay.fillAmount -= ((this.displayHP * 1.0f) / maxHP) / (1f / Time.deltaTime);
                        hpFillDisplay.fillAmount = Mathf.Clamp(hpFillDisplay.fillAmount, hpFillSprite.fillAmount, hpFillDisplay.fillAmount);
                    }
                    
                }
                else
                {
                    hpFillDisplay.fillAmount = hpFillSprite.fillAmount;
                    displayHP = 0;
                }
            }
        }
    }

    /// <summary>
    /// Mirrors the HP logic for the shield bars. With maxShield 0 the float division gives NaN or
    /// infinity, so both front shield fills are forced to 0 in that case.
    /// </summary>
    protected void UpdateShieldDisplayFilledSprite()
    {
        if (shieldFillSprite != null)
        {
            shieldFillSprite.fillAmount = this.shield * 1.0f / this.maxShield;
        }

        if (this.shieldFillSpriteAlpha != null)
        {
            this.shieldFillSpriteAlpha.fillAmount = this.shield * 1.0f / this.maxShield;
        }

        if (maxShield == 0)
        {
            this.shieldFillSprite.fillAmount = 0f;
            this.shieldFillSpriteAlpha.fillAmount = 0f;
        }

        if (startDisplay > 0)
        {
            startDisplay -= Time.deltaTime;
        }
        else
        {
            if (this.shieldFillDisplay != null)
            {
                if (shieldFillSprite.fillAmount < shieldFillDisplay.fillAmount)
                {
                    shieldFillDisplay.fillAmount -= this.displayShield * 1.0f / this.maxShield / (1f / Time.deltaTime);
                    shieldFillDisplay.fillAmount = Mathf.Clamp(shieldFillDisplay.fillAmount, shieldFillSprite.fillAmount, shieldFillDisplay.fillAmount);
                }
                else
                {
                    shieldFillDisplay.fillAmount = shieldFillSprite.fillAmount;
                    displayShield = 0;
                }
            }
        }
    }


    /// <summary>
    /// Eases the MP fill toward mp/maxMP from either side. Each frame it closes a deltaTime
    /// fraction of the remaining gap, clamped so it never overshoots. Example: at 60 fps a 0.3 gap
    /// closes 0.005 on the first frame and less on each frame after.
    /// </summary>
    protected void UpdateMPFilledSprite()
    {
        int maxMP = character.cAttribute.value[CharAttrType.MaxMP];

        float sFillAmount = mp * 1.0f / maxMP;
        float delta = 0;

        if (mpFillSprite != null)
        {
            if (mpFillSprite.fillAmount > sFillAmount)
            {
                delta = mpFillSprite.fillAmount - sFillAmount;
                if (delta != 0f)
                {
                    mpFillSprite.fillAmount -= delta / (1f / Time.deltaTime);
                    mpFillSprite.fillAmount = Mathf.Clamp(mpFillSprite.fillAmount, sFillAmount, mpFillSprite.fillAmount);
                }
            }
            else
            {
                delta = sFillAmount - mpFillSprite.fillAmount;
                if (delta != 0f)
                {
                    mpFillSprite.fillAmount += delta / (1f / Time.deltaTime);
                    mpFillSprite.fillAmount = Mathf.Clamp(mpFillSprite.fillAmount, mpFillSprite.fillAmount, sFillAmount);
                }
            }
        }
    }


    /// <summary>
    /// Places the role rectangle and sizes both its child named GameObject and its BoxCollider to
    /// mRoleRectX by mRoleRectY.
    /// </summary>
    protected void InitRoleRect()
    {
        UpdateRoleRect();

        GameObject go = roleBody.transform.Find("GameObject").gameObject;
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(mRoleRectX, mRoleRectY);
        roleBody.GetComponent<BoxCollider>().size = new Vector3(mRoleRectX, mRoleRectY, 1);
    }

    /// <summary>
    /// Debug dump of the character's buffs from buffDicList, each list read newest-first, with
    /// entries joined without a separator.
    /// </summary>
    public String PrintBuff()
    {
        String buffStr = string.Empty;
        List<Buff> bList;
        foreach (var oneDic in character.buffDicList.Values)
        {
            bList = oneDic;
            for (int i = bList.Count - 1; i >= 0; i--)
            {
                Buff fBuff = bList[i];
                buffStr += "ID:" + fBuff.buffID + ",Tip:" + fBuff.buffTip +
                "," + "ReceiverID:" + fBuff.buffReceiver.PosID +
                ", duration:" + fBuff.duration;
            }
        }
        return buffStr;
    }

    /// <summary>
    /// Keeps the role rectangle on the screen projection of the hit point.
    /// </summary>
    protected void UpdateRoleRect()
    {
        if (roleBody != null)
        {
            roleBody.transform.position = HUDScript.GetInstance().GetScreenPos(hitPos);
            roleBody.transform.localScale = Vector3.one;
        }
    }


    /// <summary>
    /// Frame-counted bob for the couldSelect marker. With the defaults the step is 12*2/(1.8*60),
    /// about 0.222 per frame, reversing every 108 frames, so the height sweeps 24 units. Since
    /// InitUI starts it at 2.5-12 = -9.5, it swings between -9.5 and 14.5, drawn 60 units above the
    /// HP bar. Speed follows frame rate, not time.
    /// </summary>
    protected void UpdateCouldSelect()
    {
        Vector3 vPos;

        this.upAndDownDelta = ((this.upAndDownRange * 2f) / (this.upAndDownduration * 60f));

        if (this.upAndDownTimer / 60f >= this.upAndDownduration)
        {
            this.upAndDownTimeDelta = -1f;
        }
        else if (this.upAndDownTimer / 60f <= 0f)
        {
            this.upAndDownTimeDelta = 1f;
        }
        this.upAndDownTimer += this.upAndDownTimeDelta;
        this.upAndDownNowHeight += this.upAndDownTimeDelta * this.upAndDownDelta;

        vPos = Vector3.up * 60f + Vector3.up * this.upAndDownNowHeight * this.entityTransform.localScale.y;
        couldSelect.transform.localPosition = hpBarObj.transform.localPosition + vPos;
    }

    /// <summary>
    /// Same bob for the onSelect marker with fixed values: 20/60 per frame, reversing every 60
    /// frames, so from the starting height of 2 it swings between 2 and 22, placed 70 above the HP
    /// bar while the marker is active.
    /// </summary>
    protected void UpdateOnSelect()
    {
        this.upAndDownDeltaS = 20f / 60f;
        if (this.upAndDownTimerS / 60f >= 1f)
        {
            this.upAndDownTimeDeltaS = -1f;
        }
        else if (this.upAndDownTimerS / 60f <= 0f)
        {
            this.upAndDownTimeDeltaS = 1f;
        }

        this.upAndDownTimerS += this.upAndDownTimeDeltaS;
        this.upAndDownNowHeightS += this.upAndDownTimeDeltaS * this.upAndDownDeltaS;

        Vector3 vPosOrder = Vector3.up * 70f + Vector3.up * this.upAndDownNowHeightS * this.entityTransform.localScale.y;
        if (onSelect.activeSelf)
        {
            onSelect.transform.localPosition = hpBarObj.transform.localPosition + vPosOrder;
        }
    }

    /// <summary>
    /// The first call creates the HUD widgets and parents them under HUD/Center/HPBars and
    /// HUD/Center/RolesRect when those exist. It hides the shield, low-HP and strongShield parts
    /// and loads the element icon. Every call then resets the bob start height, registers
    /// couldSelect with the scene manager, sizes the role rectangle and runs a bar update before
    /// marking creation complete.
    /// </summary>
    public void InitUI()
    {
        if (!createdComplete)
        {
            hpBarObj = Util3D.CreatePrefabGameObject("UI/HPBar", " ");
            buffLabel = Util3D.CreatePrefabGameObject("UI/BuffLabel", " ").GetComponent<Text>();
            buffBarObj = Util3D.CreatePrefabGameObject("UI/BuffBar", " ");
            couldSelect = Util3D.CreatePrefabGameObject("UI/selectObj", " ");
            onSelect = Util3D.CreatePrefabGameObject("UI/OnSelectObj", " ");

            GameObject mParent = GameObject.Find("HUD/Center/HPBars");
            if (mParent)
            {
                buffBarObj.transform.parent = mParent.transform;
                hpBarObj.transform.parent = mParent.transform;
                buffLabel.transform.parent = mParent.transform;
                couldSelect.transform.SetParent(mParent.transform);
                onSelect.transform.SetParent(mParent.transform);

                buffLabel.transform.localScale = Vector3.one;
                buffLabel.transform.localPosition = Vector3.zero;
                hpFillSprite = hpBarObj.transform.Find("HP").GetComponentInChildren<Image>();
                hpFillDisplay = hpBarObj.transform.Find("HPDisplay").GetComponentInChildren<Image>();
                mpFillSprite = hpBarObj.transform.Find("MP").GetComponentInChildren<Image>();

                hpText = hpBarObj.transform.Find("HPText").GetComponentInChildren<Text>();
                levelText = hpBarObj.transform.Find("LEVELText").GetComponentInChildren<Text>();


                shieldFillSprite = hpBarObj.transform.Find("SHIELD").GetComponentInChildren<Image>();
                shieldFillDisplay = hpBarObj.transform.Find("SHIELDDisplay").GetComponentInChildren<Image>();
                shieldFillSpriteAlpha = hpBarObj.transform.Find("SHIELDAlpha").GetComponentInChildren<Image>();
                shieldFillSprite.gameObject.SetActive(false);
                shieldFillDisplay.gameObject.SetActive(false);
                shieldFillSpriteAlpha.gameObject.SetActive(false);
                
                element = hpBarObj.transform.Find("Element").GetComponentInChildren<Image>();
                Sprite sprite = PNGs.LoadSprite("element_" + this.character.cAttribute.Element);
                element.sprite = sprite;

                hpLow = hpBarObj.transform.Find("HPLow").gameObject;
                hpLow.SetActive(false);

                strongShield = hpBarObj.transform.Find("strongShield").gameObject;
                strongShield.SetActive(false);
            }

            roleBody = Util3D.CreatePrefabGameObject("UI/RoleBody", " ");

            mParent = GameObject.Find("HUD/Center/RolesRect");
            if (mParent)
            {
                roleBody.transform.parent = mParent.transform;
            }
        }

        // Starts the couldSelect bob at its lowest point, midpoint minus range.
        this.upAndDownNowHeight = this.upAndDownMidPointHeight - this.upAndDownRange;
        Vector3 vPosOrder = Vector3.zero + Vector3.up * this.upAndDownNowHeight * this.entityTransform.localScale.y;

        onSelect.transform.position = hitPos + vPosOrder;

        InitCouldSelectInScene();

        InitRoleRect();

        UpdateHPBar();
        createdComplete = true;
    }

    /// <summary>
    /// Registers this actor's select marker in the scene manager's table, indexed by PosID.
    /// </summary>
    private void InitCouldSelectInScene() {
        M_SceneManager3D.selectEffect[character.PosID] = couldSelect;
    }

    //hp条偏移位置
    public Vector3 GetHPBarOffsetPos()
    {
        switch (character.cType)
        {
            case CharacterType.Hydra4:
            case CharacterType.Hydra5:
                return Vector3.up * 0.6f;
            case CharacterType.GreatRedDragon4:
            case CharacterType.GreatRedDragon5:
            case CharacterType.Erkuatuo4:
            case CharacterType.Erkuatuo5:
                return Vector3.up * -0.6f;
            case CharacterType.FiendBossFire:
            case CharacterType.FiendBossGround:
                return Vector3.up * 2f;
            case CharacterType.FiendBossWater:
            case CharacterType.FiendBossWind:
                return Vector3.up * 4f;
            case CharacterType.Djinni4:
            case CharacterType.Djinni5:
                return Vector3.up * 2f;
            default: return Vector3.zero;
        }
    }
    //攻击位置偏移
    public Vector3 GetOnHitPos()
    {
        Vector3 bipPos = bipObj.transform.position;

        switch (character.cType)
        {
            case CharacterType.RedSlime:
            case CharacterType.BlueSlime:
            case CharacterType.BrownSlime:
            case CharacterType.GreenSlime:
            case CharacterType.YellowSlime:
            case CharacterType.PurpleSlime:
            case CharacterType.Gold3://TreasureChest3
            case CharacterType.Experience3:
                return bipPos + Vector3.up * 1f;
            case CharacterType.FlameSlime:
            case CharacterType.IceSlime:
            case CharacterType.GroundSlime:
            case CharacterType.WindSlime:
            case CharacterType.FlashLightSlime:
            case CharacterType.DarkSlime:
			return bipPos + Vector3.up * 1.1f;
			case CharacterType.Hydra4:
		    case CharacterType.Hydra5:
				if (!IsEnemy())
					return bipPos + Vector3.forward * 0.8f;
				else
					return bipPos - Vector3.forward * 0.8f;
			case CharacterType.Chimera3:
			case CharacterType.Chimera4:  
				if (!IsEnemy())
					return bipPos + Vector3.forward *  1f ;
				else
					return bipPos - Vector3.forward * 1f;
			case  CharacterType.Gold2://TreasureChest2
			case  CharacterType.Experience2:
				return bipPos + Vector3.up * 0.7f ;
			case CharacterType.Gabriel4:
			case CharacterType.Gabriel5:
			case CharacterType.Samael4:
			case CharacterType.Samael5:
				return bipPos + Vector3.up * 1f ;
			case CharacterType.Norm3:
			case CharacterType.Norm4:
				if (!IsEnemy())
					return bipPos + new Vector3(0f,0.4f,0f) + Vector3.forward * 0.8f ;
				else
					return bipPos + new Vector3(0f,0.4f,0f) - Vector3.forward * 0.8f;
			case CharacterType.FiendBossFire:
				return bipPos + Vector3.up * 5f;
			case CharacterType.FiendSummon:
				return bipPos + Vector3.up * 7f;
			default: return bipPos;
        }
    }

    /// <summary>
    /// Turns back to the rotation cached at entry or summon, if the model still exists.
    /// </summary>
    public void ResetRotation()
    {
        if (GetTransform() != null)
        {
            RotateTo(initRotate);
        }
    }

    /// <summary>
    /// Frees all attacker slots, and does nothing before ResetForOneSection has built them.
    /// </summary>
    public void ResetAttackerPosesTaken()
    {
        if (attackerPosesTaken == null) return;
        for (int i = 0; i < attackerPosesTaken.Length; i++)
        {
            attackerPosesTaken[i] = false;
        }
    }
    /// <summary>
    /// Marks slot 0 as taken and returns its point.
    /// </summary>
    public Vector3 TakeAttackPos(Vector3 fromPos, bool bTakeMiddle)
    {
        int tInt = 0;
        attackerPosesTaken[tInt] = true;
        return attackerPoses[tInt];
    }

    /// <summary>
    /// Throws KeyNotFoundException for a clip name the current model's Animator does not have.
    /// </summary>
    public float GetAnimatorLength(string aniName)
    {
        return animationLength[aniName];
    }

    /// <summary>
    /// Starts this actor's turn: it sets the flag and shows the onSelect marker; OnOrderEnd
    /// reverses this.
    /// </summary>
    public void OnOrder()
    {
        isNowOrder = true;

        onSelect.SetActive(true);

        OnSelected();
    }

    public void OnOrderEnd()
    {
        isNowOrder = false;

        OnSelectedRelease();

        onSelect.SetActive(false);
    }

    public void ShowElement()
    {
        if (element != null)
        {
            element.gameObject.SetActive(true);
        }
    }

    public void HideElement()
    {
        if (element != null)
        {
            element.gameObject.SetActive(false);
        }
    }

    public void OnSelected()
    {
    }


    public void OnSelectedRelease()
    {
    }

    /// <summary>
    /// Swaps every render material to the given shader and halves its alpha. It returns the changed
    /// materials in a 10-slot array, in the same order ResetShader uses.
    /// </summary>
    public Material[] SetShader(Shader shader)
    {
        Material[] tmats = new Material[this.shaderlength];

        int i = 0;
        foreach (Transform orgTrans in renderObj.transform)
        {
            Material[] mats = orgTrans.GetComponent<Renderer>().materials;
            foreach (Material oneMaterial in mats)
            {
                oneMaterial.shader = shader;
                oneMaterial.color = new Color(oneMaterial.color.r, oneMaterial.color.g, oneMaterial.color.b, oneMaterial.color.a*0.5f);
                tmats[i] = oneMaterial;
                i++;
            }
        }
        return tmats;
    }

    /// <summary>
    /// Restores the shaders and colours saved by InitScript. It skips while petrified, so the stone
    /// look stays until RemoveStone.
    /// </summary>
    public void ResetShader()
    {
        if (isStone)
            return;


        int i = 0;
        foreach (Transform orgTrans in renderObj.transform)
        {
            Material[] mats = orgTrans.GetComponent<Renderer>().materials;
            foreach (Material oneMaterial in mats)
            {
                oneMaterial.shader = oriShader[i];
                oneMaterial.color = oriColor[i];
                i++;
            }
        }
    }

    /// <summary>
    /// Clip names are built as the numeric character type plus a suffix; e.g. type 12 checks
    /// "12@attack03" and "12@attack02_3".
    /// </summary>
    public bool IsAttackAnimationPlaying()
    {
        if (IsPlayOn(((int)character.cType).ToString() + "@attack03")
            || IsPlayOn(((int)character.cType).ToString() + "@attack02_3"))
            return true;
        return false;
    }

    /// <summary>
    /// Full setup, in order. Clip lengths are read only before the first creation, so a second Init
    /// does not Add duplicate keys. It plays idle and builds attacker slots, takes HP/MP/shield
    /// from the character with 0 as max shield, copies the dead flag, binds model children (needed
    /// for bipObj) and finally builds the HUD, whose first bar update reads bipObj.
    /// </summary>
    public void Init()
    {
        if (!createdComplete)
        {
            foreach (AnimationClip clip in GetTransform().GetComponent<Animator>().runtimeAnimatorController.animationClips)
            {
                animationLength.Add(clip.name, clip.length);
            }
        }

        ResetForOneSection();

        UpdateHpMP(character.cAttribute.HP, character.cAttribute.MP, character.cAttribute.value[CharAttrType.Shield], 0);

        isDead = character.IsDead;

        InitScript();

        if (bipObj == null)
            Debug.Log("bipojb is null " + character.PosID);
        InitUI();
    }

    /// <summary>
    /// Plays idle and rebuilds the three attacker points in the slot's local space, scaled by model
    /// width times 2.5. At scale 1 they are 3.535 ahead and (±3, 0, 2) to the front sides; all
    /// start free.
    /// </summary>
    public void ResetForOneSection()
    {
        PlayAnimator("idle");

        attackerPoses = new Vector3[3];

        attackerPoses[0] = SceneManager3D.GetInstance().positions[character.PosID].TransformPoint(Vector3.forward * 1.414f * this.GetTransform().localScale.x * 2.5f * 1f);
        attackerPoses[1] = SceneManager3D.GetInstance().positions[character.PosID].TransformPoint(new Vector3(1.2f, 0, 0.8f) * this.GetTransform().localScale.x * 2.5f * 1f);
        attackerPoses[2] = SceneManager3D.GetInstance().positions[character.PosID].TransformPoint(new Vector3(-1.2f, 0, 0.8f) * this.GetTransform().localScale.x * 2.5f * 1f);

        attackerPosesTaken = new bool[3];
        for (int i = 0; i < 3; i++)
        {
            attackerPosesTaken[i] = false;
        }
    }

    /// <summary>
    /// Per-frame work, skipped for a dead actor whose model is gone. A failing rotation lerp is
    /// logged with the actor's identity and does not stop the HUD, life-link and blink updates that
    /// follow.
    /// </summary>
    public void Update()
    {
        if (isDead && GetTransform() == null)
            return;

        try
        {
            RotateLerp();
        }
        catch(Exception)
        {
            Debug.LogError("actor3d transform is null:" + character.PosID + "/" + character.Name + "/" + character.cType);
        }


        UpdateHPBar();

        UpdateLifeConnection();

        actorBlink.Update();
    }

    /// <summary>
    /// Starts any blink configured for this clip before playing it. The blink field is a
    /// "/"-separated list of comma entries such as "attack01,0.2,p,q"; entries whose first field
    /// matches the clip name start a blink with the second field as a float. Each matching entry
    /// needs four fields. Invariant culture keeps "0.2" parsing the same in every locale.
    /// </summary>
    public void PlayAnimator(string name, float speed, TXTFactory.TXTskilleffect setable)
    {
        if (setable.blink != string.Empty)
        {
            string[] blinks = setable.blink.Split('/');

            foreach (string blink in blinks)
            {
                string[] kv = blink.Split(',');
                if (kv[0] == name)
                {
                    actorBlink.Start(name, this, float.Parse(kv[1], CultureInfo.InvariantCulture), kv[2], kv[3],(SkillID)setable.skill_id);
                }
            }
        }

        PlayAnimator(name, speed);
    }

    public void DestroyGameObjectAfter(float time)
    {
        Destroy(entityObject, time);
    }

    public void DestroyGameObject()
    {
        Destroy(entityObject);
        enemyOnHitAlpha.Clear();
    }

    /// <summary>
    /// Loot burst, only in battle type 2. If a drop is listed for the current wave and this slot,
    /// experience types play one pair of effects and gold types another: the first at the body, the
    /// second as a bullet flying to the killer.
    /// </summary>
    public void DoDropEffect()
    {
        if (BattleOriginalInfo.GetInstance().BattleType != 2)
            return;

        bool isPop = false;
        foreach (PChest chest in BattleOriginalInfo.GetInstance().DropList)
        {
            if (chest.wave == SceneManager3D.GetInstance().battleManager.Section && chest.position == character.PosID)
            {
                isPop = true;
                break;
            }
        }

        if (isPop)
        {
            string vfx1 = string.Empty;
            string vfx2 = string.Empty;
            if (this.character.cType == CharacterType.Experience1 || this.character.cType == CharacterType.Experience2 || this.character.cType == CharacterType.Experience3 || this.character.cType == CharacterType.Experience4)
            {
                vfx1 = "JingYan";
                vfx2 = "JingYan_01";
            }
            else if (this.character.cType == CharacterType.Gold1 || this.character.cType == CharacterType.Gold2 || this.character.cType == CharacterType.Gold3 || this.character.cType == CharacterType.Gold4)
            {
                vfx1 = "JinBi";
                vfx2 = "JinBi_01";
            }

            if (vfx1 != string.Empty)
            {
                SpecialSkillEffectScript.GetInstance().CreatVfxEffect(vfx1, GetPosition(), GetRotation());
                SceneManager3D.GetInstance().CreatBulletEffect(vfx2,string.Empty, GetPosition(), GetRotation(), 1.1f, this.killer, 0.8f, null);
            }
        }
    }

    /// <summary>
    /// Tears down everything the actor created: model, HP bar, buff label and bar, stone and guard
    /// counters, and its role rectangle entry in the HUD table.
    /// </summary>
    public void DoDead()
    {
        DestroyGameObject();
        Destroy(hpBarObj);
        Destroy(buffLabel);
        Destroy(buffBarObj);
        Destroy(stoneBeatenTimes);
        RemoveBeGuarded();
        if (HUDScript.GetInstance().RolesRect[character.PosID] != null)
        {
            Destroy(HUDScript.GetInstance().RolesRect[character.PosID]);
            HUDScript.GetInstance().RolesRect[character.PosID] = null;
        }
    }


    /// <summary>
    /// Hides each HUD piece that is currently shown; ShowHpBar reverses it with the same pieces.
    /// </summary>
    public void HideHpBar()
    {
        if (hpBarObj != null && hpBarObj.activeInHierarchy)
        {
            hpBarObj.SetActive(false);
        }
        if (buffBarObj != null && buffBarObj.activeInHierarchy)
        {
            buffBarObj.SetActive(false);
        }
        if (stoneBeatenTimes != null && stoneBeatenTimes.activeSelf)
        {
            stoneBeatenTimes.SetActive(false);
        }
        if (targetBeGuardTimes != null && targetBeGuardTimes.gameObject.activeSelf)
        {
            targetBeGuardTimes.gameObject.SetActive(false);
        }
    }

    public void ShowHpBar()
    {
        if (hpBarObj != null && hpBarObj.activeInHierarchy == false)
        {
            hpBarObj.SetActive(true);
        }
        if (buffBarObj != null && buffBarObj.activeInHierarchy == false)
        {
            buffBarObj.SetActive(true);
        }
        if (stoneBeatenTimes != null && stoneBeatenTimes.activeSelf == false)
        {
            stoneBeatenTimes.SetActive(true);
        }
        if (targetBeGuardTimes != null && targetBeGuardTimes.gameObject.activeSelf == false)
        {
            targetBeGuardTimes.gameObject.SetActive(true);
        }
    }

    public void HideShadow()
    {
        if (shadowObj != null && shadowObj.activeInHierarchy == true)
        {
            shadowObj.SetActive(false);
        }
    }

    public void ShowShadow()
    {
        if (shadowObj != null && shadowObj.activeInHierarchy == false)
        {
            shadowObj.SetActive(true);
        }
    }

    public void HideBuffObj()
    {
        foreach (GameObject ob in buffObjList.Values)
        {
            if (ob != null)
            {
                ob.SetActive(false);
            }
        }
    }

    public void ShowBuffObj()
    {
        foreach (GameObject ob in buffObjList.Values)
        {
            if (ob != null)
            {
                ob.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Adds a RenderQueueScript to each tracked buff effect and sets render queue 3000, Unity's
    /// first transparent queue.
    /// </summary>
    public void ResetBuffQueue()
    {
        foreach(GameObject ob in buffObjList.Values)
        {
            if (ob != null)
            {
                RenderQueueScript rqScript = ob.AddComponent<RenderQueueScript>();
                rqScript.Init();
                rqScript.ChangeQueue(3000);
            }
        }
    }

    /// <summary>
    /// Hidden means renderObj is inactive; effect spawning and buff word texts are skipped in that
    /// state.
    /// </summary>
    public bool IsHide()
    {
        return !renderObj.activeSelf;
    }

    /// <summary>
    /// Hides the model, shadow, bars, buff label, idle effect and tracked buff effects. Show brings
    /// them back.
    /// </summary>
    public void Hide()
    {
        if (renderObj != null && renderObj.activeInHierarchy)
        {
            renderObj.SetActive(false);
        }
        HideShadow();
        HideHpBar();

        if (buffLabel!=null && buffLabel.gameObject.activeInHierarchy)
        {
            buffLabel.gameObject.SetActive(false);
        }
        if (buffBarObj!=null && buffBarObj.gameObject.activeInHierarchy)
        {
            buffBarObj.gameObject.SetActive(false);
        }
        if (GetObject()!=null)
        {
            GetObject().GetComponent<RenderQueueScript>().HideIdleEffect();
        }
        HideBuffObj();
    }

    public void Show()
    {
        if (renderObj != null && renderObj.activeInHierarchy==false )
        {
            renderObj.SetActive(true);
        }
        ShowShadow();
        ShowHpBar();

        if (buffLabel != null && buffLabel.gameObject.activeInHierarchy == false)
        {
            buffLabel.gameObject.SetActive(true);
        }
        if (GetObject() != null)
        {
            GetObject().GetComponent<RenderQueueScript>().ShowIdleEffect();
        }
        ShowBuffObj();
    }
}
