using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a text for a few seconds after Show is called and then hides it again.
/// </summary>
public class KaiFang : MonoBehaviour {
	public Text tt;
	private float showtime;
	private bool ishow;
	// Use this for initialization
	void Start () {
		ishow = false;
		showtime = 4;
	}
	
	// Update is called once per frame
	void Update () {
		if (ishow) {
			showtime -= Time.deltaTime;
			if(showtime < 0.1)
			{
				ishow = false;
				tt.gameObject.SetActive(false);
				// Reset to 5 although Start uses 4, so every showing after the first lasts about
				// one second longer.
				showtime = 5;
			}
		}
	}

	public void Show()
	{
		tt.gameObject.SetActive(true);
		ishow = true;
	}
}
