/*
 * Drives the menu scripts through loaded scenes: the start screen must clone its music object once
 * over two loads, level buttons must open the right scene and play their sound, the detail panel
 * must destroy itself, GameScore must keep best and total in PlayerPrefs, and Escape twice must
 * quit. Scenes come with no objects, so each test builds what a script needs, in sceneLoaded or
 * right after LoadScene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : World {
	[Fact]
	public void StartScreenMakesTheMusicOnceAndOpensALevelList() {
		// The flag is static, so Engine.Reset leaves it as an earlier test set it.
		UIStartManager.IsHaveMusicBk = false;
		SceneManager.sceneLoaded = scene => {
			UIStartManager start = Make<UIStartManager>("start");
			start.audioSource = start.gameObject.AddComponent<AudioSource>();
			start.MusicBk = new GameObject("MusicBk");
		};
		SceneManager.LoadScene("scene_start");
		Engine.Frame();
		SceneManager.LoadScene("scene_start");
		Engine.Frame();
		Assert.Single(Engine.objects, o => o.name == "MusicBk(Clone)");

		UIStartManager manager = GameObject.Find("start").GetComponent<UIStartManager>();
		manager.GoToSceneLevel("scene_levelA");
		Assert.True(manager.audioSource.isPlaying);
		Assert.Equal("scene_levelA", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LevelButtonsOpenTheNextLevelTheListOrTheSameLevelAgain() {
		Assert.Equal("scene_levelB8", After("scene_levelB7", buttons => buttons.GoToSceneNext()));
		Assert.Equal("scene_levelC", After("scene_levelC24", buttons => buttons.GoToSceneNext()));
		Assert.Equal("scene_levelA", After("scene_levelA5", buttons => buttons.GoToSceneLevel()));
		Assert.Equal("scene_levelA5", After("scene_levelA5", buttons => buttons.GoToSceneReload()));
		Assert.Null(GameObject.Find("buttons"));
	}

	static string After(string sceneName, Action<UILevelDetialManager> click) {
		SceneManager.LoadScene(sceneName);
		UILevelDetialManager buttons = Make<UILevelDetialManager>("buttons");
		buttons.audioSource = buttons.gameObject.AddComponent<AudioSource>();
		click(buttons);
		Assert.True(buttons.audioSource.isPlaying);
		return SceneManager.GetActiveScene().name;
	}

	[Fact]
	public void DetailPanelClosesItself() {
		UIGameDetial detail = Make<UIGameDetial>("detail");
		detail.CloseSelf();
		Assert.Null(GameObject.Find("detail"));
	}

	[Fact]
	public void ScoreKeepsTheBestOnlyForGainsUpToFiftyAndRefusesToSpendMoreThanTheTotal() {
		GameScore score = GameScore.instance();
		score.bestScore = score.totalScore = 0;
		score.resetScore();
		// 30 counts as a best and 60 does not; the total is 90, so spending 100 fails and spending
		// 40 leaves 50.
		score.AddScore(30);
		score.AddScore(60);
		Assert.Equal(30, PlayerPrefs.GetInt(GameScore.BEST_SCORE));
		Assert.Equal(90, PlayerPrefs.GetInt(GameScore.TOTAL_SCORE));
		Assert.False(score.MinusScore(100));
		Assert.True(score.MinusScore(40));
		Assert.Equal(50, PlayerPrefs.GetInt(GameScore.TOTAL_SCORE));
	}

	[Fact]
	public void EscapeTwiceWithinThreeSecondsQuits() {
		Make<DoubleClickToQuit>("quit");
		Application.quit = false;
		// The Escapes come at about 4 s, 8 s and 9 s: the 4 s gap does nothing, and the 1 s gap
		// quits.
		Run(4f);
		Escape();
		Run(4f);
		Escape();
		Assert.False(Application.quit);
		Run(1f);
		Escape();
		Assert.True(Application.quit);
	}

	static void Escape() {
		// The key counts as released for this one frame only; Frame clears it at its end.
		Input.keyReleased = KeyCode.Escape;
		Engine.Frame();
	}
}
