using UnityEngine;

public class FollowTarget : MonoBehaviour {

	public Transform player;
	private float offset;
	public float startx;
	public float endx;

	// Use this for initialization
	void Start () {
		// Keeps the camera's starting x distance from the player, then clamps x to startx..endx.
		offset = player.position.x - transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3 (Mathf.Clamp(player.position.x - offset, startx, endx),
		                                  transform.position.y,-10);
	}
}
