// Does the engine's part for one level: when scene_levelA1 loads, builds in code the objects that scene would hold,
// then tilts the device by the two numbers given (Input.acceleration x and y) and runs frames until the game is over.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

class Program {
	static int Main(string[] args) {
		// LoadScene here calls sceneLoaded at once, so the handler must be in place before the
		// button loads the level; it builds the same objects whatever scene it is given.
		SceneManager.sceneLoaded = scene => BuildLevel();
		GameObject levelList = new GameObject("levelList");
		UILevelDetialManager buttons = levelList.AddComponent<UILevelDetialManager>();
		buttons.audioSource = levelList.AddComponent<AudioSource>();
		buttons.GoToSceneName("scene_levelA1");

		// args[0] is the x tilt and args[1] the y tilt; the invariant culture reads 0.5 the same
		// on any locale, and fewer than two arguments throw before any frame runs.
		Input.acceleration = new Vector3(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture));
		// The panel starts hidden and GameObject.Find skips inactive objects, so it is reached
		// through the canvas's Transform.Find, which does not check activity.
		Transform canvas = GameObject.Find("Canvas").transform;
		GameObject panel = canvas.Find("img_gameOver").gameObject;
		// At 0.02 s a frame, 3000 frames are 60 s of game time; the loop stops on the first frame
		// that shows the panel.
		for (int frame = 0; frame < 3000 && !panel.activeSelf; frame++) Engine.Frame();
		if (!panel.activeSelf) {
			System.Console.WriteLine("No game over after 60 s: the ball reached no hole.");
			return 1;
		}
		GameOverUI gameOver = panel.GetComponent<GameOverUI>();
		System.Console.WriteLine(gameOver.txt_statue.text);
		System.Console.WriteLine(gameOver.txt_yourTime.text);
		System.Console.WriteLine(gameOver.txt_bestTime.text);
		System.Console.WriteLine("txt_time " + canvas.Find("txt_time").GetComponent<Text>().text + ", bt_next shown: " + gameOver.bt_next.activeSelf);
		return 0;
	}

	// A ball between two holes: hole1 two units above it, hole2 two units below.
	static void BuildLevel() {
		GameObject canvas = new GameObject("Canvas");
		Add<Text>("txt_time", canvas);
		GameOverUI gameOver = Add<GameOverUI>("img_gameOver", canvas);
		GameObject panel = gameOver.gameObject;
		gameOver.txt_statue = Add<Text>("txt_statue", panel);
		gameOver.txt_yourTime = Add<Text>("txt_yourTime", panel);
		gameOver.txt_bestTime = Add<Text>("txt_bestTime", panel);
		gameOver.bt_next = Add<Transform>("bt_next", panel).gameObject;
		panel.SetActive(false);

		GameObject ball = new GameObject("ball");
		ball.AddComponent<SpriteRenderer>();
		ball.AddComponent<Rigidbody2D>();
		ball.AddComponent<Collider2D>();
		PlayerController player = ball.AddComponent<PlayerController>();
		player.audioSourceRoll = ball.AddComponent<AudioSource>();
		player.audioSourceHit = ball.AddComponent<AudioSource>();
		player.clips = Enumerable.Range(0, 7).Select(i => new AudioClip()).ToArray();
		player.ballSprites = new[] { new Sprite(), new Sprite(), new Sprite() };

		// Each hole and the ball have radius 0.5, so a hole is entered once the ball is less than
		// 1 unit from it, that is after it has moved more than 1 unit from the origin.
		Add<Collider2D>("hole1", null, 2f).isTrigger = true;
		Add<Collider2D>("hole2", null, -2f).isTrigger = true;
	}

	/// <summary>
	/// Tags the object with its own name; asking for Transform returns the one every GameObject
	/// already holds instead of adding a second.
	/// </summary>
	static T Add<T>(string name, GameObject parent, float y = 0f) where T : Component, new() {
		GameObject go = new GameObject(name) { tag = name };
		go.transform.parent = parent?.transform;
		go.transform.position = new Vector3(0f, y);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}
