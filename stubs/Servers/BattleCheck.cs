// Stand-in for the battle-check server's own run of a battle: the game's battle logic (legend.battle.logic), headless,
// as AutoBattleCalculator runs one for the bench: both sides on auto, turn by turn in the order the client's battle
// scene plays them (SceneManager3D.Play), to the battle's end, and the result string the client writes there to
// compare with the check's.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using legend.battle.logic;

namespace Servers
{
	internal static class BattleCheck
	{
		/// <summary>The battle of data played out on the game's thread (the battle logic keeps its state in statics the
		/// client's battles use: BuffFactory, the formulas' Lua): whether the attacker won, and the result string.</summary>
		internal static bool Fight(ConcurrentQueue<Action> gameThread, BattleManagerData data, out string result)
		{
			bool won = false;
			string text = null;
			using (ManualResetEventSlim done = new ManualResetEventSlim())
			{
				gameThread.Enqueue(() =>
				{
					try
					{
						won = Play(data, out text);
					}
					finally
					{
						done.Set();
					}
				});
				done.Wait();
			}
			result = text;
			return won;
		}

		private static bool Play(BattleManagerData data, out string result)
		{
			BattleManager bm = new BattleManager();
			bm.battleManagerData = data;
			bm.Init();
			bm.InitAlliance();
			do
			{
				bm.InitEnemy();
				PlayWave(bm, bm.GPlayer);
			}
			while (bm.GPlayer.winTeam == 0 && bm.NextSection());
			bool victory = bm.GPlayer.winTeam == 0;
			result = "IsVictory?" + victory + "。Wave Num:" + bm.TotalSection;
			for (int i = 0; i < bm.TotalSection; i++)
			{
				result += "\nTurn Number Of Wave " + i + ":" + bm.turnsNum[i] + "  ";
				List<Character> characters = bm.GetCharacterList();
				for (int j = 0; j < 12; j++)
				{
					result += characters[j].cType == CharacterType.None ? "" : j + ":" + characters[j].cAttribute.HP + ",";
				}
				result += "\n";
			}
			return victory;
		}

		/// <summary>One wave's turns: the start-of-turn buffs, each character's auto order in move order (the first and
		/// last order marked), the end-of-turn buffs and the turn limit.</summary>
		private static void PlayWave(BattleManager bm, GamePlayer gp)
		{
			while (!gp.isEnd)
			{
				gp.CheckBattleEnds();
				if (gp.isEnd)
				{
					return;
				}
				gp.CreateNewEmptyTurn();
				gp.CalculateBuffWhenTurnStart();
				bm.turnsNum[bm.Section - 1] = gp.GetCurrentTurn().turnID;
				bool firstOrder = true;
				bool lastOrder = false;
				Character mover = bm.GetNextMove();
				gp.CheckBattleEnds();
				if (gp.isEnd)
				{
					return;
				}
				while (mover != null)
				{
					lastOrder |= bm.IsLastMove();
					gp.CalculateBuffBeforeMakeOrder(mover, new ActionResult());
					Order order = mover.IsDead ? null : gp.CreateAutoCharacterOrder(mover.PosID);
					if (order == null)
					{
						mover.movedThisTurn = true;
						mover = bm.GetNextMove();
						continue;
					}
					order = gp.GetCurrentTurn().GetNextOrder();
					order.IsFirstOrder = firstOrder;
					order.IsLastOrder = lastOrder;
					firstOrder = lastOrder = false;
					for (; order != null; order = gp.GetCurrentTurn().GetNextOrder())
					{
						gp.CalculateOrderLogic(order);
					}
					mover = bm.GetNextMove();
					gp.CheckBattleEnds();
					if (gp.isEnd)
					{
						break;
					}
				}
				bm.ResetMove();
				gp.CalculateBuffWhenTurnEnds();
				gp.CheckBattleEnds();
				if (!gp.isEnd)
				{
					gp.CheckBattleIsOverLimit();
				}
			}
		}
	}
}
