/*
 * Builds battle buff objects from a BuffType, scales their values by skill level, and applies them
 * to characters while recording each change for later playback. CreateBuff maps the type to a
 * concrete Buff subclass, links it to the stored BattleManager with a running sequence number, and
 * fills effect and tip fields from the buff type table. AddBuffTo resolves the receivers and
 * filters out blocked or resisted debuffs. It then replaces or keeps older buffs of the same type,
 * adds a fresh copy per receiver, and reports state changes through CreatedBuffAddAction or
 * CreatedBuffRemoveAction into the Turn or ActionResult list chosen by the BuffTimeType. The
 * factory is one static instance, so SetBattleManager has to run before AddBuffTo, since several
 * target rules, the resistance roll and the add record all dereference the manager.
 */
using UnityEngine;
using System.Collections.Generic;
using g;
using g.txt;
using g.formula;

namespace legend.battle.logic
{
    /// <summary>
    /// Holds no per-buff state: the only field besides the singleton is the BattleManager
    /// reference, which every buff created afterwards is linked to.
    /// </summary>
    public class BuffFactory
    {
        /// <summary>
        /// Created eagerly when the class is first used. GetInstance returns this same object, and
        /// AddBuffTo and the record helpers also call GetInstance rather than using this, so every
        /// buff they create is linked to whatever manager was set on this instance.
        /// </summary>
        protected static BuffFactory instance = new BuffFactory();

        /// <summary>
        /// Null until SetBattleManager runs. CreateBuff tolerates null by skipping the manager link
        /// and sequence number, but AddBuffTo dereferences it for the MinHpAlly,
        /// MinHpAllyAndNoStone, AlliesAll and EnemyRandomInBackRow targets and for the resistance
        /// roll, and CreatedBuffAddAction reads its quest bonus.
        /// </summary>
        protected BattleManager battleManager;

        /// <summary>
        /// Affects only buffs created after the call; CreateBuff assigns the manager at creation
        /// time, so existing buffs keep the one they were given.
        /// </summary>
        public void SetBattleManager(BattleManager battleManager)
        {
            this.battleManager = battleManager;
        }

