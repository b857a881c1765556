/*
 * Builds the playing field once at scene start from the mode and character choices held by
 * GameModeControl. Start finds that object by name, and SetSceneMode branches on its mode: 1 for
 * one player, 2 for two, 3 for a fight. In each branch the chosen character prefab spawns at a
 * placeholder player's position. The placeholder's UI and shop references, player index and tag
 * are copied onto the new PlayerControl, and the placeholder is then destroyed. The branch also
 * toggles panels and points the main camera's follow scripts at the spawned characters.
 */
using UnityEngine;

public class SceneMOdeControl : MonoBehaviour {
	//参数
	private GameObject GameMode;
	/// <summary>
	/// Scene objects that SetSceneMode shows or hides depending on the mode.
	/// </summary>
	public GameObject Player1God;
	public GameObject Player2God;
	public GameObject Player2Hp;
	public GameObject Player1Pow;
	public GameObject Player2Pow;
	public GameObject FoodManager;
	public GameObject Shop;

	/// <summary>
	/// Placeholder players give the spawn position and rotation, and their PlayerControl supplies
	/// the references copied onto the spawned characters before the placeholders are destroyed.
	/// </summary>
	public GameObject Player1;
	public GameObject Player2;
	/// <summary>
	/// Character prefabs picked by selection index 0 to 4, in this order.
	/// </summary>
	public GameObject Character01;
	public GameObject Character02;
	public GameObject Character03;
	public GameObject Character04;
	public GameObject Character05;
	/// <summary>
	/// Only touched in fight mode (3), where both are hidden.
	/// </summary>
	public GameObject enemy;
	public GameObject timepanel;

	void Start () {
		// Must run before SetSceneMode, which reads this object's GameModeControl component.
		GameMode=GameObject.Find("GameModeControl");
		SetSceneMode();
	}

