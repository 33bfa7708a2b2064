/*
 * Drives the tilt-controlled ball. While ballState is 0, device acceleration sets 2D gravity,
 * speed sets the rolling volume, and the elapsed-time label updates each frame. Entering a hole
 * trigger sets state 1 or 2, stops the ball and removes its collider. For hole2 it also saves the
 * time if that beats the scene's record. FixedUpdate then pulls the ball into the hole while it
 * shrinks and fades, and it shows the game-over panel once the ball is invisible.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	//0 正在游戏中，1 掉落坑1，2掉入坑坑2
	private int ballState = 0;
	//小球落入坑时的移动速度
	private float moveSpeed = 1f;
	//碰撞检测时的时间
	private float lastHitTime;
	//移动的位置，到达目标碰撞时执行逻辑
	private Vector3 holePosition;

	private SpriteRenderer sr;
	private Rigidbody2D rb2D; 

	public AudioSource audioSourceRoll;
	public AudioSource audioSourceHit;
	public AudioClip[] clips;
	public Sprite[] ballSprites;

	private Text txt_time;
	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer>();
		rb2D = GetComponent<Rigidbody2D>();

		//随机球样式
		sr.sprite = ballSprites[Random.Range(0, ballSprites.Length)];
		txt_time = GameObject.Find("Canvas").transform.Find("txt_time").gameObject.GetComponent<Text>();
	}

	// Update is called once per frame
	void Update () {
		if (ballState == 0) {
			//设置重力感应
			Physics2D.gravity = new Vector2(Input.acceleration.x, Input.acceleration.y) * 8f;

			// Squared speed over 30, clamped to 0–1, gives the volume: a squared speed of 15 plays
			// at 0.5, and 30 or more plays at full volume.
			float ballSpeedSqr = Mathf.Pow(rb2D.velocity.x, 2) + Mathf.Pow(rb2D.velocity.y, 2);
			audioSourceRoll.volume = Mathf.Clamp01(ballSpeedSqr / 30f);

			float time = Time.timeSinceLevelLoad;//获得从游戏加载到现在的时间
			// For example, 75.5 s gives "01:15.50", which the replace turns into "01:15:50". This
			// fixed-width form lets record times be compared as strings.
			string timeStr = ((int)time / 60).ToString("00") + ":" + (time % 60).ToString("00.00");
			txt_time.text = timeStr.Replace(".", ":");
		} else {
			audioSourceRoll.volume = 0;
		}
	}

	void FixedUpdate () {
		if(ballState == 1 || ballState == 2){
			transform.position = Vector3.MoveTowards(transform.position, holePosition, Time.fixedDeltaTime * moveSpeed);
			//逐渐变小
			transform.localScale = transform.localScale * 0.92f;
			//逐渐变透明
			sr.color = new Color(sr.color.r - 0.01f, sr.color.g - 0.01f, sr.color.b - 0.01f, sr.color.a - 0.06f);
			// Alpha drops 0.06 per step, so the ball fades out in about 17 fixed steps. This
			// branch keeps running afterwards, but ShowGameOverState acts only once.
			if(sr.color.a <= 0.01f){
				ShowGameOverState(ballState);
				Destroy(gameObject, 3f);
			}
		}
	}

	void OnTriggerEnter2D (Collider2D coll){
		//碰到hole1
		if("hole1" == coll.gameObject.tag && ballState == 0){
			ballState = 1;
			holePosition = coll.transform.position;
			rb2D.velocity = Vector2.zero;
			PlaySound(1);
			// Without a collider, no further triggers or wall sounds fire during the fall.
			Destroy(GetComponent<Collider2D>());
		}
		//碰到hole2
		else if("hole2" == coll.gameObject.tag && ballState == 0){
			ballState = 2;
			holePosition = coll.transform.position;
			rb2D.velocity = Vector2.zero;
			PlaySound(2);
			Destroy(GetComponent<Collider2D>());

			string sceneName = SceneManager.GetActiveScene().name;
			string timeKeep = PlayerPrefs.GetString(sceneName, string.Empty);
			// A lexical comparison orders the times because both use the same zero-padded format.
			// An empty stored value means no record exists yet.
			if(txt_time.text.CompareTo(timeKeep) < 0 || string.Empty == timeKeep)
				PlayerPrefs.SetString(sceneName, txt_time.text);
		}
		//碰到双倍重力场
		else if ("double" == coll.tag){
			coll.transform.GetChild(0).gameObject.SetActive(true);//显示引方向控制的箭头
			PlaySound(3);
		}
		//碰到弹簧
		else if ("spring" == coll.tag){
			rb2D.velocity = (transform.position - coll.transform.position).normalized * 6f;
			PlaySound(4);
		}
		//碰到钥匙
		else if("yaoshi" == coll.tag){
			Destroy(coll.gameObject);
			PlaySound(5);
		}
		//碰到横隔板开启
		else if ("expand_on" == coll.tag){
			// The trigger and its bar share a parent, and the bar's state is read in its next
			// FixedUpdate.
			coll.transform.parent.GetComponentInChildren<ExpandBar>().barState = 1;
			PlaySound(6);
		}else if("expand_off" == coll.tag){
			coll.transform.parent.GetComponentInChildren<ExpandBar>().barState = -1;
			PlaySound(6);
		}
	}

	void OnCollisionEnter2D (Collision2D coll) {
		//碰撞墙体声音
		if("wall" == coll.gameObject.tag || "bar" == coll.gameObject.tag){
			// Wall and bar hits sound at most once per 0.8 s of level time.
			if((Time.timeSinceLevelLoad - lastHitTime) > 0.8f){
				PlaySound(0);
				lastHitTime = Time.timeSinceLevelLoad;
			}
		}
	}

	//播放音效
	void PlaySound(int index) {
		audioSourceHit.clip = clips[index];
		audioSourceHit.Play();
	}

	//显示游戏成功失败的标志
	void ShowGameOverState(int state){
		GameObject img_gameOver = GameObject.Find("Canvas").transform.Find("img_gameOver").gameObject;
		if(!img_gameOver.activeSelf){
			img_gameOver.SetActive(true);
			img_gameOver.GetComponent<GameOverUI>().GameOverInfo(state);
		}
	}
}