        public static BuffFactory GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Returns a new object on every call with nothing pooled or cached, which AddBuffTo relies
        /// on when it makes a separate copy for each receiver and for each playback record.
        /// </summary>
        public Buff CreateBuff(BuffType buffType)
        {
            Buff buff = null;
            // Each case label maps to one concrete class. Several class names differ from their
            // enum member, for example SetHpToFixedRatio creates B98SetHpTo, SaveDamage creates
            // B124SaveDamagesAndGiveBackToEnemies and MisLead creates B113MissLead, so trace a
            // type by its case label rather than by class name.
            switch (buffType)
            {
                case BuffType.AttUpPercent:
                    buff = new B01AttUpPercent();
                    break;
                case BuffType.AttUpAbs:
                    buff = new B02AttUpAbs();
                    break;
                case BuffType.DefUpPercent:
                    buff = new B03DefUpPercent();
                    break;
                case BuffType.DefUpAbs:
                    buff = new B04DefUpAbs();
                    break;
                case BuffType.MagAttUpPercent:
                    buff = new B05MagAttUpPercent();
                    break;
                case BuffType.MagAttUpAbs:
                    buff = new B06MagAttUpAbs();
                    break;
                case BuffType.MagDefUpPercent:
                    buff = new B07MagDefUpPercent();
                    break;
                case BuffType.MagDefUpAbs:
                    buff = new B08MagDefUpAbs();
                    break;
                case BuffType.SpeedUpPercent:
                    buff = new B09SpeedUpPercent();
                    break;
                case BuffType.SpeedUpAbs:
                    buff = new B10SpeedUpAbs();
                    break;
                case BuffType.AttDownPercent:
                    buff = new B11AttDownPercent();
                    break;
                case BuffType.AttDownAbs:
                    buff = new B12AttDownAbs();
                    break;
                case BuffType.DefDownPercent:
                    buff = new B13DefDownPercent();
                    break;
                case BuffType.DefDownAbs:
                    buff = new B14DefDownAbs();
                    break;
                case BuffType.MagAttDownPercent:
                    buff = new B15MagAttDownPercent();
                    break;
                case BuffType.MagAttDownAbs:
                    buff = new B16MagAttDownAbs();
                    break;
                case BuffType.MagDefDownPercent:
                    buff = new B17MagDefDownPercent();
                    break;
                case BuffType.MagDefDownAbs:
                    buff = new B18MagDefDownAbs();
                    break;
                case BuffType.SpeedDownPercent:
                    buff = new B19SpeedDownPercent();
                    break;
                case BuffType.SpeedDownAbs:
                    buff = new B20SpeedDownAbs();
                    break;
                case BuffType.CriticalUp:
                    buff = new B21CriticalUp();
                    break;
                case BuffType.DodgeUp:
                    buff = new B22DodgeUp();
                    break;
                case BuffType.RecoveryUp:
                    buff = new B24RecoveryUp();
                    break;
                case BuffType.ClearAbnormalBuff:
                    buff = new B27ClearAbnormalBuff();
                    break;
                case BuffType.ResistAbnormalBuff:
                    buff = new B30ResistAbnormalBuff();
                    break;
                case BuffType.Posion:
                    buff = new B34Posion();
                    break;
                case BuffType.Burn:
                    buff = new B35Burn();
                    break;
                // Stone is also handled in AddBuffTo: once applied it strips other non-permanent
                // abnormal buffs and MisLead from the receiver, and while held it blocks new
                // abnormal buffs.
                case BuffType.Stone:
                    buff = new B36Stone();
                    break;
                case BuffType.Freeze:
                    buff = new B37Freeze();
                    break;
                case BuffType.Sleep:
                    buff = new B38Sleep();
                    break;
                case BuffType.Dizzy:
                    buff = new B39Dizzy();
                    break;
                case BuffType.Blind:
                    buff = new B40Blind();
                    break;
                case BuffType.Chaos:
                    buff = new B41Chaos();
                    break;
                case BuffType.DrainHPByDamagePercent:
                    buff = new B42DrainHPByDamagePercent();
                    break;
                case BuffType.RecoverHPAfterAction:
                    buff = new B43RecoverHPAfterAction();
                    break;
                case BuffType.RecoverMPAfterAction:
                    buff = new B44RecoverMPAfterAction();
                    break;
                case BuffType.DrainMP:
                    buff = new B45DrainMP();
                    break;
                case BuffType.SleepNightmare:
                    buff = new B46SleepNightmare();
                    break;
                case BuffType.AttackNow:
                    buff = new B47AttackNow();
                    break;
                case BuffType.Transformer:
                    buff = new B48Transformer();
                    break;
                case BuffType.BurnMP:
                    buff = new B49BurnMP();
                    break;
                case BuffType.FireResist:
                    buff = new B50FireResist();
                    break;
                case BuffType.WaterResist:
                    buff = new B51WaterResist();
                    break;
                case BuffType.EarthResist:
                    buff = new B52EarthResist();
                    break;
                case BuffType.WindResist:
                    buff = new B53WindResist();
                    break;
                case BuffType.LightResist:
                    buff = new B54LightResist();
                    break;
                case BuffType.DarkResist:
                    buff = new B55DarkResist();
                    break;
                case BuffType.CopyDebuffToTheOneBehind:
                    buff = new B56CopyDebuffToTheOneBehind();
                    break;
                case BuffType.NoDodge:
                    buff = new B57NoDodge();
                    break;
                case BuffType.Curse:
                    buff = new B58Curse();
                    break;
                case BuffType.NormalAttackOnly:
                    buff = new B59NormalAttackOnly();
                    break;
                case BuffType.HPBomb:
                    buff = new B60HPBomb();
                    break;
                case BuffType.DamageUseAllMp:
                    buff = new B61DamageUseAllMp();
                    break;
                case BuffType.DamageSecondShot:
                    buff = new B62DamageSecondShot();
                    break;
                case BuffType.DamageMoreBaseOnTargetMP:
                    buff = new B63DamageMoreBaseOnTargetMP();
                    break;
                case BuffType.BeDamagedAfterActionBaseOnSpeed:
                    buff = new B64BeDamagedAfterActionBaseOnSpeed();
                    break;
                case BuffType.DamageHP:
                    buff = new B65DamageHP();
                    break;
                case BuffType.AccuracyDown:
                    buff = new B66AccuracyDown();
                    break;
                case BuffType.ClearNBuff:
                    buff = new B67ClearNBuff();
                    break;
                case BuffType.ClearNDebuff:
                    buff = new B68ClearNDebuff();
                    break;
                // Invincible is checked in AddBuffTo before any debuff or abnormal buff is
                // applied, and its own result is recorded in place of the blocked buff.
                case BuffType.Invincible:
                    buff = new B69Invincible();
                    break;
                case BuffType.ClearBurn:
                    buff = new B70ClearBurn();
                    break;
                case BuffType.SpeedToZero:
                    buff = new B71SpeedToZero();
                    break;
                case BuffType.RandomAllySecondAttack:
                    buff = new B72RandomAllySecondAttack();
                    break;
                case BuffType.RecoverHPNow:
                    buff = new B73RecoverHPNow();
                    break;
                case BuffType.DamageMoreIfTargetHpNotSoMuch:
                    buff = new B74DamageMoreIfTargetHpNotSoMuch();
                    break;
                case BuffType.CostExtraMP:
                    buff = new B75CostExtraMP();
                    break;
                case BuffType.RandomSpecialStatus:
                    buff = new B76RandomSpecialStatus();
                    break;
                case BuffType.BeHealedForbiden:
                    buff = new B77BeHealedForbiden();
                    break;
                case BuffType.RecoverMPNow:
                    buff = new B78RecoverMPNow();
                    break;
                case BuffType.ProtectShield:
                    buff = new B79ProtectShield();
                    break;
                case BuffType.WeakenHeal:
                    buff = new B80WeakenHeal();
                    break;
                case BuffType.ReturnMP:
                    buff = new B81ReturnMP();
                    break;
                case BuffType.BiteSelf:
                    buff = new B82BiteSelf();
                    break;
                case BuffType.LessMpRecover:
                    buff = new B83LessMpRecover();
                    break;
                case BuffType.MoveAgain:
                    buff = new B87MoveAgain();
                    break;
                case BuffType.ReduceMpNow:
                    buff = new B88ReduceMpNow();
                    break;
                case BuffType.AttackerPhysicalDamageAdded:
                    buff = new B89AttackerPhysicalDamageAdded();
                    break;
                case BuffType.AttackerMagicDamageAdded:
                    buff = new B90AttackerMagicDamageAdded();
                    break;
                case BuffType.DefenderPhysicalDamageReduce:
                    buff = new B91DefenderPhysicalDamageReduce();
                    break;
                case BuffType.DefenderMagicDamageReduce:
                    buff = new B92DefenderMagicDamageReduce();
                    break;
                case BuffType.AttackerPhysicalDamageLess:
                    buff = new B93AttackerPhysicalDamageLess();
                    break;
                case BuffType.AttackerMagicDamageLess:
                    buff = new B94AttackerMagicDamageLess();
                    break;
                case BuffType.DefenderPhysicalDamagedMore:
                    buff = new B95DefenderPhysicalDamagedMore();
                    break;
                case BuffType.DefenderMagicDamagedMore:
                    buff = new B96DefenderMagicDamagedMore();
                    break;
                case BuffType.DrainHpAbility:
                    buff = new B97DrainHpAbility();
                    break;
                case BuffType.SetHpToFixedRatio:
                    // The enum member and class name differ here; SetHpToFixedRatio is served by
                    // B98SetHpTo.
                    buff = new B98SetHpTo();
                    break;
                case BuffType.SpeedDown:
                    buff = new B99SpeedDown();
                    break;
                case BuffType.SpeedUpOverlay:
                    buff = new B107SpeedUp();
                    break;
                case BuffType.HolyShield:
                    buff = new B108HolyShield();
                    break;
                case BuffType.Giant:
                    buff = new B111Giant();
                    break;
                case BuffType.MisLead:
                    buff = new B113MissLead();
                    break;
                case BuffType.GuardAlly:
                    // GuardAlly creates B114Guard, while the separate Guard member further down
                    // creates P1020Guard; the two are different types with different classes.
                    buff = new B114Guard();
                    break;
                case BuffType.BeGuarded:
                    buff = new B115BeGuarded();
                    break;
                case BuffType.DarkShield:
                    buff = new B116DarkShield();
                    break;
                case BuffType.DropStoneToWell:
                    buff = new B117DropStoneToWell();
                    break;
                case BuffType.SaveDamage:
                    buff = new B124SaveDamagesAndGiveBackToEnemies();
                    break;
                case BuffType.SummonServant:
                    buff = new B125SummonServant();
                    break;
                case BuffType.BoomSelf:
                    buff = new B126BoomSelf();
                    break;
                // DrainMp129 and DrainMP are separate enum members with separate classes,
                // B129DrainMp and B45DrainMP.
                case BuffType.DrainMp129:
                    buff = new B129DrainMp();
                    break;
                case BuffType.DamageByDefOrResistence:
                    buff = new B131DamageByDefOrResistence();
                    break;
                case BuffType.SecondDamageByCondition:
                    buff = new B143SecondDamage();
                    break;
                case BuffType.Taunt:
                    buff = new B501Taunt();
                    break;
                // MagicPhysicalShiled and CurseDead both use a B502 class prefix but create
                // different classes.
                case BuffType.MagicPhysicalShiled:
                    buff = new B502MagicPhysicalShiled();
                    break;
                case BuffType.CurseDead:
                    buff = new B502CurseDead();
                    break;
				// From here the classes carry X and P prefixes instead of B; the factory treats
				// them no differently and gives them the same setup after the switch.
				case BuffType.AttributeRecoveryEveryTurnStart:
					buff = new X19000AttributeRecoveryEveryTurnStart();
					break;
				case BuffType.AttributeRecoveryEveryTurnEnd:
					buff = new X19001AttributeRecoveryEveryTurnEnd();
					break;
	            case BuffType.HitBack:
		            buff = new P1001HitBack();
		            break;
	            case BuffType.ChaseAttack:
		            buff = new P1002ChaseAttack();
		            break;
	            case BuffType.AttackUpByTurnUp:
		            buff = new P1003AttackUpByTurnUp();
		            break;
	            case BuffType.AttackDefenceUpByHpDown:
		            buff = new P1004AttackDefenceUpByHpDown();
		            break;
	            case BuffType.CriticalUpBySpeedHigherThanTarget:
		            buff = new P1005CriticalUpBySpeedHigherThanTarget();
		            break;
	            case BuffType.DamageAcceptDownBySpeedLowerThanAttacker:
		            buff = new P1006DamageAcceptDownBySpeedLowerThanAttacker();
		            break;
	            case BuffType.SpeedUpWhenBeHit:
		            buff = new P1007SpeedUpWhenBeHit();
		            break;
	            case BuffType.ThornHurtTarget:
		            buff = new P1008ThornHurtTarget();
		            break;
	            case BuffType.TauntWhenTurnStart:
		            buff = new P1009TauntWhenTurnStart();
		            break;
	            case BuffType.Charm:
		            buff = new P1010Charm();
		            break;
	            case BuffType.LeaderShip:
		            buff = new P1011LeaderShip();
		            break;
	            case BuffType.DemonsKiller:
		            buff = new P1012DemonsKiller();
		            break;
	            case BuffType.DeityKiller:
		            buff = new P1013DeityKiller();
		            break;
	            case BuffType.HumanKiller:
		            buff = new P1014HumanKiller();
		            break;
	            case BuffType.ElfKiller:
		            buff = new P1015ElfKiller();
		            break;
	            case BuffType.DragonKiller:
		            buff = new P1016DragonKiller();
		            break;
	            case BuffType.MythicalAnimalsKiller:
		            buff = new P1017MythicalAnimalsKiller();
		            break;
	            case BuffType.FirstHand:
		            buff = new P1018FirstHand();
		            break;
	            case BuffType.GoodLuck:
		            buff = new P1019GoodLuck();
		            break;
	            case BuffType.Guard:
		            buff = new P1020Guard();
		            break;
	            case BuffType.Cure:
		            buff = new P1021Cure();
		            break;
	            case BuffType.Steal:
		            buff = new P1022Steal();
		            break;
	            case BuffType.Fury:
		            buff = new P1023Fury();
		            break;
	            case BuffType.SeeThrough:
		            buff = new P1024SeeThrough();
		            break;
	            case BuffType.SlowTheAttacker:
		            buff = new P1025SlowTheAttacker();
		            break;
	            case BuffType.MPRecovery:
		            buff = new P1026MPRecovery();
		            break;
	            // One of the four protective buffs AddBuffTo checks when blocking an abnormal
	            // buff; when it is credited for a block, the result is marked as passive-skill
	            // generated.
	            case BuffType.ResistAbnormalBuffPermernent:
		            buff = new P1027ResistAbnormalBuffPermernent();
		            break;
	            case BuffType.AccuracyUp:
		            buff = new P1028AccuracyUp();
		            break;
	            case BuffType.MpCostLess:
		            buff = new P1029MpCostLess();
		            break;
	            case BuffType.SnakeHair:
		            buff = new P1030SnakeHair();
		            break;
	            case BuffType.Horrible:
		            buff = new P1031Horrible();
		            break;
	            case BuffType.Purify:
		            buff = new P1032Purify();
		            break;
	            case BuffType.WipoffBuff:
		            buff = new P1033WipoffBuff();
		            break;
	            case BuffType.PosionTheAttacker:
		            buff = new P1034PosionTheAttacker();
		            break;
	            case BuffType.AttackUpWhenMoveFirst:
		            buff = new P1035AttackUpWhenMoveFirst();
		            break;
	            case BuffType.AttackUpWhenMoveLast:
		            buff = new P1036AttackUpWhenMoveLast();
		            break;
	            case BuffType.BurnTheAttacker:
		            buff = new P1037BurnTheAttacker();
		            break;
	            case BuffType.Mutations:
		            buff = new P1038Mutations();
		            break;
	            case BuffType.NoElementalRestriction:
		            buff = new P1039NoElementalRestriction();
		            break;
	            case BuffType.TheSniper:
		            buff = new P1040TheSniper();
		            break;
	            case BuffType.AnotherAttack:
		            buff = new P1041AnotherAttack();
		            break;
	            case BuffType.StrongShieldProtectBehind:
		            buff = new P1042StrongShieldProtectBehind();
		            break;
	            case BuffType.LuckyOnePointHpLeftWhenDying:
		            buff = new P1043LuckyOnePointHpLeftWhenDying();
		            break;
	            case BuffType.DieTogether:
		            buff = new P1044DieTogether();
		            break;
	            case BuffType.JointAttack:
		            buff = new P1045JointAttack();
		            break;
	            case BuffType.Flying:
		            buff = new P1046Flying();
		            break;
	            case BuffType.AttackDefenceUpWhenKillsSomeone:
		            buff = new P1047AttackDefenceUpWhenKillsSomeone();
		            break;
	            case BuffType.AttackDefenceUpWhenAliesDie:
		            buff = new P1048AttackDefenceUpWhenAliesDie();
		            break;
	            case BuffType.ReboundTheLongRangeDamage:
		            buff = new P1049ReboundTheLongRangeDamage();
		            break;
	            case BuffType.ShareDamageToAlies:
		            buff = new P1050ShareDamageToAlies();
		            break;
	            case BuffType.AttackDefenceUpWhenInDebuff:
		            buff = new P1051AttackDefenceUpWhenInDebuff();
		            break;
	            case BuffType.WithoutAMiss:
		            buff = new P1052WithoutAMiss();
		            break;
	            case BuffType.FireBody:
		            buff = new P1053FireBody();
		            break;
	            case BuffType.WaterBody:
		            buff = new P1054WaterBody();
		            break;
	            case BuffType.EarthBody:
		            buff = new P1055EarthBody();
		            break;
	            case BuffType.AirBody:
		            buff = new P1056AirBody();
		            break;
	            case BuffType.LightBody:
		            buff = new P1057LightBody();
		            break;
	            case BuffType.DarkBody:
		            buff = new P1058DarkBody();
		            break;
	            case BuffType.HolyBody:
		            buff = new P1059HolyBody();
		            break;
	            case BuffType.Criticals:
		            buff = new P1060Criticals();
		            break;
	            case BuffType.PassiveDodgeUp:
		            buff = new P1061PassiveDodgeUp();
		            break;
	            case BuffType.DodgeUpWhenAtSides:
		            buff = new P1062DodgeUpWhenAtSides();
		            break;
	            case BuffType.DefenceUpWhenInTheMiddle:
		            buff = new P1063DefenceUpWhenInTheMiddle();
		            break;
	            case BuffType.Reborn:
		            buff = new P1064Reborn();
		            break;
	            case BuffType.Genius:
		            buff = new P1065Genius();
		            break;
	            case BuffType.DeEnemiesByTurnUp:
		            buff = new P1066DeEnemiesByTurnUp();
		            break;
	            case BuffType.MagicShield:
		            buff = new P1067MagicShield();
		            break;
	            // AddBuffTo looks this type up on a receiver that has just been given an abnormal
	            // buff and, when found, applies a copy of that buff back to its creator.
	            case BuffType.ReflectAbNormalStatus:
		            buff = new P1068ReflectAbNormalStatus();
		            break;
	            case BuffType.DefenceUpWhenBeAttacked:
		            buff = new P1069DefenceUpWhenBeAttacked();
		            break;
	            case BuffType.AttackUpWhenBeAttacked:
		            buff = new P1070AttackUpWhenBeAttacked();
		            break;
	            case BuffType.RecoverHPMPWhenMakeAnKilling:
		            buff = new P1071RecoverHPMPWhenMakeAnKilling();
		            break;
	            case BuffType.BetterRecover:
		            buff = new P1072BetterRecover();
		            break;
	            case BuffType.EnhanceTheOneInFrontOfMe:
		            buff = new P1073EnhanceTheOneInFrontOfMe();
		            break;
	            case BuffType.RecoverHPAfterOneBattleSection:
		            buff = new P1074RecoverHPAfterOneBattleSection();
		            break;
	            case BuffType.EnhanceSelfIfOnlyOneInARow:
		            buff = new P1075EnhanceSelfIfOnlyOneInARow();
		            break;
	            case BuffType.MoreMPInitials:
		            buff = new P1076MoreMPInitials();
		            break;
	            case BuffType.DamageUpWhenTargetIsWeaker:
		            buff = new P1077DamageUpWhenTargetIsWeaker();
		            break;
	            case BuffType.DamageUpWhenTargetIsStronger:
		            buff = new P1078DamageUpWhenTargetIsStronger();
		            break;
	            case BuffType.PosionThemAllWhenBeKilled:
		            buff = new P1079PosionThemAllWhenBeKilled();
		            break;
	            case BuffType.PassiveAttackUp:
		            buff = new P1080PassiveAttackUp();
		            break;
	            case BuffType.PassiveDefenceUp:
		            buff = new P1081PassiveDefenceUp();
		            break;
	            case BuffType.PassiveSpeedUp:
		            buff = new P1082PassiveSpeedUp();
		            break;
	            case BuffType.DisableHisPassiveSkillsWhenHitHim:
		            buff = new P1084DisableHisPassiveSkillsWhenHitHim();
		            break;
	            case BuffType.DrainHPWhenDoNormalAttack:
		            buff = new P1085DrainHPWhenDoNormalAttack();
		            break;
	            case BuffType.EnhanceMaxHPOnLeftAndRight:
		            buff = new P1086EnhanceMaxHPOnLeftAndRight();
		            break;
	            case BuffType.AttackUpWhenAllieDies:
		            buff = new P1087AttackUpWhenAllieDies();
		            break;
	            case BuffType.AllAllisAttackUpForFirst3Turns:
		            buff = new P1088AllAllisAttackUpForFirst3Turns();
		            break;
	            case BuffType.AttackUpForFirst3Turns:
		            buff = new P1089AttackUpForFirst3Turns();
		            break;
	            case BuffType.Pierce:
		            buff = new P1090Pierce();
		            break;
	            case BuffType.EnhanceMaxHPWhenInFirstRow:
		            buff = new P1091EnhanceMaxHPWhenInFirstRow();
		            break;
	            case BuffType.AttackUpWhenEnemiesMoreThanUs:
		            buff = new P1092AttackUpWhenEnemiesMoreThanUs();
		            break;
	            case BuffType.ImmuneMagicAttack:
		            buff = new P1093ImmuneMagicAttack();
		            break;
	            case BuffType.ImmunePhysicalAttack:
		            buff = new P1094ImmunePhysicalAttack();
		            break;
	            case BuffType.HitBackNormalAttack:
		            buff = new P1095HitBackNormalAttack();
		            break;
	            case BuffType.ExplodeWhenDies:
		            buff = new P1096ExplodeWhenDies();
		            break;
	            case BuffType.MPRecoverUpWhenEnemiesFewer:
		            buff = new P1097MPRecoverUpWhenEnemiesFewer();
		            break;
	            case BuffType.HitbackWhenAlliesInTheRowBeHit:
		            buff = new P1099HitbackWhenAlliesInTheRowBeHit();
		            break;
	            case BuffType.DamageMoreWhenTargetHPIsFull:
		            buff = new P1100DamageMoreWhenTargetHPIsFull();
		            break;
	            case BuffType.DamageLessWhenBeHitIfAllyInFrontOfMe:
		            buff = new P1101DamageLessWhenBeHitIfAllyInFrontOfMe();
		            break;
	            case BuffType.TauntWhenMadeAnAttack:
		            buff = new P1103TauntWhenMadeAnAttack();
		            break;
	            case BuffType.DoubleShields:
		            buff = new P1104DoubleShields();
		            break;
	            case BuffType.RecoverMPWhenMadeNormalAttack:
		            buff = new P1105RecoverMPWhenMadeNormalAttack();
		            break;
	            case BuffType.WeakenHealAfterAttack:
		            buff = new P1107WeakenHealAfterAttack();
		            break;
	            case BuffType.ClearOneDebuffBeforeAction:
		            buff = new P1108ClearDebuffBeforeAction();
		            break;
	            case BuffType.CostLessMpTheSameRowAlly:
		            buff = new P1109CostLessMpTheSameRowAlly();
		            break;
	            case BuffType.DamageMoreOnAbnormals:
		            buff = new P1110DamageMoreOnAbnormals();
		            break;
	            case BuffType.ShareDamageWithSameRowAlly:
		            buff = new P1113ShareDamageWithSameRowAlly();
		            break;
	            case BuffType.RecoverMPWhenAllyBeKilled:
		            buff = new P1116RecoverMPWhenAllyBeKilled();
		            break;
	            case BuffType.MagicDamageLessOnSameRowAlly:
		            buff = new P1121MagicDamageLessOnSameRowAlly();
		            break;
	            case BuffType.DamageUpByTurnFromSameRowAlly:
		            buff = new P1122DamageUpByTurnFromSameRowAlly();
		            break;
	            case BuffType.HumanDefencUpAllAllies:
		            buff = new P1125HumanDefencUpAllAllies();
		            break;
	            case BuffType.MakeTargetDamageLessThisTurnAfterAttackIt:
		            buff = new P1132MakeTargetDamageLessThisTurnAfterAttackIt();
		            break;
	            case BuffType.ShieldOneMoreTurnAfterNormalAttack:
		            buff = new P1136ShieldOneMoreTurnAfterNormalAttack();
		            break;
	            case BuffType.RecoverAllyHPAfterSkillOnHim:
		            buff = new P1137RecoverAllyHPAfterSkillOnHim();
		            break;
	            case BuffType.RecoverAllyMPAfterSkillOnHim:
		            buff = new P1138RecoverAllyMPAfterSkillOnHim();
		            break;
	            case BuffType.AlliesAttackUpWhoMoveAfterSelf:
		            buff = new P1140AlliesAttackUpWhoMoveAfterSelf();
		            break;
	            case BuffType.MoreHP:
		            buff = new P1143MoreHP();
		            break;
	            case BuffType.GetHPShieldAfterBeSingleAttacked:
		            buff = new P1144GetHPShieldAfterBeSingleAttacked();
		            break;
	            case BuffType.DamageMoreOnWhoMpIsLow:
		            buff = new P1146DamageMoreOnWhoMpIsLow();
		            break;
	            case BuffType.DamageMoreOnWhoIsBurning:
		            buff = new P1148DamageMoreOnWhoIsBurning();
		            break;
	            case BuffType.HealMoreWhenAllyHPIsLow:
		            buff = new P1150HealMoreWhenAllyHPIsLow();
		            break;
	            case BuffType.CostLessMpWhenHPIsLow:
		            buff = new P1153CostLessMpWhenHPIsLow();
		            break;
	            case BuffType.GetHealedMore:
		            buff = new P1155GetHealedMore();
		            break;
	            case BuffType.DamageMoreOnEnemyNotMovedYet:
		            buff = new P1156DamageMoreOnEnemyNotMovedYet();
		            break;
	            case BuffType.PysicalDamagedLessOnNeibours:
		            buff = new P1158PysicalDamagedLessOnNeibours();
		            break;
	            case BuffType.RandomAllyAttackUpWhenBeSingleAttacked:
		            buff = new P1159RandomAllyAttackUpWhenBeSingleAttacked();
		            break;
	            case BuffType.DamageMoreOnSleepings:
		            buff = new P1160DamageMoreOnSleepings();
		            break;
	            case BuffType.AllyGetShieldWhenBeHealed:
		            buff = new P1161AllyGetShieldWhenBeHealed();
		            break;
	            case BuffType.AttackUpWhenAbnormalsGone:
		            buff = new P1162AttackUpWhenAbnormalsGone();
		            break;
	            case BuffType.FireDefence:
		            buff = new P1164FireDefence();
		            break;
	            case BuffType.SpeedUpAll:
		            buff = new P1165SpeedUpAll();
		            break;
	            case BuffType.DamageAllWhenBattleStart:
		            buff = new P1166DamageAllWhenBattleStart();
		            break;
	            case BuffType.DamageMoreOnInteLowThanSelf:
		            buff = new P1167DamageMoreOnInteLowThanSelf();
		            break;
	            case BuffType.DamageMoreOnMale:
		            buff = new P1168DamageMoreOnMale();
		            break;
	            case BuffType.DrainMpWhenAttack:
		            buff = new P1169DrainMpWhenAttack();
		            break;
	            case BuffType.CriticalDamageMoreAndBeDamagedMore:
		            buff = new P1170CriticalDamageMoreAndBeDamagedMore();
		            break;
	            case BuffType.FireAlliesDamageMore:
		            buff = new P1171FireAlliesDamageMore();
		            break;
	            case BuffType.WaterAlliesDamagedLess:
		            buff = new P1172WaterAlliesDamagedLess();
		            break;
	            case BuffType.EarthAlliesCriticalUp:
		            buff = new P1173EarthAlliesCriticalUp();
		            break;
	            case BuffType.WindAlliesDodgeUp:
		            buff = new P1174WindAlliesDodgeUp();
		            break;
	            case BuffType.DamageUpWhenDodge:
		            buff = new P1175DamageUpWhenDodge();
		            break;
	            case BuffType.DamageMoreOnEnemyWhoHpHigh:
		            buff = new P1176DamageMoreOnWhoHpHigh();
		            break;
	            case BuffType.DoubleDamageForWaterBoss:
		            buff = new P1177DoubleDamageForWaterBoss();
		            break;
	            case BuffType.ColdTheEnemyWhenBeHit:
		            buff = new P1178ColdTheEnemyWhenBeHit();
		            break;
	            case BuffType.RaiseFellowsEverySixTurn:
		            buff = new P1179RaiseFellowsEverySixTurn();
		            break;
	            case BuffType.ImmuneDebuffAndEnhanceAttack:
		            // Also checked by AddBuffTo as a blocker of abnormal buffs, and, like
		            // ResistAbnormalBuffPermernent, reported as passive-skill generated when it
		            // blocks one.
		            buff = new P1180ImmuneDebuffAndEnhanceAttack();
		            break;
	            case BuffType.EnhanceWaterAllies:
		            buff = new P1181EnhanceWaterAllies();
		            break;
	            case BuffType.AllDownResistenceWhenDies:
		            buff = new P1182AllDownResistenceWhenDies();
		            break;
	            case BuffType.DrainDefenceAndAttackUp:
		            buff = new P1183DrainDefenceAndAttackUp();
		            break;
	            case BuffType.LifeLink:
		            buff = new P1184LifeLink();
		            break;
	            case BuffType.AttackUpAndCriticalHitMoreEnemy:
		            buff = new P1185AttackUpAndCriticalHitMoreEnemy();
		            break;
	            case BuffType.AttributeUpByTeamTalent:
		            buff = new P1186AttributeUpByTeamTalent();
		            break;
	            case BuffType.BePhysicalDamagedLess:
		            buff = new P1187BePhysicalDamagedLess();
		            break;
	            case BuffType.SpeedSlowDownAllEnemies:
		            buff = new P1188SpeedSlowDownAllEnemies();
		            break;
	            case BuffType.BeMagicalDamagedLess:
		            buff = new P1189BeMagicalDamagedLess();
		            break;
	            case BuffType.OneMoreActionWhenMadeAKill:
		            buff = new P1190OneMoreActionWhenMadeAKill();
		            break;
	            case BuffType.DodgeUpAndMakeDamageWhenDodge:
		            buff = new P1191DodgeUpAndMakeDamageWhenDodge();
		            break;
	            case BuffType.NoMissAndMakeExtraDamage:
		            buff = new P1192NoMissAndMakeExtraDamage();
		            break;
	            case BuffType.HpRecoverMaxAndDeadOneTurnLaterWhenAllyDead:
		            buff = new P1193HpRecoverMaxAndDeadOneTurnLaterWhenAllyDead();
		            break;
	            case BuffType.NormalAttackDamageLess:
		            buff = new P1194NormalAttackDamageLess();
		            break;
	            case BuffType.SummonSkeletonWhenAlliesDead:
		            buff = new P1196SummonSkeletonWhenAlliesDead();
		            break;
	            case BuffType.MpRecoverWhenSkeletonAllieDies:
		            buff = new P1197MpRecoverWhenSkeletonAllieDies();
		            break;
	            case BuffType.AttackUpWhenExistSkeletonAllies:
		            buff = new P1198AttackUpWhenExistSkeletonAllies();
		            break;
	            case BuffType.AttackUpInBackRow:
		            buff = new P1199AttackUpInBackRow();
		            break;
	            case BuffType.AttackUpWhenHealthyAndDamageDownWhenUnhealthy:
		            buff = new P1200AttackUpWhenHealthyAndDamageDownWhenUnhealthy();
		            break;
	            case BuffType.HpRateHighestAllyBeHitWhenAoe:
		            buff = new P1201HpRateHighestAllyBeHitWhenAoe();
		            break;
	            case BuffType.RandomAllyAttackUpWhenTurnStart:
		            buff = new P1202RandomAllyAttackUpWhenTurnStart();
		            break;
	            case BuffType.RandomAllyDefenceAndResistanceUpWhenTurnStart:
		            buff = new P1203RandomAllyDefenceAndResistanceUpWhenTurnStart();
		            break;
	            case BuffType.RandomAllyRecoverMpWhenTurnStart:
		            buff = new P1204RandomAllyRecoverMpWhenTurnStart();
		            break;
	            case BuffType.SameRowAlliesAttackRecoverHp:
		            buff = new P1205SameRowAlliesAttackRecoverHp();
		            break;
	            case BuffType.MoveAgainWhenElementRestrain:
		            buff = new P1206MoveAgainWhenElementRestrain();
		            break;
	            // Any type without a case, including a newly added enum member, gets the base Buff
	            // class rather than a dedicated subclass, so a new BuffType with its own class
	            // needs a case here before that class is ever constructed.
	            default:
		            buff = new Buff();
		            break;
            }

            // Assigned after the switch so every path, including the default base Buff, carries
            // the requested type; any value a constructor set is overwritten.
            buff.buffType = buffType;
            // With no manager the buff keeps its default buffSequenceID and no manager link, and
            // no counter advances.
            if (battleManager != null)
            {
                buff.battleManager = battleManager;
                // Post-increment: the buff takes the current counter value and the manager's
                // counter moves on, so with the counter at 41 this buff is numbered 41 and the
                // next one 42. AddBuffTo creates extra buffs for per-receiver copies and playback
                // records, and each of those consumes a number too.
                buff.buffSequenceID = battleManager.buffSequenceID++;
            }

            // The row is looked up by the integer value of the enum. When no row exists, the
            // effect and tip fields keep whatever the constructor gave them.
            g.txt.TXTFactory.TXTbuff_type typeTable = BuffTypeReader.GetInstance().GetTable((int)buffType);
            if (typeTable != null)
            {
                // buffEffect is read again in AddBuffTo, where it decides whether an older buff of
                // the same type survives when a new one arrives.
                buff.effectType = typeTable.effect_type;
                buff.buffEffect = typeTable.buff_effect;
                buff.buffTipApp = typeTable.work;
                buff.buffTipGen = typeTable.gen;
                buff.buffTipRemove = typeTable.dis;
            }
            return buff;
        }