	//初始化场景，单人多人模式
	void SetSceneMode(){
		// A mode other than 1, 2 or 3 matches no branch and leaves the scene as it is.
		GameModeControl GMC=GameMode.GetComponent<GameModeControl>();
		if(GMC.mode==1){//单人模式
			GMC.SinglePlayer();
			// Single mode hides Player 2 and its health bar instead of replacing them, and shows
			// the first god object and the shop.
			Player2.SetActive(false);
			Player2Hp.SetActive(false);
			Player1God.SetActive(true);
			Shop.SetActive(true);
			GameObject c1=null;
			// index1 0 to 4 maps to Character01 to Character05; for example, 2 spawns Character03
			// at Player1's position and rotation.
			switch(GMC.index1){
			case 0:c1 = Instantiate(Character01, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			case 1:c1 =Instantiate(Character02, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			case 2:c1 =Instantiate(Character03, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			case 3:c1 =Instantiate(Character04, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			case 4:c1 =Instantiate(Character05, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			}
			// The spawned character takes over the placeholder's bars, shop, finish panels, texts,
			// index and tag, so the UI already wired to Player1 now drives it.
			PlayerControl P0=c1.GetComponent<PlayerControl>();
			PlayerControl P1=Player1.GetComponent<PlayerControl>();
			P0.NengLiangTiao=P1.NengLiangTiao;
			P0.XueTiao=P1.XueTiao;
			P0.shop=P1.shop;
			P0.shopPanel=P1.shopPanel;
			P0.playerindex=P1.playerindex;
			P0.FinishPanel=P1.FinishPanel;
			P0.winerText=P1.winerText;
			P0.finishText=P1.finishText;
			P0.tag=P1.tag;
			P0.FinishPanelb=P1.FinishPanelb;
			P0.goldText=P1.goldText;
			P0.awordBox=P1.awordBox;
			// Destroyed only after every reference above has been copied from it.
			Destroy(Player1.gameObject);
			//******************************************************摄像机跟进左边人
			GameObject maincamera=GameObject.Find("Main Camera");
			maincamera.GetComponent<FollowTarget>().enabled=true;
			maincamera.GetComponent<FollowTarget2>().enabled=false;
			// Places the camera at the character's x, with y 0 and z -10, before handing the
			// character's transform to FollowTarget.
			maincamera.transform.position= new Vector3(P0.transform.position.x, 0, -10);
			maincamera.GetComponent<FollowTarget>().player=P0.gameObject.transform;
		}
		else if(GMC.mode==2){//双人模式
			// Both god objects and the shop are shown, and Player2 is replaced like Player1
			// instead of being hidden.
			GMC.DoublePlayer();
			Player1God.SetActive(true);
			Player2God.SetActive(true);
			Shop.SetActive(true);
			GameObject c1=null;
			GameObject c2=null;
			//determine player1 type
			switch(GMC.index1){
			case 0:c1 =Instantiate(Character01, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			case 1:c1 =Instantiate(Character02, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			case 2:c1 =Instantiate(Character03, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			case 3:c1 =Instantiate(Character04, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			case 4:c1 =Instantiate(Character05, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			}
			PlayerControl P0=c1.GetComponent<PlayerControl>();//获取生成的角色的属性
			PlayerControl P1=Player1.GetComponent<PlayerControl>();
			P0.NengLiangTiao=P1.NengLiangTiao;
			P0.XueTiao=P1.XueTiao;
			P0.shop=P1.shop;
			P0.shopPanel=P1.shopPanel;
			P0.playerindex=P1.playerindex;
			P0.FinishPanel=P1.FinishPanel;
			P0.winerText=P1.winerText;
			P0.finishText=P1.finishText;
			P0.tag=P1.tag;
			P0.FinishPanelb=P1.FinishPanelb;
			P0.goldText=P1.goldText;
			P0.awordBox=P1.awordBox;

			Destroy(Player1.gameObject);//删除现有的对象，之前的左边角色

			//determine player2
			switch(GMC.index2){
			case 0:c2 = Instantiate(Character01, Player2.transform.position, Player2.transform.rotation) as GameObject;break;
			case 1:c2 = Instantiate(Character02, Player2.transform.position, Player2.transform.rotation) as GameObject;break;
			case 2:c2 = Instantiate(Character03, Player2.transform.position, Player2.transform.rotation) as GameObject;break;
			case 3:c2 = Instantiate(Character04, Player2.transform.position, Player2.transform.rotation) as GameObject;break;
			case 4:c2 = Instantiate(Character05, Player2.transform.position, Player2.transform.rotation) as GameObject;break;
			}
			PlayerControl P3=c2.GetComponent<PlayerControl>();
			PlayerControl P4=Player2.GetComponent<PlayerControl>();
			P3.NengLiangTiao=P4.NengLiangTiao;
			P3.XueTiao=P4.XueTiao;
			P3.shop=P4.shop;
			P3.shopPanel=P4.shopPanel;
			P3.playerindex=P4.playerindex;
			P3.FinishPanel=P4.FinishPanel;
			P3.winerText=P4.winerText;
			P3.tag=P4.tag;
			P3.finishText=P4.finishText;
			P3.goldText=P4.goldText;
			P3.FinishPanelb=P4.FinishPanelb;
			// The second player's keys are set here rather than copied from Player2: the arrows
			// for left, right and jump, keypad 1 for attack and keypad 2 for openKey.
			P3.attackKey=KeyCode.Keypad1;
			P3.jumpKey=KeyCode.UpArrow;
			P3.leftKey=KeyCode.LeftArrow;
			P3.rightKey=KeyCode.RightArrow;
			P3.openKey=KeyCode.Keypad2;
			P3.awordBox=P4.awordBox;
			Destroy(Player2.gameObject);
			//******************************************************摄像机跟进两边人
			GameObject maincamera=GameObject.Find("Main Camera");
			// FollowTarget is switched off and FollowTarget2 gets both spawned transforms; this
			// code leaves FollowTarget2's enabled state unchanged.
			maincamera.GetComponent<FollowTarget>().enabled=false;
			maincamera.GetComponent<FollowTarget2>().player1=c1.transform;
			maincamera.GetComponent<FollowTarget2>().player2=c2.transform;
		}
		else if(GMC.mode==3){
			// Fight mode hides the time panel, the enemy and the shop, and shows both power bars
			// and the food manager; the god objects are left untouched.
			timepanel.SetActive(false);
			GMC.Battle();
			enemy.SetActive(false);
			Shop.SetActive(false);
			Player1Pow.SetActive(true);
			Player2Pow.SetActive(true);
			FoodManager.SetActive(true);
			GameObject c1=null;
			//determine player1 type
			switch(GMC.index1){
			case 0:c1 = Instantiate(Character01, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			case 1:c1 =Instantiate(Character02, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			case 2:c1 =Instantiate(Character03, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			case 3:c1 =Instantiate(Character04, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			case 4:c1 =Instantiate(Character05, Player1.transform.position, Player1.transform.rotation) as GameObject;break;
			}
			PlayerControl P0=c1.GetComponent<PlayerControl>();
			PlayerControl P1=Player1.GetComponent<PlayerControl>();
			P0.NengLiangTiao=P1.NengLiangTiao;
			P0.XueTiao=P1.XueTiao;
			P0.shop=P1.shop;
			P0.shopPanel=P1.shopPanel;
			P0.playerindex=P1.playerindex;
			P0.FinishPanel=P1.FinishPanel;
			P0.winerText=P1.winerText;
			P0.tag=P1.tag;
			P0.finishText=P1.finishText;
			P0.goldText=P1.goldText;
			P0.FinishPanelb=P1.FinishPanelb;
			P0.awordBox=P1.awordBox;
			Destroy(Player1.gameObject);
			//determine player2
			GameObject c2=null;
			switch(GMC.index2){
			case 0:c2 = Instantiate(Character01, Player2.transform.position, Player2.transform.rotation) as GameObject;break;
			case 1:c2 = Instantiate(Character02, Player2.transform.position, Player2.transform.rotation) as GameObject;break;
			case 2:c2 = Instantiate(Character03, Player2.transform.position, Player2.transform.rotation) as GameObject;break;
			case 3:c2 = Instantiate(Character04, Player2.transform.position, Player2.transform.rotation) as GameObject;break;
			case 4:c2 = Instantiate(Character05, Player2.transform.position, Player2.transform.rotation) as GameObject;break;
			}
			PlayerControl P2=c2.GetComponent<PlayerControl>();
			PlayerControl P3=Player2.GetComponent<PlayerControl>();
			P2.NengLiangTiao=P3.NengLiangTiao;
			P2.XueTiao=P3.XueTiao;
			P2.shop=P3.shop;
			P2.shopPanel=P3.shopPanel;
			P2.playerindex=P3.playerindex;
			P2.FinishPanel=P3.FinishPanel;
			P2.winerText=P3.winerText;
			P2.tag=P3.tag;
			P2.finishText=P3.finishText;
			P2.goldText=P3.goldText;
			P2.FinishPanelb=P3.FinishPanelb;
			// Same second-player key setup as in two-player mode.
			P2.attackKey=KeyCode.Keypad1;
			P2.jumpKey=KeyCode.UpArrow;
			P2.leftKey=KeyCode.LeftArrow;
			P2.rightKey=KeyCode.RightArrow;
			P2.openKey=KeyCode.Keypad2;
			P2.awordBox=P3.awordBox;
			Destroy(Player2.gameObject);
			//******************************************************摄像机跟进两边人
			GameObject maincamera=GameObject.Find("Main Camera");
			// Same two-target camera setup as mode 2.
			maincamera.GetComponent<FollowTarget>().enabled=false;
			maincamera.GetComponent<FollowTarget2>().player1=c1.transform;
			maincamera.GetComponent<FollowTarget2>().player2=c2.transform;
		}
	}

	void Update () {
	}
}
