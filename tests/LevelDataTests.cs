/*
 * Loads the game scene for levels 1 to 40 and checks that each level's data gives exactly one
 * non-null platform object per entry, with no engine errors across the whole run.
 */
using UnityEngine;
using Xunit;

public class LevelDataTests : Harness
{
	[Fact]
	public void EveryLevelLoadsAllItsPlatforms()
	{
		Start();
		for (int level = 1; level <= 40; level++) {
			Global.currentLevelNum = level;
			Engine.LoadScene("GameScene");
			Engine.Step();
			GameManager manager = Find("GameManager").GetComponent<GameManager>();
			Assert.True(GameData.GetLevelData(level).Count > 0);
			Assert.Equal(GameData.GetLevelData(level).Count, manager.ListGameObjects.Count);
			Assert.DoesNotContain(manager.ListGameObjects, platform => platform == null);
		}
		Assert.Empty(Engine.Errors);
	}
}