        /// <summary>
        /// Scales a buff's buffRangeValue, buffPercentValue or both in place for the skill level.
        /// The stored value is treated as the level-1 value, so a level-n skill applies n - 1
        /// steps, and a level of 1 or lower leaves the buff untouched.
        /// </summary>
        public void UpgradeBuff(g.txt.TXTFactory.TXTbuff buffTable, Buff buff, int skillLv)
        {
            if (skillLv > 1)
            {
                // upgrade_row picks the field: 1 scales only buffRangeValue, 2 only
                // buffPercentValue, and 3 both; any other value changes neither. An increase code
                // other than 1 or 2 also leaves the chosen field as it is.
                if (buffTable.upgrade_row == 1 || buffTable.upgrade_row == 3)
                {
                    if (buffTable.increase == 1)    //加法
                    {
                        // Linear growth: a base of 100 with upgrade_value 20 at skill level 4
                        // gives 100 + 20 * 3 = 160. A negative upgrade_value shrinks the value by
                        // the same rule.
                        buff.buffRangeValue += buffTable.upgrade_value * (skillLv - 1);
                    }
                    else if (buffTable.increase == 2)   //乘法 
                    {
                        // The work is done in fix64 and truncated to int only once at the end, so
                        // fractions are carried between steps instead of being dropped each time.
                        fix64 percent = buff.buffRangeValue;
                        for (int i = 0; i < skillLv - 1; i++) {
                            // Each step multiplies by upgrade_value / 10000, so 10000 leaves the
                            // value unchanged. A base of 500 with upgrade_value 11000 at level 3
                            // goes 500 -> 550 -> 605 and is stored as 605.
                            percent = percent * buffTable.upgrade_value / 10000;
                        }
                        buff.buffRangeValue = (int)percent;
                    }
                }
                if (buffTable.upgrade_row == 2 || buffTable.upgrade_row == 3)
                {
                    if (buffTable.increase == 1)    //加法
                    {
                        buff.buffPercentValue += buffTable.upgrade_value * (skillLv - 1);
                    }
                    else if (buffTable.increase == 2)   //乘法
                    {
                        // Same compound rule as for buffRangeValue; a base of 2000 with
                        // upgrade_value 9000 at level 3 goes 2000 -> 1800 -> 1620.
                        fix64 percent = buff.buffPercentValue;
                        for (int i = 0; i < skillLv - 1; i++)
                        {
                            percent = percent * buffTable.upgrade_value / 10000;
                        }
                        buff.buffPercentValue = (int)percent;
                    }
                }
            }
        }

