using System;
using System.IO;
using System.Linq;
using g.net;
using Servers;
using UnityEngine;
using Xunit;

namespace Legend.Tests
{
	[Collection("Engine")]
	public class GachaTests
	{
		// A server reply as the client's socket reads it, parsed by the game's own response class.
		static T Receive<T>(short code, object[] slots) where T : GResponse, new()
		{
			object[] all = new object[] { 0 }.Concat(slots).ToArray();
			byte[] frame = Wire.Frame(1, code, all);
			T res = new T();
			res.SocketResponse = GSocketResponse.Build(frame.Skip(4).ToArray(), Wire.Factory);
			return res;
		}

		// The gacha list the server hands out, then the tutorial's step-up draw: the drawn hero joins the player the
		// client holds, under the id the server linked it by, and gacha 1 counts one play.
		[Fact]
		public void StepUpDrawAddsTheHeroToThePlayer()
		{
			string root = Path.Combine(Path.GetTempPath(), "gacha-" + Guid.NewGuid().ToString("N"));
			Engine.Init(Path.Combine(root, "data"), Path.Combine(root, "persistent"));
			using GameServer server = new GameServer(new PlayerState(new DataTables(Path.Combine(DataTests.Root(), "src", "Data"))));
			GameData.GetInstance().Player = server.State.Player;
			GetGachaResponse list = Receive<GetGachaResponse>(1107, Gacha.List(string.Empty));
			Assert.False(list.useNative);
			Assert.True(Gacha.List(list.md5).Length == 1);

			BuyGachaResponse buy = Receive<BuyGachaResponse>(1108, Gacha.Buy(server, 1, (int)GachaPlayData.PlayType.PlayStep));
			Assert.Equal(new[] { 3 }, buy.CharacterIds);
			Assert.Contains(GameData.GetInstance().Player.character, c => c.id == buy.charlinkIds[0] && c.characterId == 3);
			Assert.Equal(1, GameData.GetInstance().Player.gachaCount[1]);
			Directory.Delete(root, true);
		}
	}
}
