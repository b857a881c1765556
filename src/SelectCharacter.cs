/*
 * Moves a selection cursor among five hero markers on key presses and keeps the chosen slot in
 * index. Each frame, Update passes control to one input handler chosen by n: 1 uses A and D, 2
 * uses the arrow keys, and any other value ignores input.
 */
using UnityEngine;

public class SelectCharacter : MonoBehaviour {
	//有两个moveSelect，分别控制一个玩家
	//属性
	public int n;

	//参数
	public int index=0;//通过index指向不同物体
	/// <summary>
	/// Cursor targets for index 0 to 4, in order.
	/// </summary>
	public Transform hero01;
	public Transform hero02;
	public Transform hero03;
	public Transform hero04;
	public Transform hero05;

	private AudioSource audio;
	
	void Start () {
		audio=GetComponent<AudioSource>();

	}

	void Update () {
		if(n==1){
			SelectMove1();}
		else if(n==2){
			SelectMove2();
		}
	}

	//控制对应玩家左右移动
	void SelectMove1(){
		if(Input.GetKeyDown(KeyCode.A)){
			// index stays within 0 to 4, but the sound still plays when the cursor is already at
			// an end.
			if(index>0){index--;}
			audio.Play();
		}else if(Input.GetKeyDown(KeyCode.D)){
			if(index<4){index++;}
			audio.Play();
		}
		//根据索引，使指针指向相应的物体
		switch(index){
		// The cursor snaps to its marker every frame, not only after a key press.
		case 0:transform.position=hero01.transform.position;break;
		case 1:transform.position=hero02.transform.position;break;
		case 2:transform.position=hero03.transform.position;break;
		case 3:transform.position=hero04.transform.position;break;
		case 4:transform.position=hero05.transform.position;break;
		}
	}
	void SelectMove2(){//操作方式和选择1相同
		if(Input.GetKeyDown(KeyCode.LeftArrow)){
			if(index>0){index--;}
			audio.Play();
		}else if(Input.GetKeyDown(KeyCode.RightArrow)){
			if(index<4){index++;}
			audio.Play();
		}
		switch(index){
		case 0:transform.position=hero01.transform.position;break;
		case 1:transform.position=hero02.transform.position;break;
		case 2:transform.position=hero03.transform.position;break;
		case 3:transform.position=hero04.transform.position;break;
		case 4:transform.position=hero05.transform.position;break;
		}
	}
}
