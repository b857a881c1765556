using UnityEngine;

/// <summary>
/// Keeps the shield glued to its owner by copying the position every frame; player must be set
/// right after Instantiate.
/// </summary>
public class HuDonControl : MonoBehaviour {
	public Transform player;
	// Use this for initialization
	void Start () {
		transform.position = player.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = player.position;
	}
}
