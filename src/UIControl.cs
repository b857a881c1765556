/*
 * Handles menu button clicks: it records the chosen mode, opens and closes the character, stage
 * and help panels, and loads the game scene. Setn must run before LoadStage, because LoadStage
 * reads the stored n.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIControl : MonoBehaviour {
	public GameObject StagePanel;//关卡面板
	public GameObject SelectPanel;//角色选择pannel
	public GameObject P2Select;//控制玩家2角色选择的panel
	public Text modlename;//mode name
	private AudioSource audio;
	/// <summary>
	/// Stored by Setn and later written by LoadStage into GameModeControl.gmc.Stage.
	/// </summary>
	private int n;
	private bool helpShow;//控制帮助页
	public GameObject introducePanel;//介绍页

	void Start () {
		helpShow=false;
		audio=GetComponent<AudioSource>();
	}

	//获得几人模式
	public void Setn(int m){
		audio.Play();
		n=m;//获得是单人、双人、战斗人数
		SelectPanel.SetActive(true);//激活选择角色画面
	}

	/// <summary>
	/// The parameter hides the field n, so this only toggles the player 2 panel and stores nothing.
	/// </summary>
	public void Setnum(int n){
		if(n==2){P2Select.SetActive(true);}//激活控制玩家2的选择角色画面
		else{P2Select.SetActive(false);}
	}

	//显示关卡面板和对应的模式名
	public void ShowStages(int n){
		audio.Play();
		if(n==1){modlename.text="Single";}
		else if(n==2){modlename.text="Double";}
		else if(n==3){modlename.text="Fight";}
		StagePanel.SetActive (true);
	}

	//关闭关卡显示面板
	public void CloseStages(){
		audio.Play();
		StagePanel.SetActive (false);
	}

	//加载场景
	public void LoadStage(){
		audio.Play();
		// n values 1 to 4 are copied into Stage before build index 5 is loaded; for example, after
		// Setn(3) Stage becomes 3. Any other n loads nothing, but the sound still plays.
		switch(n){
		case 1:GameModeControl.gmc.Stage=1;Application.LoadLevel(5);break;
		case 2:GameModeControl.gmc.Stage=2;Application.LoadLevel(5);break;
		case 3:GameModeControl.gmc.Stage=3;Application.LoadLevel(5);break;
		case 4:GameModeControl.gmc.Stage=4;Application.LoadLevel(5);break;
		} 
	}

	//关闭角色选择页面
	public void BacktoSelect(){
		SelectPanel.SetActive(false);
		audio.Play();
	}

	//打开或者关闭帮助页
	public void HelpButtonClick(){
		// helpShow starts false in Start and mirrors whether the panel is shown.
		if(helpShow){
			introducePanel.SetActive(false);
			helpShow=false;
		}else{
			introducePanel.SetActive(true);
			helpShow=true;
		}
	}
}
