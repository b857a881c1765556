/*
 * Runs the shop: holds a gold count, shows each item button as affordable or not, and spends gold
 * on a purchase for whichever player is shopping. Callers set playerindex and choose an item with
 * Setcommodity before calling costmeney. A failed purchase shows a warning, which Update hides
 * after about two seconds. The static bc holds the instance that most recently ran Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuythingsControl : MonoBehaviour {

	public static BuythingsControl bc;

	public int goldCount;

	public Image Level1Image;
	public Image Level2Image;
	public Image Level3Image;
	public Image Level4Image;
	public Image HertImage;

	public Sprite afford;
	public Sprite nafford;

	//买不起物品的提示
	public Text notenough;
	private bool isnotenough;
	private float showtime;

	//判断是谁在买东西
	public int playerindex;
	//判断物品的种类
	private int commodityindex;

	void Awake(){
		// Set in Awake so the static reference exists before any Start runs.
		bc = this;
	}

	// Use this for initialization
	void Start () {
		goldCount = 0;
		showtime = 2f;
		isnotenough = false;
		ChangeButton ();
	}

	public void ChangeButton(){
		Level1Image.sprite = nafford;
		Level2Image.sprite = nafford;
		Level3Image.sprite = nafford;
		Level4Image.sprite = nafford;
		HertImage.sprite = nafford;


		// The thresholds nest. For example, 250 gold lights level 1, heal and level 2, but not
		// levels 3 and 4.
		if (goldCount >= 100) {
			Level1Image.sprite = afford;
			HertImage.sprite = afford;
				
			if (goldCount >= 200) {
				Level2Image.sprite = afford;

				if (goldCount >= 300) {
					Level3Image.sprite = afford;

					if (goldCount >= 500) {
						Level4Image.sprite = afford;
					}
				}
			}
		} 
	}

	void Update () {
		if (isnotenough) {
			showtime -= Time.deltaTime;
			// Hides the warning after about two seconds, then rearms and stops the timer.
			if (showtime < 0.1){
				notenough.gameObject.SetActive (false);
				showtime = 2f;
				isnotenough = false;
			}
		}
	}
	//决定要购买的物品
	public void Setcommodity(int n){
		commodityindex = n; 
	}
	//消耗玩家金钱,并且改变相应的数值
	public void costmeney(int num){
		// On success the shop's goldCount is written back to the chosen player's GC and gold text,
		// so both show the reduced amount.
		if (goldCount >= num) {
			goldCount -= num;
			//判断是player1还是player2
			if(playerindex == 1){
				GameObject player = GameObject.FindGameObjectWithTag("Player1");
				//显示player1的金币值
				player.GetComponent<PlayerControl>().goldText.text = goldCount.ToString();//更改玩家显示的金币数值
				player.GetComponent<PlayerControl>().GC = goldCount;
				//判断所购买物品的类型
				if(commodityindex < 5){
					player.GetComponent<PlayerControl>().PlayerGunUp(commodityindex);
				}
				if(commodityindex == 5){
					//执行player1回血命令
					player.GetComponent<PlayerControl>().GetHp();
				}

			}
			else if(playerindex == 2){
				GameObject player = GameObject.FindGameObjectWithTag("Player2");
				//显示player2的金币值
				player.GetComponent<PlayerControl>().goldText.text = goldCount.ToString();//更改玩家显示的金币数值
				player.GetComponent<PlayerControl>().GC = goldCount;
				//判断所购买物品的类型
				if(commodityindex < 5){
					player.GetComponent<PlayerControl>().PlayerGunUp(commodityindex);
				}
				if(commodityindex == 5){
					//执行player2回血命令
					player.GetComponent<PlayerControl>().GetHp();
				}
			}

			// Rechecks every button against the reduced gold.
			ChangeButton();
		}
		else{
			notenough.gameObject.SetActive (true);
			isnotenough = true;
			// Resetting to 2 means repeated failures keep the warning up for two seconds after the
			// last one.
			showtime = 2f;
		}
	}

}
