/*
 * Drives a dog enemy that waits until it touches ground, then runs to the nearest child of the
 * scene object named pathPoint. Each time it arrives, it picks a neighbouring point at random and
 * runs there. On stage 1 it jumps when moving between points 1 and 2 in either direction. Bullets
 * tagged for each player lower Hp, and a kill adds goldvalue to that player's gold. Falling below
 * y -10 destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DogControl : MonoBehaviour {

	public float Hp;
	public float moveSpeed;
	private Animator anim;

	private bool isground;
	//判断是否已经到了
	private bool iscatch;

	private bool ready;

	private bool canjump;

	/// <summary>
	/// Filled in Start from the children of pathPoint in hierarchy order; points next to each other
	/// by index are the ones the dog walks between.
	/// </summary>
	private List<Transform> pathPoint;

	//判断当前目标
	private int pointIndex;
	/// <summary>
	/// Target of the current leg. pointIndex is advanced to it as soon as it is picked, so while
	/// running, pointIndex already names the destination.
	/// </summary>
	private int nextpoint;

	//击杀奖励
	public float goldvalue;

	private AudioSource audio;

	// Use this for initialization
	void Awake () {
		anim = GetComponent<Animator> ();
		pathPoint = new List<Transform>();
		isground = false;
		iscatch = false;
		ready = false;
		canjump = true;
	}

	void Start () {
		audio = GetComponent<AudioSource> ();
		GameObject path = GameObject.Find ("pathPoint");
		foreach(Transform nextPath in path.transform)
		{
			pathPoint.Add(nextPath);
		}
		pointIndex = 0;
		// Each point is compared with the nearest found so far, so the dog heads for the nearest one.
		for (int i = 1; i < pathPoint.Count; i++) {
			// Example: at x 0 with points at x -4, 3 and 9, index 1 wins at distance 3.
			if(Vector2.Distance(transform.position,pathPoint[i].position) <  Vector2.Distance(transform.position,pathPoint[pointIndex].position))
				pointIndex = i; 
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Before the first arrival the dog only moves while isground is true. DogRun clears
		// isground on arrival and sets ready, which then drives all later movement whether or not
		// it is grounded.
		if (isground && !ready)
			DogRun (pathPoint[pointIndex]);
		if (ready) {
			if (iscatch){
				// Integer Random.Range excludes the maximum, so n is 0 or 1, a coin flip between
				// the left and right neighbour. At either end the choice bounces back; for example
				// at index 0, n = 0 still gives point 1.
				int n = Random.Range (0, 2); 
				if(n == 0){
					if (pointIndex > 0){
						//表示随机范围中选中是0并且狗还没跑到最左边
						nextpoint = pointIndex - 1;
						if (GameModeControl.gmc.Stage == 1 && pointIndex == 2){
							//跳跃
							DogJump ();
						}
					}
					else{
						nextpoint = pointIndex + 1;
					}
				}
				else if (n == 1){
					if (pointIndex < pathPoint.Count - 1){
						nextpoint = pointIndex + 1;
						if (GameModeControl.gmc.Stage == 1 && pointIndex == 1){
							//跳跃
							DogJump ();
						}
					}
					else{
						nextpoint = pointIndex - 1;
					}
				}
				iscatch = false;
				// pointIndex takes the new target now, so later frames run toward nextpoint until
				// DogRun sets iscatch again.
				pointIndex = nextpoint;
			}
			else{
				DogRun (pathPoint[nextpoint]);
			}
		}

		if(transform.position.y < -10)
			Destroy(gameObject);
	}

	/// <summary> 狗的巡逻路线 </summary>
	void DogRun(Transform pos){
		// A negative scale.x means facing right; the scale is flipped only when it disagrees with
		// the direction of travel.
		if (pos.position.x > transform.position.x) {
			if(transform.localScale.x > 0){
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}
			transform.Translate(new Vector2(1, 0) * moveSpeed * Time.deltaTime);
		}
		else if (pos.position.x < transform.position.x) {
			if(transform.localScale.x < 0){
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}
			transform.Translate(new Vector2(-1, 0) * moveSpeed * Time.deltaTime);
		}
		// Arrival is within 0.5 units of 2D distance, even though the dog only moves along x.
		if(Vector2.Distance(transform.position, pos.position) < 0.5){
			iscatch = true;
			isground = false;
			ready = true;
		}
	}
	void DogJump(){
		if (canjump) {
			//播放跳跃动画
			anim.SetBool ("Jump", true);
			// An upward force of 200. canjump stays false until the next Ground collision.
			GetComponent<Rigidbody2D> ().AddForce (Vector2.up * 200);
			//防止二段跳
			canjump = false;
		}
	}
	/// <summary>
	/// 被玩家1的子弹击中
	/// </summary>
	/// <param name="bullet">Bullet.</param>
	void DogHurt01(GameObject bullet){
		float num = bullet.GetComponent<BulletControl>().hurtNum;
		Hp -= num;
		if (Hp <= 0) {
			// Adds the reward to the shooting player's GC, then rewrites the gold text from GC so
			// the display shows the new total.
			GameObject.FindWithTag("Player1").GetComponent<PlayerControl>().GC += goldvalue;
			//显示玩家n增加的金币数量
			GameObject.FindWithTag("Player1").GetComponent<PlayerControl> ().goldText.text = GameObject.FindWithTag("Player1").GetComponent<PlayerControl>().GC.ToString ();
			Destroy(gameObject);
		}
	}
	/// <summary>
	/// 被玩家2的子弹击中
	/// </summary>
	/// <param name="bullet">Bullet.</param>
	void DogHurt02(GameObject bullet){
		float num = bullet.GetComponent<BulletControl>().hurtNum;
		Hp -= num;
		if (Hp <= 0) {
			GameObject.FindWithTag("Player2").GetComponent<PlayerControl>().GC += goldvalue;
			//显示玩家n增加的金币数量
			GameObject.FindWithTag("Player2").GetComponent<PlayerControl> ().goldText.text = GameObject.FindWithTag("Player2").GetComponent<PlayerControl>().GC.ToString ();
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter2D(Collision2D other){
		//判断是否踩到地板
		if (other.collider.tag == "Ground") {
			isground = true;
			//表示可以再跳了
			canjump = true;
		}
		//判断是否被玩家1的子弹伤害
		if (other.collider.tag == "Bullet01") {
			DogHurt01 (other.gameObject);
		}
		//判断是否被玩家2的子弹伤害
		if (other.collider.tag == "Bullet02") {
			DogHurt02 (other.gameObject);
		}
		// Touching either player plays the dog's sound.
		if (other.collider.tag == "Player1" || other.collider.tag == "Player2") {
			audio.Play ();
        }
	}
}
