/*
 * Plays small hand-built levels and checks what the ball script leaves on the game-over panel, in
 * PlayerPrefs and on the ball itself. Level builds the objects the scripts reach by name, and Play
 * adds one trigger hole, tilts toward it and runs frames. The other tests zero gravity, so only
 * the objects placed on the ball act on it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : World {
	// scene_levelA3 as small as it can be: the timer, the hidden game-over panel and the ball at the origin.
	static PlayerController Level() {
		SceneManager.LoadScene("scene_levelA3");
		GameObject canvas = new GameObject("Canvas");
		Make<Text>("txt_time", canvas);
		GameOverUI gameOver = Make<GameOverUI>("img_gameOver", canvas);
		gameOver.txt_statue = Make<Text>("txt_statue", gameOver.gameObject);
		gameOver.txt_yourTime = Make<Text>("txt_yourTime", gameOver.gameObject);
		gameOver.txt_bestTime = Make<Text>("txt_bestTime", gameOver.gameObject);
		gameOver.bt_next = new GameObject("bt_next");
		gameOver.gameObject.SetActive(false);
		PlayerController ball = Make<PlayerController>("ball");
		ball.gameObject.AddComponent<SpriteRenderer>();
		ball.gameObject.AddComponent<Rigidbody2D>();
		ball.gameObject.AddComponent<Collider2D>();
		ball.audioSourceRoll = ball.audioSourceHit = ball.gameObject.AddComponent<AudioSource>();
		ball.clips = Enumerable.Range(0, 7).Select(i => new AudioClip()).ToArray();
		ball.ballSprites = new[] { new Sprite() };
		return ball;
	}

	static GameOverUI Play(string hole, float tilt, string keptTime) {
		PlayerController ball = Level();
		PlayerPrefs.SetString("scene_levelA3", keptTime);
		// The hole lies 2 units along the tilt: tilt -1 puts hole2 at y -2 and tilt 1 puts hole1
		// at y 2; keptTime is the time already kept for this level.
		Make<Collider2D>(hole, null, 0f, 2f * tilt).isTrigger = true;
		Input.acceleration = new Vector3(0f, tilt);
		Run(0.3f);
		// After 0.3 s the ball must be more than 0.1 units toward the hole, and the timer text
		// must still begin 00:00:.
		Assert.True(ball.transform.position.y * tilt > 0.1f);
		Assert.Matches(@"^00:00:\d\d$", Timer());
		Run(2f);
		// Find only succeeds once the panel is shown, so a run with no game over gives null here.
		return GameObject.Find("img_gameOver").GetComponent<GameOverUI>();
	}

	static string Timer() {
		return GameObject.Find("txt_time").GetComponent<Text>().text;
	}

	[Fact]
	public void Hole2WinsAndKeepsTheTimeOnlyWhenItBeatsTheKeptOne() {
		GameOverUI gameOver = Play("hole2", -1f, "00:00:01");
		Assert.Equal("成功!", gameOver.txt_statue.text);
		Assert.Equal("通关时间 : " + Timer(), gameOver.txt_yourTime.text);
		// A kept 00:00:01 is not beaten, so it stays the best; later a kept 59:59:99 is replaced
		// by the run's time.
		Assert.Equal("最好纪录 : 00:00:01", gameOver.txt_bestTime.text);
		SpriteRenderer ball = GameObject.Find("ball").GetComponent<SpriteRenderer>();
		// The ball fades out and shrinks, and 3 s later it is destroyed.
		Assert.True(ball.color.a <= 0.01f && ball.transform.localScale.x < 0.5f);
		Run(3f);
		Assert.Null(GameObject.Find("ball"));

		Play("hole2", -1f, "59:59:99");
		Assert.Equal(Timer(), PlayerPrefs.GetString("scene_levelA3"));
	}

	[Fact]
	public void Hole1LosesWithNoNextButtonAndNoBestTime() {
		GameOverUI gameOver = Play("hole1", 1f, string.Empty);
		Assert.Equal("失败!", gameOver.txt_statue.text);
		Assert.Equal("通关时间 : --:--:--", gameOver.txt_yourTime.text);
		Assert.Equal("最好纪录 : --:--:--", gameOver.txt_bestTime.text);
		Assert.False(gameOver.bt_next.activeSelf);
	}

	[Fact]
	public void SpringThrowsTheBallKeyIsTakenAndDoubleFieldShowsItsArrow() {
		PlayerController ball = Level();
		Physics2D.gravity = Vector2.zero;
		// The ball sits at the origin with radius 0.5, so the spring at y -0.5 and both colliders
		// at the origin overlap it and all fire in the first frame.
		Make<Collider2D>("spring", null, 0f, -0.5f).isTrigger = true;
		Make<Collider2D>("yaoshi").isTrigger = true;
		Collider2D field = Make<Collider2D>("double");
		field.isTrigger = true;
		GameObject arrow = Make<Transform>("arrow", field.gameObject).gameObject;
		arrow.SetActive(false);
		Engine.Frame();
		Vector2 velocity = ball.GetComponent<Rigidbody2D>().velocity;
		Assert.Equal(0f, velocity.x, 3);
		Assert.Equal(6f, velocity.y, 3);
		Assert.Null(GameObject.Find("yaoshi"));
		Assert.True(arrow.activeSelf);
	}

	[Fact]
	public void SwitchesMoveTheBarBesideThemUntilItsLimit() {
		Level();
		Physics2D.gravity = Vector2.zero;
		GameObject gate = new GameObject("gate");
		ExpandBar bar = Make<ExpandBar>("bar", gate);
		bar.barState = 0;
		// Both switches sit at the origin under the gate, on top of the ball, so each is entered
		// in the frame after it is made.
		Make<Collider2D>("expand_off", gate).isTrigger = true;
		Run(3f);
		Assert.Equal(-1, bar.barState);
		Assert.InRange(bar.transform.localPosition.y, 0.69f, 0.71f);
		Make<Collider2D>("expand_on", gate).isTrigger = true;
		Run(3f);
		Assert.Equal(1, bar.barState);
		Assert.InRange(bar.transform.localPosition.y, -0.71f, -0.69f);
	}

	[Fact]
	public void WallsAndBarsKnockAtMostOnceInEightTenthsOfASecond() {
		PlayerController ball = Level();
		Physics2D.gravity = Vector2.zero;
		Run(1f);
		// The wall knock sets clips[0], and clearing the clip shows whether the next knock sounds:
		// a bar about 0.52 s later leaves it null, and another bar about 0.94 s after the wall
		// sets it again.
		Make<Collider2D>("wall");
		Engine.Frame();
		Assert.Same(ball.clips[0], ball.audioSourceHit.clip);
		ball.audioSourceHit.clip = null;
		Run(0.5f);
		Make<Collider2D>("bar");
		Engine.Frame();
		Assert.Null(ball.audioSourceHit.clip);
		Run(0.4f);
		Make<Collider2D>("bar");
		Engine.Frame();
		Assert.Same(ball.clips[0], ball.audioSourceHit.clip);
	}
}
