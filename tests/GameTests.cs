using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs of the game, played from play/'s scenes with the player's input lines.
public class GameTests
{
	[Fact]
	public void BombOnTheFloorExplodesWithGroundFramesAndRearmsHidden()
	{
		Play.Round();
		GameObject bomb = Play.Place("Bomb", 5, -4.95f);
		var shown = new HashSet<string>();
		for (int i = 0; i < 60; i++)
		{
			Host.Frames(1);
			shown.Add(Play.Texture(bomb));
		}

		Assert.Contains("bomb_explosionGround_1", shown);
		Assert.DoesNotContain("bomb_explosionAir_1", shown);
		Assert.False(bomb.renderer.enabled);
		Assert.Equal(7, bomb.transform.position.y);
		Assert.Equal(3, Play.info.mLife);
	}

	[Fact]
	public void RoundRunsOutWithoutTheMissionAndReportsTheTimePlayed()
	{
		Play.Round();
		Play.ParkBombs();
		Game.Command("wait 121");

		Assert.Equal(GameState.EndRound, Play.manager.gameState);
		Assert.Equal("board_gameOver", Play.Texture(Play.manager.endRoundBoard));
		Assert.Equal(0, Play.manager.endRoundBoard.transform.position.y);
		Assert.DoesNotContain(Play.manager.listDrops.Cast<GameObject>(), d => d.renderer.enabled);
		Assert.Contains("[iOS UI] setCake " + Play.info.mTotalCake + "\n", Play.Told);
		Assert.Matches(@"\[iOS UI\] setTotalTimePlayed 120(\.\d+)?\n", Play.Told);

		Game.Command("press 0 0");
		Game.Command("wait 0.1");
		Assert.Equal(GameState.GameOver, Play.manager.gameState);
		Assert.EndsWith("[iOS UI] activateUIWithController SplashScreen_2\n", Play.Told);
	}
}
