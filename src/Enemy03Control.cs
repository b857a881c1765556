/*
 * Controls a turret enemy with two barrels that does not move. Each frame it checks player 1, and
 * in two-player mode also player 2, for being roughly level and within 5 units, turns to face
 * them, and fires one bullet from each barrel when its cooldown allows. A shot clears canshoot,
 * and Update counts coldtime down to set it again. Bullet hits from either player lower Hp, and
 * the killing shot pays goldvalue to that player. Setplayer is public, and the static enemy03
 * holds the instance that most recently ran Awake.
 */
using UnityEngine;

public class Enemy03Control : MonoBehaviour {
	public float Hp;

	//击杀奖励
	public float goldvalue;

	//动画播放组件
	private Animator anima;

	//敌人子弹的预制子件，炮口位置
	public GameObject bulletPerfab;

	//枪管的位置
	public Transform gunpos1;
	public Transform gunpos2;
	//射击间隔时间
	private float coldtime;

	//是否可以射击
	public bool canshoot;

	//播放器
	private AudioSource audio;

	//进行射击的距离
	private float distance;

	//双人模式下，使敌机依次看向两个玩家
	public Transform player1;
	public Transform player2;

	//判断是否找到玩家
	private bool hasfoundplayer;

	//暂时存的值
	public static Enemy03Control enemy03;

	// Use this for initialization
	void Awake () {
		enemy03 = this;
	}

	void Start () {

		hasfoundplayer = false;



		//找到玩家
		Setplayer();
		//设射击范围
		distance = 5;

	
		audio = GetComponent<AudioSource>();

		//anim组件
		anima = GetComponent<Animator> ();
		Setplayer ();
	}

	public void Setplayer(){
		// Player 2 is looked up only in mode 2; in other modes player2 keeps whatever the
		// inspector assigned, and EnemyAttack does not read it.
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
			// Attack runs before the cooldown tick, so a shot fired this frame also loses this
			// frame's deltaTime.
			EnemyAttack();
		if (!canshoot) {
			coldtime -= Time.deltaTime;
			if (coldtime < 0.1){
				coldtime = 1;
				canshoot = true;
			}
		}
	}

	void EnemyAttack(){

		//单人模式下，只检测与玩家的距离
		if (Mathf.Abs (player1.position.y - transform.position.y) < 1 && Vector2.Distance (player1.position, transform.position) < distance) {

			EnemyTowards(player1.transform.position);

			//播放敌人攻击动画
			anima.SetBool("isAttack",true);

			// Both barrels fire together. Each bullet is destroyed after 5 seconds if nothing has
			// removed it sooner.
			if (canshoot){
				//播放射击音效
				audio.Play();
				GameObject bullit1 = Instantiate (bulletPerfab, gunpos1.position, Quaternion.identity) as GameObject;
				GameObject bullit2 = Instantiate (bulletPerfab, gunpos2.position, Quaternion.identity) as GameObject;

				bullit1.GetComponent<BulletControl> ().bt = BulletType.Enemy01;
				// BulletControl reads this transform's scale in its Start to pick its direction.
				// Start runs after this frame's code, so setting player here is in time.
				bullit1.GetComponent<BulletControl> ().player = transform;
				//造成的伤害由prefab决定
				Destroy (bullit1, 5);

				bullit2.GetComponent<BulletControl> ().bt = BulletType.Enemy01;
				bullit2.GetComponent<BulletControl> ().player = transform;
				//造成的伤害由prefab决定
				Destroy (bullit2, 5);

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
			// Both players share one cooldown, and player 1 is checked first, so player 2 is shot
			// at only in a frame where player 1 did not take the shot.
			if(Mathf.Abs (player2.position.y - transform.position.y) < 1 && Vector2.Distance (player2.position, transform.position) < distance){
				
				EnemyTowards(player2.transform.position);

				//播放敌人攻击动画
				anima.SetBool("isAttack",true);
				
				if (canshoot){
					audio.Play();
					GameObject bullit1 = Instantiate (bulletPerfab, gunpos1.position, Quaternion.identity) as GameObject;
					GameObject bullit2 = Instantiate (bulletPerfab, gunpos2.position, Quaternion.identity) as GameObject;
					
					bullit1.GetComponent<BulletControl> ().bt = BulletType.Enemy01;
					bullit1.GetComponent<BulletControl> ().player = transform;
					//造成的伤害由prefab决定
					Destroy (bullit1, 5);
					
					bullit2.GetComponent<BulletControl> ().bt = BulletType.Enemy01;
					bullit2.GetComponent<BulletControl> ().player = transform;
					//造成的伤害由prefab决定
					Destroy (bullit2, 5);
					
					canshoot = false;
				}
			}
		}
	}

	/// <summary>
	/// 使敌机看向当前玩家位置
	/// </summary>
	/// <param name="pos">Position.</param>
	void EnemyTowards(Vector2 pos){
		// A half-unit dead zone keeps the turret from flipping back and forth when a player is
		// nearly straight above or below.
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

	void OnCollisionEnter2D(Collision2D other){
		//子弹碰
		if (other.collider.tag == "Bullet01") {
			//调用hurt函数
			Enemy03Hurt01(other.gameObject);
		}
		//子弹碰
		if (other.collider.tag == "Bullet02") {
			//调用hurt函数
			Enemy03Hurt02(other.gameObject);
		}
	}

	void Enemy03Hurt01(GameObject gb){
		
		//hurt动画
		anima.SetBool ("isHurt", true);
		//减去血量
		float num = gb.GetComponent<BulletControl>().hurtNum;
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

	void Enemy03Hurt02(GameObject gb){
		
		//hurt动画
		anima.SetBool ("isHurt", true);
		//减去血量
		float num = gb.GetComponent<BulletControl>().hurtNum;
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
}
