/*
 * Shows a random background, loads scene GameModeControl.gmc.Stage asynchronously, and raises a
 * percentage label and this object's Image fill one percent per frame, activating the scene only
 * when the display reaches 100%.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LoadingScene : MonoBehaviour {
	// 显示进度
	public Text tt;
	public List<GameObject> bg;
    void Awake()
    {
    	int n = Random.Range(0, bg.Count);
    	bg [n].SetActive (true);
    }
	// Use this for initialization
	void Start () {
		LoadGame ();
	}

	// 加载游戏场景
	public void LoadGame()
	{
		StartCoroutine (StartLoad1 (GameModeControl.gmc.Stage));
	}

	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator StartLoad1(int num)
	{
		int count = 0;
		int count1 = 0;
		Image im = GetComponent<Image> ();
		AsyncOperation op = Application.LoadLevelAsync (num);
		//打开场景延迟
		op.allowSceneActivation = false;
		// With activation held back, Unity's progress stops at 0.9, so this loop ends there and
		// the loop below finishes the count to 100.
		while (op.progress < 0.9f) {
			count1 = (int)(op.progress*100);
			while(count < count1)
			{
				count ++;
				tt.text = count + "%";
				im.fillAmount = count/100f;
				yield return new WaitForEndOfFrame();
			}
			yield return null;
		}

		count1 = 100;
		while(count < count1)
		{
			count ++;
			tt.text = count + "%";
			im.fillAmount = count/100f;
			yield return new WaitForEndOfFrame();
		}
		op.allowSceneActivation = true;
	}
}
