/*
 * Controls a ground enemy that shoots at player 1, and in two-player mode at player 2, when either
 * is roughly level and in range. The range is 5, or 10 for objects tagged Enemy04. On stage 4 it
 * also walks toward player 1 until within 5 units. Each hit doubles its detection range before Hp
 * is lowered, and the killing hit pays goldvalue to the shooting player. Setplayer runs in Awake,
 * so the tagged players and GameModeControl.gmc must already exist when the enemy is spawned.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyControl : MonoBehaviour {

	//敌人的初始血量
	public float Hp;

	//击杀奖励
	public float goldvalue;
	//敌人的移动速度
	public float moveSpeed;

	//动画播放组件
	private Animator anima;

	//敌人子弹的预制子件，炮口位置
	public GameObject bulletPerfab;
	public Transform gunpos;
	//射击间隔时间
	public float coldtime;

	//是否可以射击
	private bool canshoot;

	//暂时存的值
	public static EnemyControl _Enemy01;

	//存敌人的路径
	private List<Transform> path;

	//双人模式下，使敌机依次看向两个玩家
	public Transform player1;
	public Transform player2;

	//记录当前巡逻点
	private int pointindex;

	//标志敌人是否已追到玩家
	private bool iscatch;
	//记录敌人下一步目标
	private Vector2 nextpoint;
	
	private Rigidbody2D rigi;

	//判断地板
	private bool isground;

	//进行射击的距离
	private float distance;

	//判断是否找到玩家
	public bool hasfoundplayer;
	
	//播放器
	private AudioSource audio;

	// Use this for initialization
	void Awake () {
		distance = 5;
		// Enemy04 sees twice as far. EnemyHurt01 and EnemyHurt02 later double whatever is set
		// here.
		if (gameObject.tag == "Enemy04") {
			distance = 10;
		}
		audio = GetComponent<AudioSource>();
		hasfoundplayer = false;
		//找到玩家
		Setplayer();
		//初始化不在地面上
		isground = false;

		rigi = GetComponent<Rigidbody2D> ();
		//初始化下一步目标
		nextpoint =  new Vector2 ();
		//初始化未抓到
		iscatch = false;

		_Enemy01 = this;
		//枪支冷却完毕，允许射击
		canshoot = true;
		//定义了敌人的移动路线
		path = new List<Transform>();
		//anim组件
		anima = GetComponent<Animator> ();
		//敌人射击间隔
		coldtime = 1;
	}

	void Start () {

	}

	public void Setplayer(){
		player1 = GameObject.FindGameObjectWithTag ("Player1").transform;
		
		//枪支冷却完毕，允许射击
		canshoot = true;		
		if(GameModeControl.gmc.mode == 2){
			player2 = GameObject.FindGameObjectWithTag ("Player2").transform;
		}
		hasfoundplayer = true;
	}

	// Update is called once per frame
	void Update () {
		if (hasfoundplayer) {
			EnemyAttack ();
		}

			// The chase uses player 1 only, even in two-player mode.
			if(GameModeControl.gmc.Stage == 4){
				EnemyMoveto(player1.transform.position);
			}


		// canshoot starts true, so the first shot needs no wait.
		if (!canshoot) {
			coldtime -= Time.deltaTime;
			if (coldtime < 0.1){
				coldtime = 1;
				canshoot = true;
			}
		}

		// Enemies that fall below y -10 are removed.
		if (transform.position.y < -10) {
			Destroy(gameObject);
		}
	}

	void EnemyAttack(){



		//单人模式下，只检测与玩家的距离
		if (Mathf.Abs (player1.position.y - transform.position.y) < 1 && Vector2.Distance (player1.position, transform.position) < distance) {
			
			EnemyTowards(player1.transform.position);
			
			//播放敌人攻击动画
			anima.SetBool("isAttack",true);
			
			if (canshoot){
				audio.Play();
				GameObject bullit1 = Instantiate (bulletPerfab, gunpos.position, Quaternion.identity) as GameObject;
				bullit1.GetComponent<BulletControl> ().bt = BulletType.Enemy01;
				// BulletControl reads this transform's scale in its Start to aim left or right.
				bullit1.GetComponent<BulletControl> ().player = transform;
				//Enemy04基础伤害要高一些
				if(gameObject.tag == "Enemy04"){
					// Enemy04 bullets deal 20 whatever the prefab's hurtNum is; other enemies keep
					// the prefab value.
					bullit1.GetComponent<BulletControl> ().hurtNum = 20;
				}
				//造成的伤害由prefab决定
				Destroy (bullit1, 5);
				canshoot = false;
			}
		}
		else{
			//超出检测范围的停止攻击动画
			anima.SetBool("isAttack", false);
		}
		//双人模式下，再检测两个玩家的位置
		//符合攻击距离则射击
		if(GameModeControl.gmc.mode == 2){
			// Both players share one cooldown, and player 1 is checked first, so player 2 draws a
			// shot only in a frame where player 1 did not.
			if(Mathf.Abs (player2.position.y - transform.position.y) < 1 && Vector2.Distance (player2.position, transform.position) < distance){
				
				EnemyTowards(player2.transform.position);
				
				//播放敌人攻击动画
				anima.SetBool("isAttack",true);
				
				if (canshoot){
					audio.Play();
					GameObject bullit1 = Instantiate (bulletPerfab, gunpos.position, Quaternion.identity) as GameObject;
					bullit1.GetComponent<BulletControl> ().bt = BulletType.Enemy01;
					bullit1.GetComponent<BulletControl> ().player = transform;
					if(gameObject.tag == "Enemy04"){
						bullit1.GetComponent<BulletControl> ().hurtNum = 20;
					}
					//造成的伤害由prefab决定
					Destroy (bullit1, 5);
					canshoot = false;
				}
			}
		}
	}

	/// <summary>
	/// 敌人向玩家移动
	/// </summary>
	/// <param name="pos">Position.</param>
	void EnemyMoveto(Vector2 pos){
		anima.SetBool ("isMove", true);
		//条件满足才允许移动
		if (Vector2.Distance (transform.position, pos) > 5 && Mathf.Abs (player1.position.y - transform.position.y) < 1) {
			if (transform.position.x - pos.x > 0){
				transform.Translate (-moveSpeed * Time.deltaTime, 0, 0);
			}
			else{
				transform.Translate (moveSpeed * Time.deltaTime, 0, 0);
			}
		} else {
			iscatch = true;
			anima.SetBool("isMove", false);
		}
	}

	/// <summary>
	/// 使敌机看向当前玩家位置
	/// </summary>
	/// <param name="pos">Position.</param>
	void EnemyTowards(Vector2 pos){
		// A half-unit dead zone stops the sprite from flipping when the player is nearly straight
		// above or below.
		if (pos.x - transform.position.x > 0.5) {
			if(transform.localScale.x > 0){
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}

		}
		else if(pos.x - transform.position.x < -0.5){
			if(transform.localScale.x < 0){
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}
		}
	}


	///受伤调用函数
	/// <summary>
	/// Prop the bullet hurt.
	/// </summary>
	/// <param name="num">Number.</param>
	void EnemyHurt01(float num){
		//受伤后视野增大 
		distance = distance * 2;

		//播放hurt动画
		anima.SetBool ("isHurt", true);
		//减去血量
		Hp = Hp - num;
		//死亡
		if(Hp <= 0){
			//为击杀的player加钱
			GameObject.FindWithTag("Player1").GetComponent<PlayerControl>().GC += goldvalue;
			//显示玩家n增加的金币数量
			GameObject.FindWithTag("Player1").GetComponent<PlayerControl> ().goldText.text = GameObject.FindWithTag("Player1").GetComponent<PlayerControl>().GC.ToString ();
			Destroy(gameObject);
		}
	}
	
	void EnemyHurt02(float num){
		distance = distance * 2;


		//播放hurt动画
		anima.SetBool ("isHurt", true);
		//减去血量
		Hp = Hp - num;
		//死亡
		if(Hp <= 0){
			//为击杀的player加钱
			GameObject.FindWithTag("Player2").GetComponent<PlayerControl>().GC += goldvalue;
			//显示玩家n增加的金币数量
			GameObject.FindWithTag("Player2").GetComponent<PlayerControl> ().goldText.text = GameObject.FindWithTag("Player2").GetComponent<PlayerControl>().GC.ToString ();
			Destroy(gameObject);
		}
	}
	


	void OnCollisionEnter2D(Collision2D other){
		//子弹碰
		if (other.collider.tag == "Bullet01") {
			// Damage is read from the bullet here and passed on as a number.
			float hurtnum = other.collider.gameObject.GetComponent<BulletControl> ().hurtNum;
			//调用hurt函数
			EnemyHurt01(hurtnum);
		}
		//子弹碰
		if (other.collider.tag == "Bullet02") {
			float hurtnum = other.collider.gameObject.GetComponent<BulletControl> ().hurtNum;
			//调用hurt函数
			EnemyHurt02(hurtnum);
		}
		
		//判断是否探测到地板
		if (other.collider.tag == "Ground") {
			//表示在跳动后已经落地
			isground = true;
		}
	}


	void EnemyJump(){
		if(isground){
			// An upward force of 400. The speed set to 3 stays after landing.
			rigi.AddForce(Vector2.up * 400);
			//加速跑远
			moveSpeed = 3;
			isground = false;
		}
	}

}
