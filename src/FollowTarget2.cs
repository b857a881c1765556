/*
 * Keeps the camera's x at the two players' midpoint plus the starting offset, clamped to
 * startx..endx, and leaves y and z unchanged.
 */
using UnityEngine;

public class FollowTarget2 : MonoBehaviour {
	
	public Transform player1;
	public Transform player2;
	private float offset;
	public float startx;
	public float endx;
	
	// Use this for initialization
	void Start () {
		offset = transform.position.x - (player1.position.x + player2.position.x)/2;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3 (Mathf.Clamp((player1.position.x + player2.position.x)/2 + offset, startx, endx),
		                                  transform.position.y, transform.position.z);
	}
}
