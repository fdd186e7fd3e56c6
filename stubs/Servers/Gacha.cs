// Stand-in for the game server's gacha: hands out the definitions in Gacha.json (1107) and draws from them (1108)
// by the pool's weights with the server's seeded random, adding the drawn characters to the one player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using com.tellaren.legend.net.protocol;

namespace Servers
{
	internal static class Gacha
	{
		private static readonly JsonData s_Data;
		internal static readonly string Json;
		internal static readonly string Md5;

		static Gacha()
		{
			using (Stream s = typeof(Gacha).Assembly.GetManifestResourceStream("StandInGacha.json"))
			using (StreamReader r = new StreamReader(s))
			{
				s_Data = JsonMapper.ToObject(r.ReadToEnd());
			}
			Json = JsonMapper.ToJson(s_Data);
			Md5 = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Json))).ToLowerInvariant();
		}

		/// <summary>1107: the list, or "use your copy" when the client's md5 matches.</summary>
		internal static object[] List(string md5)
		{
			return md5 == Md5 ? new object[] { true } : new object[] { false, Md5, Json };
		}

		/// <summary>1108: the pool and card count of the play (a step-up gacha's current step), the price taken, the cards drawn.</summary>
		internal static object[] Buy(GameServer sv, int gachaId, int playType)
		{
			PPlayer p = sv.State.Player;
			JsonData g = Find(gachaId);
			if (g == null)
			{
				return Reply(p, new int[0], new int[0]);
			}
			int done;
			p.gachaCount.TryGetValue(gachaId, out done);
			JsonData pool;
			int count;
			int price;
			bool onlyPay;
			if (playType == 0)
			{
				JsonData step = g["step_up_content"][done % g["step_up_content"].Count];
				pool = step["rate_info"];
				count = (int)step["count"];
				price = (int)step["price"];
				onlyPay = (bool)step["onlyPayGem"];
			}
			else
			{
				pool = g["library"];
				count = playType == 2 ? 10 : 1;
				price = (int)g["st" + playType + "_price"];
				onlyPay = (bool)g["st" + playType + "_onlyPayGem"];
			}
			if (!sv.State.PayGems(price, onlyPay))
			{
				return Reply(p, new int[0], new int[0]);
			}

			Random rng = new Random(sv.NextSeed());
			int[] characterIds = new int[count];
			int[] linkIds = new int[count];
			for (int i = 0; i < count; i++)
			{
				characterIds[i] = Draw(pool, rng);
				PCharacter c = PlayerState.NewCharacter(sv.State.NextCharacterId(), characterIds[i], p.pid);
				p.character.Add(c);
				linkIds[i] = c.id;
			}
			p.gachaCount[gachaId] = done + 1;
			Count(p.gacha.totalBuyInfo, gachaId + "_" + playType);
			Dictionary<string, int> today = new Dictionary<string, int>();
			for (int i = 0; i < p.gacha.buyInfoKeys.Length; i++)
			{
				today[p.gacha.buyInfoKeys[i]] = p.gacha.buyInfoValues[i];
			}
			Count(today, gachaId + "_" + playType);
			p.gacha.buyInfoKeys = new List<string>(today.Keys).ToArray();
			p.gacha.buyInfoValues = new List<int>(today.Values).ToArray();
			return Reply(p, characterIds, linkIds);
		}

		/// <summary>The player, the drawn characters' table ids and their ids on the player (links); no items.</summary>
		private static object[] Reply(PPlayer p, int[] characterIds, int[] linkIds)
		{
			return new object[] { p, characterIds, new int[0], linkIds, new int[0], 0, new int[0], new int[0], Replies.Gifts() };
		}

		internal static JsonData Find(int id)
		{
			for (int i = 0; i < s_Data.Count; i++)
			{
				if ((int)s_Data[i]["id"] == id)
				{
					return s_Data[i];
				}
			}
			return null;
		}

		/// <summary>One id from a flat pool of (id, count, weight, weight4Up) records, by weight.</summary>
		internal static int Draw(JsonData pool, Random rng)
		{
			int total = 0;
			for (int i = 0; i < pool.Count; i += 4)
			{
				total += int.Parse(pool[i + 2].ToString());
			}
			int roll = rng.Next(total);
			for (int i = 0; i < pool.Count; i += 4)
			{
				roll -= int.Parse(pool[i + 2].ToString());
				if (roll < 0)
				{
					return int.Parse(pool[i].ToString());
				}
			}
			return int.Parse(pool[0].ToString());
		}

		private static void Count(Dictionary<string, int> counts, string key)
		{
			int n;
			counts.TryGetValue(key, out n);
			counts[key] = n + 1;
		}
	}
}
