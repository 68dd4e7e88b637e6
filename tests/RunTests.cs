/*
 * Runs a round's bookkeeping through the game interface: currency and score with role bonuses and
 * double coin, distance and time as frames pass while running or paused, and the scene loading
 * sequences between menu and game. Values are read back both through the interface and raw, to
 * show that stored figures are encoded. EngineHost.SceneBuilder makes a level load build the game
 * scene, so load progress can be checked frame by frame. Mute and double coin are checked across
 * an engine reset, showing they are read back from saved state.
 */
using UnityEngine;
using Xunit;

public class RunTests : Menu
{
	[Fact]
	public void RunFiguresCountWithTheRolesBonus()
	{
		Scenes.BuildGame();
		Frames(1);
		// Role level 3 gives a tenth on top, so 100 coins read as 110 with a bonus of 10, and a
		// score of 250 reads as 275 with a bonus of 25.
		PlayerPrefs.SetInt("RoleLevel0", 3);
		PlayerFlags flags = RowingControl.instance.playerFlags;
		game.AddPlayerSingleRoundCurrency(CurrencyType.Coin, 100);
		Assert.Equal(100, game.GetPlayerSingleRoundCurrency());
		// The stored figure is encoded, so the raw read must differ from the decoded value.
		Assert.NotEqual(100, game.GetPlayerSingleRoundCurrencyWithoutEncode());
		Assert.Equal(110, game.GetPlayerSingleRoundCurrencyWithAdd());
		Assert.Equal(10, game.GetPlayerSingleRoundCurrencyAdd());
		flags.IsDoubleCoin = true;
		// With double coin on, a pickup of 3 adds 6, giving 106.
		game.AddPlayerSingleRoundCurrency(CurrencyType.Coin, 3);
		Assert.Equal(106, game.GetPlayerSingleRoundCurrency());

		flags.runScore = 250;
		Assert.Equal(250, game.GetPlayerRunScore());
		Assert.NotEqual(250, game.GetPlayerRunScoreWithoutEncode());
		Assert.Equal(275, game.GetPlayerRunScoreWithAdd());
		Assert.Equal(25, game.GetPlayerRunScoreAdd());

		Master.gameState = GameState.Running;
		// Sixty-six running frames give 13.2 distance, which is 0.2 per frame, reported as 13 and
		// as a time of one second.
		Frames(66);
		Assert.Equal(13.2f, flags.runDistance, 2);
		Assert.Equal(13, game.GetPlayerRunDistance());
		Assert.Equal("00:01", game.GetPlayerRunTime());
		Master.gameState = GameState.Pause;
		// Paused frames add no distance.
		Frames(10);
		Assert.Equal(13.2f, flags.runDistance, 2);
		Assert.Equal(3, game.GetPlayerHealth());
		int boxes = game.GetPlayerDebris();
		ItemDropMgr.AddBox();
		Assert.Equal(boxes + 1, game.GetPlayerDebris());

		game.IsDoubleCoin = true;
		// Rebuilding the scene clears the round's coins but keeps double coin, so a pickup of 3
		// counts as 6.
		Scenes.BuildGame();
		Assert.Equal(0, game.GetPlayerSingleRoundCurrency());
		game.AddPlayerSingleRoundCurrency(CurrencyType.Coin, 3);
		Assert.Equal(6, game.GetPlayerSingleRoundCurrency());
	}

	[Fact]
	public void GameSceneLoadsItsSceneThenItsAssets()
	{
		EngineHost.SceneBuilder = level => { if (level == 2) Scenes.BuildGame(); };
		game.GotoGameScene();
		Assert.True(Panel("LoadGameScenePanel").activeSelf);
		Frames(1);
		// Load progress reads 0.15 after the first frame, 0.8 after three more and 1 after one
		// more. The loading panel hides on the next frame.
		Assert.Equal(0.15f, game.GetLevelLoadProgress(), 3);
		Frames(3);
		Assert.Equal(0.8f, game.GetLevelLoadProgress(), 3);
		Frames(1);
		Assert.Equal(1, game.GetLevelLoadProgress(), 3);
		Frames(1);
		Assert.False(Panel("LoadGameScenePanel").activeSelf);
		Assert.Equal("100%", Panel("LoadGameScenePanel").GetComponent<LoadGameSceneUI>().progressLabel.text);
		Frames(50);
		Assert.True(Panel("GameRunPanel").activeSelf && !RowingControl.instance.cgAnimation.gameObject.activeSelf);
		Assert.Equal(GameState.Running, Master.gameState);

		game.GotoMenuScene();
		Frames(4);
		// Returning to the menu removes RowingControl within four frames.
		Assert.True(RowingControl.instance == null);
		game.GotoGameScene();
		Frames(5);
		Assert.True(Panel("LoadGameScenePanel").activeSelf);
		Frames(51);
		PlayerFlags flags = RowingControl.instance.playerFlags;
		float start = flags.runDistance;
		Frames(50);
		// The second load starts a new run, so fifty frames add 10 distance at 0.2 per frame.
		Assert.Equal(start + 10, flags.runDistance, 2);
	}

	[Fact]
	public void MenuSceneLoadsThenHidesItsPanelAndCallsBack()
	{
		Master.gameState = GameState.Running;
		Time.timeScale = 0;
		bool called = false;
		game.GotoMenuScene(() => called = true);
		// GotoMenuScene restores timeScale at once, before any frame runs.
		Assert.Equal(1, Time.timeScale);
		Frames(1);
		Assert.Equal(0.25f, game.GetLevelLoadProgress(), 3);
		Assert.True(Panel("LoadGameScenePanel").activeSelf);
		Frames(3);
		Assert.False(Panel("LoadGameScenePanel").activeSelf);
		Assert.True(called);
		// Once the menu has loaded, the callback has run, the state is None and the menu music is
		// playing.
		Assert.Equal(GameState.None, Master.gameState);
		Assert.Equal("menu", MusicManager.instance.bgmSource.clip.name);
		Assert.True(MusicManager.instance.bgmSource.isPlaying);
	}

	[Fact]
	public void PauseResumeAndHurt()
	{
		LTUIManager.instance.ShowPanel("GameRunPanel");
		game.ResumeGame();
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.Equal("game", MusicManager.instance.bgmSource.clip.name);
		Assert.True(MusicManager.instance.bgmSource.isPlaying);
		game.PauseGame();
		Assert.Equal(GameState.Pause, Master.gameState);
		Assert.False(MusicManager.instance.bgmSource.isPlaying);
		// The hurt value is shown on the HUD health label and a sound plays.
		game.OnPlayerHurt(3);
		Assert.Equal("3", Panel("GameRunPanel").GetComponent<GameRunUI>().healthLabel.text);
		Assert.True(MusicManager.instance.soundSource.isPlaying);
	}

	[Fact]
	public void MuteSilencesTheGameAndDoubleCoinIsKept()
	{
		game.IsMute = true;
		MusicManager.instance.PlayMenuBGM();
		MusicManager.instance.PlayCoin();
		Assert.False(MusicManager.instance.bgmSource.isPlaying || MusicManager.instance.soundSource.isPlaying);
		game.IsMute = false;
		MusicManager.instance.PlayMenuBGM();
		Assert.True(MusicManager.instance.bgmSource.isPlaying);

		game.IsDoubleCoin = true;
		// The engine reset followed by a menu rebuild shows that double coin is read back from
		// saved state.
		EngineHost.Reset(true);
		Scenes.BuildMenu();
		Assert.True(LTUIInterface.instance.IsDoubleCoin);
	}
}
