/*
 * Drives one player character. Each frame it reads that player's own keys to move, shoot, jump and
 * toggle the shop, and its collision handler deals with landing, food, bullets, enemies and
 * crates. Hp and Mp are mirrored into the XueTiao and NengLiangTiao fill bars. A full Mp bar swaps
 * the object for a stronger prefab through PlayerGunUp. Falling below y = -5 or losing all Hp ends
 * the round or hands the camera to the partner, depending on GameModeControl.gmc.mode and players.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// 角色状态控制
public class PlayerControl : MonoBehaviour {
	// 生命
	public float Hp;
	// 能量
	public float Mp;
	// 金币
	public float GC;
	// 角色移动速度
	public float moveSpeed;
	// 角色移动速度
	private float moveSpeed01;
	// 子弹伤害
	public float attackPow;

	// 角色跳跃键码
	public KeyCode jumpKey;
	// 角色向左键码
	public KeyCode leftKey;
	// 角色向右键码
	public KeyCode rightKey;
	// 角色射击键码
	public KeyCode attackKey;
	// 打开商店
	public KeyCode openKey;
	// 角色动画控制器
	private Animator anima;
	// 角色刚体控制
	private Rigidbody2D rigi;
	// 角色是否落地
	private bool isOnGround;
	// 角色音效控制
	private AudioSource audio;
	// 音效列表
	public List<AudioClip> audioClips;
	// 子弹
	public GameObject bulletperfab;
	// 射击位置
	public Transform gunpos;
	// 自身引用，用于其他脚本使用
	public static PlayerControl _Player;
	// 角色等级替换
	public GameObject level0;
	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	// 商店位置
	public Transform shop;
	// 商店面板
	public GameObject shopPanel;
	// 商店是否打开
	private bool isShopOpen;
	// 血条
	public Image XueTiao;
	// 能量条
	public Image NengLiangTiao;
	// 角色枪械等级
	private int gunlevel;
	// UI显示
	public int playerindex;
	// 结算界面-胜利
	public GameObject FinishPanel;
	// 结算界面-失败
	public GameObject FinishPanelb;
	// 胜利玩家
	public Text winerText;
	// 结束语
	public Text finishText;
	// 金钱文本
	public Text goldText;
	// 是否可以打开商店
	public bool canshopping;
	// 撞击次数
	public int pengcount;
	// 武器箱子
	public GameObject awordBox;
	/// <summary>
	/// Shield prefab spawned when this player touches a Box; the spawned HuDonControl keeps it on
	/// this player's position.
	/// </summary>
	public GameObject HuDun;
	// 已拾取的护盾
	private HuDonControl huDonControl;

	/// <summary>
	/// Instantiate runs Awake immediately, so a replacement made by PlayerGunUp gets these defaults
	/// first and then the copied values; _Player ends up pointing at whichever instance woke last.
	/// </summary>
	void Awake () {
		// 撞击次数
		pengcount = 0;
		// 不能打开商店
		canshopping = false;
		// 枪械等级
		gunlevel = 0;
		// 角色生命初始化
		Hp = 100;
		// 能量初始化
		Mp = 0;
		// 金币初始化
		GC = 0;
		// 商店关闭
		isShopOpen = false;
		// 设置角色自身引用
		_Player = this;
		// 角色在地上
		isOnGround = true;
		// 获取组件
		anima = this.GetComponent<Animator> ();
		rigi = this.GetComponent<Rigidbody2D>();
		audio = this.GetComponent<AudioSource> ();
	}

	void Start () {
	}

	void Update () {
		// 角色运动
		PlayerMove ();
		// 角色攻击
		PlayerAttack ();
		// 角色跳跃
		PlayerJump ();
		// 打开商店
		OpenShop ();
		// 跌落
		if (transform.position.y < -5) {
			// A fall is handled by mode: mode 1 finishes, mode 2 finishes if only one player is
			// left and otherwise hands over the camera, and mode 3 names the other player as
			// winner.
			if(GameModeControl.gmc.mode == 2)
			{
				if(GameModeControl.gmc.players == 1)
				{
					Finish ();	
				}
				else if(GameModeControl.gmc.players == 2)
				{
					if(tag == "Player1")
					{
						// The camera switches from FollowTarget2 to FollowTarget on the partner
						// with its x snapped there, and players drops to 1 so the next loss ends
						// the game.
						GameObject maincamera = GameObject.Find("Main Camera");
						maincamera.GetComponent<FollowTarget2>().enabled = false;
						GameObject P2 = GameObject.FindWithTag("Player2");
						maincamera.transform.position = new Vector3(P2.transform.position.x,maincamera.transform.position.y,maincamera.transform.position.z);
						maincamera.GetComponent<FollowTarget>().enabled = true;
						maincamera.GetComponent<FollowTarget>().player = P2.transform;
						GameModeControl.gmc.players = 1;
					}
					else if(tag == "Player2")
					{
						GameObject maincamera = GameObject.Find("Main Camera");
						maincamera.GetComponent<FollowTarget2>().enabled = false;
						GameObject P1 = GameObject.FindWithTag("Player1");
						maincamera.transform.position = new Vector3(P1.transform.position.x,maincamera.transform.position.y,maincamera.transform.position.z);
						maincamera.GetComponent<FollowTarget>().enabled = true;
						maincamera.GetComponent<FollowTarget>().player = P1.transform;
						GameModeControl.gmc.players = 1;
					}
				}
			}
			else if(GameModeControl.gmc.mode == 1)
			{
				Finish();
			}
			else if(GameModeControl.gmc.mode == 3)
			{
				if(playerindex == 1)
				{
					winerText.text = "Player2 is Winner";
				}
				else
				{
					winerText.text = "Player1 is Winner";
				}
				GetComponent<PlayerControl>().FinishPanel.SetActive(true);
			}
			// Moving the body to y = 100 and removing its Rigidbody2D keeps it from falling again,
			// so this branch does not fire on later frames.
			transform.position = new Vector2(0,100);
			Destroy(rigi);
		}
	}

	// 角色向左向
	void PlayerMove()
	{
		if (Input.GetKey (leftKey)) {
			// Facing is done by mirroring the x scale: negative means facing left, and the scale
			// is flipped only when facing the wrong way.
			if (transform.localScale.x > 0) {
				transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}
			if(isOnGround)
			{
				anima.SetBool ("isRun", true);
			}
			transform.Translate(new Vector2(-1,0) * Time.deltaTime * moveSpeed);
		} else if (Input.GetKey (rightKey)) {
			if (transform.localScale.x < 0) {
				transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}
			if(isOnGround)
			{
				anima.SetBool ("isRun", true);
			}
			transform.Translate(new Vector2(1,0) * Time.deltaTime * moveSpeed);
		} else {
			anima.SetBool ("isRun", false);
		}
	}
	
	// 射击
	void PlayerAttack()
	{
		if (Input.GetKeyDown (attackKey)) {
			// audioClips is indexed by action: 0 landing, 1 jump, 2 shot, 3 energy food, 4 health
			// food, so the list needs at least five clips.
			audio.clip = audioClips[2];
			audio.Play();
			anima.SetBool("isAttack",true);
			GameObject go = Instantiate (bulletperfab, gunpos.position, Quaternion.identity) as GameObject;
			go.GetComponent<BulletControl>().bt = BulletType.Player;
			go.GetComponent<BulletControl>().player = this.transform;
			// The tag marks whose bullet it is; the collision handler treats both tags as damaging
			// only in mode 3. Bullets that hit nothing are removed after 5 seconds.
			if(playerindex == 1)
			{
				go.tag = "Bullet01";
			}
			else
			{
				go.tag = "Bullet02";
			}
			Destroy(go,5);
		} else {
			anima.SetBool("isAttack",false);
		}
	}
	
	// 跳跃
	void PlayerJump()
	{
		if (Input.GetKeyDown (jumpKey)) {
			if(isOnGround)
			{
				audio.clip = audioClips[1];
				audio.Play();
				// Jumping works only while grounded; air speed drops to 3 and landing on Ground
				// sets 5, so the inspector value of moveSpeed lasts only until the first jump or
				// landing.
				rigi.AddForce(Vector2.up * 400);
				isOnGround = false;
				moveSpeed = 3;
			}
		}
	}

	void OnCollisionEnter2D (Collision2D other)
	{
		if (other.collider.tag == "Ground") {
			audio.clip = audioClips[0];
			audio.Play();
			isOnGround = true;
			moveSpeed = 5;
		}

		// Called for every collision; EatFood filters by the other object's tag itself.
		EatFood (other.gameObject);

		if (other.collider.tag == "Bullet01" || other.collider.tag == "Bullet02") {
			if(GameModeControl.gmc.mode == 3)
			{
				GetHurtInFight(other.gameObject);
			}
		}

		if (other.collider.tag == "EnemyBullet" || other.collider.tag == "Dog") {
			GetHurtInSD(other.gameObject);
		}

        // The box appears exactly on the tenth Aword hit, since the counter keeps rising past 10;
        // PlayerGunUp does not copy pengcount, so a replacement counts again from 0.
        if (other.collider.tag == "Aword")
        {
            pengcount++;
            if(pengcount == 10)
            {
                awordBox.SetActive(true);
            }
        }

		if(other.collider.tag == "Box")
		{
			 GameObject go = Instantiate (HuDun, transform.position, Quaternion.identity) as GameObject;
			huDonControl = go.GetComponent<HuDonControl>();
			huDonControl.player = transform;
			awordBox.SetActive(false);
		}
	}

	void OpenShop()
	{
		// Each player opens the shop with its own openKey.
		if (Input.GetKeyDown (openKey) && canshopping) {
			// Pressing the key away from the shop or while it is open closes the panel.
			if(Vector2.Distance(transform.position,shop.position)<2 && isShopOpen == false)
			{
				shopPanel.SetActive(true);
				// The gold amount is read back from the gold label, so goldText must hold a plain
				// integer or int.Parse throws.
				BuythingsControl.bc.goldCount = int.Parse(goldText.text);
				BuythingsControl.bc.playerindex = playerindex;
				BuythingsControl.bc.ChangeButton();
				isShopOpen = true;
			}else{
				shopPanel.SetActive(false);
				isShopOpen = false;
			}
		}
	}

	// 升级武器
	public void PlayerGunUp(int n)
	{
		// Replaces this object with the level n prefab (1–4) at the same spot, copying stats, UI
		// references, gun level, tag and shield; fields not copied, such as canshopping and
		// moveSpeed, come from the prefab and its Awake.
		GameObject change = null;
		Debug.Log (n);

		switch (n) {
		case 1:
			change = Instantiate(level1,transform.position,transform.rotation) as GameObject;
			break;
		case 2:
			change = Instantiate(level2,transform.position,transform.rotation) as GameObject;
			break;
		case 3:
			change = Instantiate(level3,transform.position,transform.rotation) as GameObject;
			break;
		case 4:
			change = Instantiate(level4,transform.position,transform.rotation) as GameObject;
			break;
		default:
			break;
		}
		change.GetComponent<PlayerControl> ().Hp = Hp;
		change.GetComponent<PlayerControl> ().Mp = Mp;
		change.GetComponent<PlayerControl> ().GC = GC;
		change.GetComponent<PlayerControl> ().NengLiangTiao = NengLiangTiao;
		change.GetComponent<PlayerControl> ().FinishPanel = FinishPanel;
		change.GetComponent<PlayerControl> ().winerText = winerText;
		change.GetComponent<PlayerControl> ().XueTiao = XueTiao;
		change.GetComponent<PlayerControl> ().shop = shop;
		change.GetComponent<PlayerControl> ().shopPanel = shopPanel;
		change.GetComponent<PlayerControl> ().gunlevel = gunlevel;
		change.GetComponent<PlayerControl> ().playerindex = playerindex;
		change.GetComponent<PlayerControl> ().FinishPanelb = FinishPanelb;
		change.GetComponent<PlayerControl> ().finishText = finishText;
		change.GetComponent<PlayerControl> ().goldText = goldText;
		// Copying the tag keeps the Player1/Player2 tag lookups and checks working on the
		// replacement.
		change.tag = tag;
		change.GetComponent<PlayerControl> ().awordBox = awordBox;
		change.GetComponent<PlayerControl> ().huDonControl = huDonControl;
		if (huDonControl != null)
			huDonControl.player = change.transform;
		// Player two's keys are set explicitly to Keypad1, the arrows and Keypad2; player one's
		// replacement keeps the prefab's own bindings.
		if (playerindex == 2)
		{
			change.GetComponent<PlayerControl>().attackKey = KeyCode.Keypad1;
			change.GetComponent<PlayerControl>().jumpKey = KeyCode.UpArrow;
			change.GetComponent<PlayerControl>().leftKey = KeyCode.LeftArrow;
			change.GetComponent<PlayerControl>().rightKey = KeyCode.RightArrow;
			change.GetComponent<PlayerControl>().openKey = KeyCode.Keypad2;
		}
		// Destroy takes effect at the end of the frame, so the camera and enemy retargeting below
		// still runs.
		Destroy (this.gameObject);
		GameObject maincamera = GameObject.Find ("Main Camera");
		maincamera.GetComponent<FollowTarget> ().player = change.transform;
		if (playerindex == 1) {
			maincamera.GetComponent<FollowTarget2> ().player1 = change.transform;
			if (EnemyControl._Enemy01 != null)
				EnemyControl._Enemy01.player1 = change.transform;
			if (Enemy03Control.enemy03 != null)
				Enemy03Control.enemy03.player1 = change.transform;
		} else if (playerindex == 2) {
			maincamera.GetComponent<FollowTarget2> ().player2 = change.transform;
			if (EnemyControl._Enemy01 != null)
				EnemyControl._Enemy01.player2 = change.transform;
			if (Enemy03Control.enemy03 != null)
				Enemy03Control.enemy03.player2 = change.transform;
		}
	}
	
	// 吃食物
	private void EatFood(GameObject food)
	{
		// Each energy food adds 1 Mp, shown in tenths. Example: at Mp 8 the next food makes Mp 9,
		// which resets Mp to 0 and, while gunlevel is below 4, raises gunlevel from 0 to 1 and
		// calls PlayerGunUp(1); both are changed first so the replacement inherits them.
		if (food.tag == "Food_Pow") {
			audio.clip = audioClips[3];
			audio.Play();
			Mp += 1;
			NengLiangTiao.fillAmount = Mp/10f;
			if(Mp == 9)
			{
				Mp = 0;
				if(gunlevel < 4)
				{
					gunlevel ++;
					PlayerGunUp(gunlevel);
				}
				NengLiangTiao.fillAmount = Mp;
			}
			Destroy(food);
		} else if (food.tag == "Food_Hert") {
			audio.clip = audioClips[4];
			audio.Play();
			// Health food heals 20 up to a cap of 100; for example Hp 90 becomes 110 and is
			// clamped to 100. At full Hp nothing changes, but the food is still consumed.
			if(Hp < 100)
			{
				Hp += 20;
				if(Hp > 100)
				{
					Hp = 100;
				}
				XueTiao.fillAmount = Hp/100;
			}
			Destroy(food);
		}
	}
	
	// 对战模式受伤
	private void GetHurtInFight(GameObject bullet)
	{
		// Any player bullet subtracts its hurtNum; the result panel appears only once Hp is
		// strictly below 0, so a hit landing exactly on 0 does not end the match.
		float hurtNum = bullet.GetComponent<BulletControl> ().hurtNum;
		Hp -= hurtNum;
		XueTiao.fillAmount = Hp/100;
		Destroy (bullet);
		if (Hp < 0) {
			if(playerindex == 1)
			{
				winerText.text = "Player2 is Winner";
			}
			else
			{
				winerText.text = "Player1 is Winner";
			}
			GetComponent<PlayerControl>().FinishPanel.SetActive(true);
		}
	}

	// 单人受伤
	private void GetHurtInSD(GameObject bullet)
	{
		float hurtNum = 0;
		// Enemy bullets deal their own hurtNum and are destroyed; a Dog deals a flat 10 and stays.
		if (bullet.tag == "EnemyBullet") {
			hurtNum = bullet.GetComponent<BulletControl> ().hurtNum;
			Destroy (bullet);
		}
		else
		{
			hurtNum = 10;
		}
		Hp -= hurtNum;
		// Example: with Hp 5, a Dog hit leaves -5, and -5 + 10 = 5 ≥ 0, so the outcome below runs;
		// another hit leaves -15, and -15 + 10 = -5, so it is skipped.
		XueTiao.fillAmount = Hp/100;
		// 只在血量跌破0的那一击结算，已倒下的角色再受伤不再结算
		if (Hp < 0 && Hp + hurtNum >= 0) {
			// In mode 1 the loss also stops the camera following and disables this script, which
			// ends all input handling in Update.
			if(GameModeControl.gmc.mode == 1)
			{
				Finish();
				// 关机
				GameObject maincamera = GameObject.Find ("Main Camera");
				maincamera.GetComponent<FollowTarget>().enabled = false;
				GetComponent<PlayerControl>().enabled = false;
			}
			if(GameModeControl.gmc.mode == 2)
			{
				if(GameModeControl.gmc.players == 2)
				{
					if(tag == "Player1")
					{
						GameObject maincamera = GameObject.Find("Main Camera");
						maincamera.GetComponent<FollowTarget2>().enabled = false;
						GameObject P2 = GameObject.FindWithTag("Player2");
						maincamera.transform.position = new Vector3(P2.transform.position.x,maincamera.transform.position.y,maincamera.transform.position.z);
						maincamera.GetComponent<FollowTarget>().enabled = true;
						maincamera.GetComponent<FollowTarget>().player = P2.transform;
						GameModeControl.gmc.players = 1;
					}
					else if(tag == "Player2")
					{
						GameObject maincamera = GameObject.Find("Main Camera");
						maincamera.GetComponent<FollowTarget2>().enabled = false;
						GameObject P1 = GameObject.FindWithTag("Player1");
						maincamera.transform.position = new Vector3(P1.transform.position.x,maincamera.transform.position.y,maincamera.transform.position.z);
						maincamera.GetComponent<FollowTarget>().enabled = true;
						maincamera.GetComponent<FollowTarget>().player = P1.transform;
						GameModeControl.gmc.players = 1;
					}
				}
				// Only the second co-op death, or a death after a fall set players to 1, ends the
				// game.
				else if(GameModeControl.gmc.players == 1)
				{
					Finish();
				}
			}
		}
	}

	// 结束
	private void Finish()
	{
		// Shows the defeat panel with a fixed closing message.
		finishText.text = "Don't be sad man";
		GetComponent<PlayerControl>().FinishPanelb.SetActive(true);
	}

	/// <summary>
	/// Restores full health and a full bar; public so other scripts can trigger it.
	/// </summary>
	public void GetHp()
	{
		Hp = 100;
		XueTiao.fillAmount = 1;
	}
}