        /// <summary>
        /// Applies buff, created by c1 during an action aimed at c2, to every receiver its
        /// BuffTarget selects. The passed buff acts as a template: each receiver gets its own fresh
        /// copy, and the template itself is written only for skillTarget and selfBuffJustAdded. cr
        /// supplies critical-hit state and damage, ar and turn receive the playback records, and
        /// timeType chooses which of their lists each record goes to. CreatedBuffAddAction
        /// tolerates a null cr, but the CriticalHitTarget branch reads it directly.
        /// </summary>
        public void AddBuffTo(Character c1, Character c2, Buff buff, CharacterResult cr, ActionResult ar, Turn turn, BuffTimeType timeType)
        {
            Debug.Log("AddBuffTo");
            // Receivers are collected first and handled one by one in the loop below; a branch may
            // add none, for example NeighborOfSelectedTarget when c2 has no neighbours, and then
            // nothing else happens.
            List<Character> cList = new List<Character>();
            Character buffThirdTarget = null;
            // Stored on the template whichever receivers are chosen below, so it names c2 even
            // when the buff lands on c1 or on allies.
            buff.skillTarget = c2;
            if (buff.buffTarget == BuffTarget.Self)
            {
                cList.Add(c1);
            }
            else if (buff.buffTarget == BuffTarget.SelectedTarget)
            {
                cList.Add(c2);
            }
            else if (buff.buffTarget == BuffTarget.CriticalHitTarget)
            {
                // Only a critical hit passes the buff on; otherwise the whole method returns at
                // once, with no receiver and no record.
                if (cr.isCriticalHit)
                {
                    cList.Add(c2);
                }
                else {
                    return;
                }
            }
			else if (buff.buffTarget == BuffTarget.HitTarget)
			{
				cList.Add(c2);
			}
            else if (buff.buffTarget == BuffTarget.MinHpAlly)
            {
                // The manager chooses the ally from c1's position, so the receiver need not be c2.
                cList.Add(battleManager.GetMinHPRatioAlly(c1.PosID));
            }
            else if (buff.buffTarget == BuffTarget.MinHpAllyAndNoStone)
            {
                cList.Add(battleManager.GetMinHPRatioAndNoStoneAlly(c1.PosID));
            }
            else if (buff.buffTarget == BuffTarget.AllAlliesWolf)
            {
                // This relies on the CharacterType declaration order: c2 qualifies only if its
                // type lies between WolfWood and WolfDarkRank inclusive, so inserting enum members
                // inside that span changes who qualifies. A miss returns from the whole method.
                if (c2.cType >= CharacterType.WolfWood && c2.cType <= CharacterType.WolfDarkRank)
                {
                    cList.Add(c2);
                }
                else {
                    return;
                }
            }
            else if (buff.buffTarget == BuffTarget.NeighborOfSelectedTarget)
            {
                // Only c2's left and right neighbours receive the buff, not c2 itself; a missing
                // side is skipped, so the list holds zero, one or two receivers.
                Character cLeftOne = c2.GetCharacterOnTheLeft();
                Character cRightOne = c2.GetCharacterOnTheRight();
                if (cLeftOne != null)
                {
                    cList.Add(cLeftOne);
                }
                if (cRightOne != null)
                {
                    cList.Add(cRightOne);
                }
            }
            else if (buff.buffTarget == BuffTarget.AlliesAll)
            {
                // Every living character whose PosID / 6 equals c1's. With integer division,
                // PosIDs 0 to 5 form one group and 6 to 11 the next, so c1 at PosID 8 gives the
                // buff to each living character at 6 to 11, itself included.
                List<Character> totalList = battleManager.GetCharacterList();
                foreach (Character cc in totalList) {
                    if (cc.IsDead==false && cc.PosID / 6 == c1.PosID / 6)
                    {
                        cList.Add(cc);
                    }
                }
            }
            else if (buff.buffTarget == BuffTarget.EnemyRandomInBackRow) {
                // The choice is made by the manager from c1's position, so the receiver depends on
                // the manager's random state at this point.
                cList.Add(battleManager.GetRandomEnemyInBackRow(c1.PosID));
            }
            else
            {
                // Any other BuffTarget value falls back to c2, the same receiver as SelectedTarget
                // and HitTarget.
                cList.Add(c2);
            }


            // For Transformer and AttackNow the selected target is stored on each copy as a third
            // reference, independent of who receives the buff.
            if (buff.buffType == BuffType.Transformer)
            {
                buffThirdTarget = c2;
            }
            if (buff.buffType == BuffType.AttackNow)
            {
                buffThirdTarget = c2;
            }

            foreach (Character c in cList)
            {
                // Compared by PosID rather than by reference. The template is marked before any
                // blocking check, so the flag is set even if the buff is then blocked for c1.
                if (c.PosID == c1.PosID)
                {
                    buff.selfBuffJustAdded = true;
                }
                // A debuff is stopped outright by Invincible on this receiver: a result from the
                // Invincible buff is recorded instead, and the loop moves to the next receiver
                // without touching the receiver's existing buffs.
                if (buff.isDebuff() && c.HasBuff(BuffType.Invincible))
                {
                    Buff abnormalR = c.GetBuff(BuffType.Invincible);
                    if (abnormalR != null)
                    {
                        // The result is built with the receiver in both character arguments and a
                        // value of 0.
                        DoBuffResult br = abnormalR.CreateDoBuffResult(c, c, 0, cr, false);
                        // Turn-start applications are flagged and queued on the turn's start list;
                        // every other timing is recorded after the hit in the action result. The
                        // same routing repeats for each blocking result below.
                        if (timeType == BuffTimeType.WhenTurnStart)
                        {
                            br.buff.presentAddBuffWhenTurnStart = true;
                            turn.AddBuffResultAtStart(br);
                        }
                        else {
                            ar.buffResultAfterHitList.Add(br);
                        }
                    }
                    continue;
                }
                else if (buff.isAbnormalBuff())
                {
                    // A chance roll against the receiver's AbnormalResistence, made only when that
                    // attribute is positive, so a receiver with zero resistance draws no random
                    // number here. Because the draw comes from the manager's generator, adding or
                    // removing a roll here shifts the later draws it produces.
                    bool resisted = false;
                    if (c.cAttribute.value[CharAttrType.AbnormalResistence] > 0)
                    {
                        int resistR = GFormula.runIntFormula(ConstantData.Frm_Debuff_Resistance, new int[] { c.cAttribute.value[CharAttrType.AbnormalResistence] });
                        int rr = battleManager.GetRandomG().nextInt(0, 1000);
                        // Resisted when the formula result exceeds the draw: with resistR 300, a
                        // draw of 250 resists, while a draw of 300 or more does not.
                        if (resistR > rr)
                        {
                            resisted = true;
                        }
                    }

					// The abnormal buff is blocked if the receiver is stoned, holds any of the
					// four protective buffs, won the roll, or the battle's BattleType is 51, 52,
					// 53 or 54. A blocked buff is not applied and the receiver's older buffs are
					// left alone.
					if (c.HasBuff(BuffType.Stone) || c.HasBuff(BuffType.ResistAbnormalBuff) || c.HasBuff(BuffType.ResistAbnormalBuffPermernent) || c.HasBuff(BuffType.Invincible) || c.HasBuff(BuffType.ImmuneDebuffAndEnhanceAttack) || resisted || BattleOriginalInfo.GetInstance().BattleType == 51 || BattleOriginalInfo.GetInstance().BattleType == 52 || BattleOriginalInfo.GetInstance().BattleType == 53 || BattleOriginalInfo.GetInstance().BattleType == 54)
                    {
                        // Chooses which buff to credit for the block, in the order
                        // ResistAbnormalBuff, ResistAbnormalBuffPermernent, Invincible,
                        // ImmuneDebuffAndEnhanceAttack, so when several are held only the first
                        // found reports. Stone is not in this chain, so a block caused only by
                        // Stone or by the battle type, without a won roll, records nothing.
                        Buff abnormalR = c.GetBuff(BuffType.ResistAbnormalBuff);
                        if (abnormalR == null) {
                            abnormalR = c.GetBuff(BuffType.ResistAbnormalBuffPermernent);
                        }
                        if (abnormalR == null)
                        {
                            abnormalR = c.GetBuff(BuffType.Invincible);
                        }
                        if (abnormalR == null)
                        {
                            abnormalR = c.GetBuff(BuffType.ImmuneDebuffAndEnhanceAttack);
                        }

                        if (abnormalR != null) {
                            DoBuffResult br = abnormalR.CreateDoBuffResult(c, c, 0, cr, false);
                            // These two are marked as passive-skill generated on the result's buff
                            // before it is queued.
                            if (abnormalR.buffType == BuffType.ResistAbnormalBuffPermernent || abnormalR.buffType == BuffType.ImmuneDebuffAndEnhanceAttack) {
                                br.buff.buffGeneratorType = BuffGeneratorType.PassiveSkillGenerate;
                            }
                            if (timeType == BuffTimeType.WhenTurnStart)
                            {
                                br.buff.presentAddBuffWhenTurnStart = true;
                                turn.AddBuffResultAtStart(br);
                            }
                            else
                            {
                                ar.buffResultAfterHitList.Add(br);
                            }
                        } else if (resisted) {
                            // No protective buff was held, so a ResistAbnormalBuff is created only
                            // to report the won roll; it is never added to the receiver, though
                            // creating it consumes a sequence number.
                            Buff abnormalR2 = BuffFactory.GetInstance().CreateBuff(BuffType.ResistAbnormalBuff);
                            DoBuffResult br = abnormalR2.CreateDoBuffResult(c, c, 0, cr, false);
                            if (timeType == BuffTimeType.WhenTurnStart)
                            {
                                br.buff.presentAddBuffWhenTurnStart = true;
                                turn.AddBuffResultAtStart(br);
                            }
                            else
                            {
                                ar.buffResultAfterHitList.Add(br);
                            }
                        }
                        continue;
                    }
                }

                // Starts from the template's duration for each receiver and may be raised by a
                // replaced same-ID buff below; only this receiver's copy gets the raised value, so
                // receivers can end with different durations.
                int keptDuration = buff.duration;
                // Older buffs of the same BuffType are sorted into kept or removed before the new
                // copy is added.
                if (c.buffDicList.ContainsKey(buff.buffType))
                {
                    List<Buff> bListSameType = c.buffDicList[buff.buffType];
                    // Walks from the end so that, if RemoveBuff takes the current entry out of
                    // this same list, the entries still to visit keep their indices.
                    for (int bb = bListSameType.Count - 1; bb >= 0; bb--)
                    {
                        Buff oldBuffInList = bListSameType[bb];
                        // The old buff has the same type as the new one, so this row's overlay
                        // setting describes both.
                        g.txt.TXTFactory.TXTbuff_type buff_type = BuffTypeReader.GetInstance().GetTable((int)oldBuffInList.buffType);
                        // Permanent old buffs are never removed here and are not marked
                        // selfBuffJustAdded.
                        if (!oldBuffInList.isPermernent)
                        {
                            // An old buff survives only if its buffEffect is 0 or 1 and it either
                            // has a different buffID or its type stacks (overlay 1). So buffEffect
                            // 2 always goes, buffEffect 0 with the same buffID goes unless overlay
                            // is 1, and buffEffect 1 with a different buffID stays.
                            // Short-circuiting means overlay is read only when the buffIDs match.
                            bool keepOldBuff = (oldBuffInList.buffEffect == 0 || oldBuffInList.buffEffect == 1)
                                && (oldBuffInList.buffID != buff.buffID || buff_type.overlay == 1);
                            if (!keepOldBuff)
                            {
                                c.RemoveBuff(oldBuffInList, ar, cr, turn);
                                // When the same buffID is replaced, the new buff takes the longer
                                // of the two durations. Recasting a buff with 3 turns left using a
                                // 2-turn version still leaves 3 turns, because the old duration is
                                // kept for this target and set on its copy below.
                                if (oldBuffInList.buffID == buff.buffID && oldBuffInList.duration > keptDuration)
                                {
                                    keptDuration = oldBuffInList.duration;
                                }
                            }
                            // Old same-type buffs on c1 are flagged whether they were just removed
                            // or kept.
                            if (c.PosID == c1.PosID)
                            {
                                oldBuffInList.selfBuffJustAdded = true;
                            }
                        }
                    }
                }
                else
                {
                    // Created up front so the lookup by buffType after AddBuff finds a list even
                    // on a character that has never held this type.
                    c.buffDicList.Add(buff.buffType, new List<Buff>());
                }

                // A fresh object per receiver, so receivers never share one buff and each copy
                // gets its own sequence number. resultValue and duration are assigned after
                // CopyBuffDataFrom, so these values replace whatever the copy brought.
                Buff buffInfuture = BuffFactory.GetInstance().CreateBuff(buff.buffType);
                buffInfuture.CopyBuffDataFrom(buff);
                buffInfuture.resultValue = buff.resultValue;
                buffInfuture.duration = keptDuration;
                buffInfuture.buffCreator = c1;
                buffInfuture.buffReceiver = c;
                buffInfuture.buffThirdTarget = buffThirdTarget;
                // SetTriggerType runs only after creator, receiver, third target and timing are
                // set, and its result picks the branch below.
                buffInfuture.presentTimeType = timeType;
                buffInfuture.SetTriggerType();
                // Direct buffs act once through DoWhenCreated and are then dropped: they are never
                // added to the receiver, produce no add record here, and skip the Stone, Sleep and
                // reflection handling below.
                if (buffInfuture.triggerType == BuffTriggerType.Direct)
                {
                    buffInfuture.DoWhenCreated(cr, ar, turn);
                    Debug.Log("施放过程中产生了即时触发的Buff" + buff.buffTip + "/" + buff.buffType);
                }
                else {
                    // For lasting buffs DoWhenCreated runs before maxDuration is captured, so any
                    // duration change it makes becomes the new maximum.
                    buffInfuture.DoWhenCreated(cr, ar, turn);
                    buffInfuture.maxDuration = buffInfuture.duration;
                    c.AddBuff(buffInfuture);
                    List<Buff> bListSameType = c.buffDicList[buffInfuture.buffType];
                    g.txt.TXTFactory.TXTbuff_type buff_type = BuffTypeReader.GetInstance().GetTable((int)buffInfuture.buffType);
                    // Non-stacking types can keep several instances in the receiver's list, but
                    // only one of them is in effect at a time.
                    if (buff_type.overlay == 0)
                    { //无法叠加的情况下
                        // With more than one instance the new copy starts inactive; the chosen
                        // instance is switched on and all others off, and only actual state
                        // changes are recorded, an add for one turned on and a remove for each
                        // turned off. When the chosen instance was already in effect and the rest
                        // were already off, nothing is recorded, not even for the new copy.
                        if (bListSameType.Count > 1)
                        {
                            buffInfuture.inEffect = false;
                            // Index 0 is taken directly, so GetBuffListInEffect has to return at
                            // least one buff here.
                            Buff buff2 = c1.GetBuffListInEffect(bListSameType)[0];
                            foreach (Buff oldBuffInList in bListSameType)
                            {
                                if (oldBuffInList == buff2)
                                {
                                    if (!oldBuffInList.inEffect)
                                    {
                                        oldBuffInList.inEffect = true;
                                        CreatedBuffAddAction(oldBuffInList, ar, cr, turn, timeType, c1, c);
                                    }
                                }
                                else
                                {
                                    if (oldBuffInList.inEffect)
                                    {
                                        oldBuffInList.inEffect = false;
                                        CreatedBuffRemoveAction(oldBuffInList, ar, cr, turn, timeType, c1, c);
                                    }
                                }

                            }

                        }
                        else
                        {
                            // The only instance of a non-stacking type is recorded as added
                            // straight away.
                            CreatedBuffAddAction(buffInfuture, ar, cr, turn, timeType, c1, c);
                        }
                    }
                    else
                    {
                        // For stacking types every new copy is recorded as added, and older
                        // instances keep their current state.
                        CreatedBuffAddAction(buffInfuture, ar, cr, turn, timeType, c1, c);
                    }

                    // Applying Stone strips the receiver's other non-permanent abnormal buffs and
                    // any non-permanent MisLead; Stone instances themselves stay. Together with
                    // the block check above, a stoned receiver also refuses new abnormal buffs.
                    if (buffInfuture.buffType == BuffType.Stone)
                    {
                        // Keys are copied to a list first so the loop walks a snapshot rather than
                        // the live dictionary while RemoveBuff runs; inner lists are walked from
                        // the end for the same reason.
                        List<BuffType> keys = ToListUtil.ToList(c.buffDicList.Keys);
                        foreach (BuffType ttype in keys)
                        {
                            List<Buff> blist = c.buffDicList[ttype];
                            for (int bb = blist.Count - 1; bb >= 0; bb--)
                            {
                                Buff oldBuffInList = blist[bb];
                                if (oldBuffInList.isAbnormalBuff() || oldBuffInList.buffType == BuffType.MisLead)
                                {
                                    if (!oldBuffInList.isPermernent && oldBuffInList.buffType != BuffType.Stone)
                                    {
                                        c.RemoveBuff(oldBuffInList, ar, cr, turn);
                                    }
                                }
                            }
                        }
                    }
                    // Sleep and SleepNightmare remove every MisLead on the receiver, permanent
                    // ones included, unlike the Stone sweep above.
                    if (buffInfuture.buffType == BuffType.Sleep || buffInfuture.buffType == BuffType.SleepNightmare)
                    {
                        List<BuffType> keys = ToListUtil.ToList(c.buffDicList.Keys);
                        foreach (BuffType ttype in keys)
                        {
                            List<Buff> blist = c.buffDicList[ttype];
                            for (int bb = blist.Count - 1; bb >= 0; bb--)
                            {
                                Buff oldBuffInList = blist[bb];
                                if (oldBuffInList.buffType == BuffType.MisLead)
                                {
                                    c.RemoveBuff(oldBuffInList, ar, cr, turn);
                                }
                            }
                        }
                    }
                    // Only a new abnormal buff whose isReflected flag is clear is considered for
                    // reflection.
                    if (!buffInfuture.isReflected && buffInfuture.isAbnormalBuff())
                    {
                        Buff reflectR = c.GetBuff(BuffType.ReflectAbNormalStatus);
                        if (reflectR != null)
                        {
                            // The original stays on this receiver; a separate copy is applied from
                            // c to c1, and SelectedTarget makes the recursive call choose its c2
                            // argument, which is c1. The bounce goes through the full AddBuffTo
                            // path, so c1's own Invincible, resistance roll and protective buffs
                            // can still stop it.
                            Buff buffNew = BuffFactory.GetInstance().CreateBuff(buffInfuture.buffType);
                            buffNew.CopyBuffDataFrom(buffInfuture);
                            buffNew.buffReceiver = c1;
                            buffNew.buffCreator = c;
                            buffNew.buffTarget = BuffTarget.SelectedTarget;
                            // Marks the bounced template as a reflection before it is applied.
                            buffNew.isReflected = true;
                            BuffFactory.GetInstance().AddBuffTo(buffNew.buffCreator, buffNew.buffReceiver, buffNew, cr, ar, turn, timeType);
                            // The reflecting buff's own result is sent after the bounced copy has
                            // been applied.
                            reflectR.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                        }
                    }
                }
                Debug.Log("AddThisBuffTo");
            }
        }

