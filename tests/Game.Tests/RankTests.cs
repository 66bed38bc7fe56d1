using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class RankTests : Play
	{
		[Fact]
		public void ScoresEnterTheirOwnTopTenInOrder()
		{
			var rank = new GameObject("Rank").AddComponent<ScoreRankManager>();
			rank.ScoreStorage(500, false);
			rank.ScoreStorage(900, false);
			Assert.Equal("900,500,--,--,--,--,--,--,--,--,", PlayerPrefs.GetString("scoreManger"));
			rank.ScoreStorage(300, true);
			Assert.Equal("300,--,--,--,--,--,--,--,--,--,", PlayerPrefs.GetString("scoreMangerKing"));
			Assert.Equal("900,500,--,--,--,--,--,--,--,--,", PlayerPrefs.GetString("scoreManger"));
		}
	}
}
