/*
 * Moves a bullet sideways every frame, in a direction fixed at spawn from the shooter's facing. It
 * destroys itself on hitting anything other than the two players or food pickups.
 */
using UnityEngine;

public class BulletControl : MonoBehaviour {
	public Transform player;
	public float moveSpeed;
	public float hurtNum;
	public BulletType bt;

	private int n;    //玩家和敌人的速度方向

	void Start () {
		if (bt == BulletType.Player) {
			if (player.localScale.x < 0)
				n = -1;
			else
				n = 1;
		} 
		else if (bt == BulletType.Enemy01) {
			// Enemy sprites face the opposite way, so a positive scale sends enemy bullets left.
			// For any other bullet type n stays 0 and Translate does not move it.
			if (player.localScale.x > 0)
				n = -1;
			else
				n = 1;
		}
	}
	// Update is called once per frame
	void Update () {
		transform.Translate (Vector2.right * moveSpeed * Time.deltaTime * n);
	}

	void OnCollisionEnter2D(Collision2D other){
		if(other.collider.tag != "Player1" && other.collider.tag != "Player2" && other.collider.tag != "Food_Hert" && other.collider.tag != "Food_Pow"){
			Destroy(gameObject);
		}
	}
}