        /// <summary>
        /// Records that a buff stopped being in effect, using a separate Buff built with CreateBuff
        /// and CopyBuffDataFrom. The timing picks the list: WhenTurnStart goes to the turn,
        /// BeforeAction to the action's before-action list, and every other timing to the action's
        /// general change list.
        /// </summary>
        protected void CreatedBuffRemoveAction(Buff newBuff, ActionResult ar, CharacterResult cr, Turn turn, BuffTimeType timeType, Character c1, Character buffReceiver)
        {
            BuffChangeAfterAction buffChange = new BuffChangeAfterAction();
            // Building the record through CreateBuff consumes another buffSequenceID from the
            // manager.
            buffChange.buff = BuffFactory.GetInstance().CreateBuff(newBuff.buffType);
            buffChange.buff.CopyBuffDataFrom(newBuff);
            buffChange.changeType = BuffChangeType.Remove;
            if (timeType == BuffTimeType.WhenTurnStart)
            {
                turn.buffChangeList.Add(buffChange);
            }
            else if (timeType == BuffTimeType.BeforeAction)
            {
                ar.buffChangeListBeforeAction.Add(buffChange);
            }
            else
            {
                ar.buffChangeList.Add(buffChange);
            }
        }

        /// <summary>
        /// Records that a buff took effect, as a separate copy for playback. The copy shows the
        /// receiver's current HP as receiverHP, and this action's damage as its result value when a character
        /// result exists.
        /// </summary>
        public void CreatedBuffAddAction(Buff newBuff, ActionResult ar, CharacterResult cr, Turn turn, BuffTimeType timeType, Character c1, Character buffReceiver)
        {
            BuffChangeAfterAction buffChange = new BuffChangeAfterAction();
            buffChange.buff = BuffFactory.GetInstance().CreateBuff(newBuff.buffType);
            buffChange.buff.CopyBuffDataFrom(newBuff);
			buffChange.buff.receiverHP = buffReceiver.cAttribute.HP;
            // Without a character result, resultValue stays as CopyBuffDataFrom left it.
            if (cr != null)
            {
                buffChange.buff.resultValue = cr.damage;
            }
            buffChange.changeType = BuffChangeType.Add;
            // Same timing routing as CreatedBuffRemoveAction, so adds and removes made within one
            // AddBuffTo call land in the same list in the order they were made.
            if (timeType == BuffTimeType.WhenTurnStart)
            {
                turn.buffChangeList.Add(buffChange);
            }
            else if (timeType == BuffTimeType.BeforeAction)
            {
                ar.buffChangeListBeforeAction.Add(buffChange);
            }
            else
            {
                ar.buffChangeList.Add(buffChange);
            }
            // The call is made for every buff whose receiver is an enemy, whatever its type,
            // leaving SetDebuffMissionFinish to judge the type. The receiver is read from newBuff,
            // and this line needs the manager to be set.
            if (newBuff.buffReceiver.IsEnemy())
            {
                battleManager.battleQuestBonus.SetDebuffMissionFinish(newBuff.buffType);
            }
            Debug.Log("Logic 产生的Buff的添加" + buffChange.buff.buffID + " " + buffChange.buff.buffTip + " 回合数:" + buffChange.buff.duration + "/posID:" + buffReceiver.PosID);
        }
    }
}
