/*
 * End-screen buttons: Back destroys GameModeControl and loads scene 0; Again sets two players and
 * reloads the current scene.
 */
using UnityEngine;

public class FinishControl : MonoBehaviour {

	public void BackButtonClick(){
		//清除当前游戏中存储的全部数据
		Destroy (GameObject.Find ("GameModeControl"));
		Application.LoadLevel (0);
	}
	public void AgainButtonClick(){
		GameModeControl.gmc.players = 2;
		Application.LoadLevel (Application.loadedLevel);
	}
}
