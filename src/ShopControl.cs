using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// sc is set in Start, so other scripts may read it only after this object has started.
/// </summary>
public class ShopControl : MonoBehaviour {//商店控制
	private bool afford;//金币是否足够
	public List<Sprite> sprites;
	public int gold;//金币数

	public Image sr1;//按钮图片
	public Image sr2;
	public Image sr3;
	public Image sr4;
	public static ShopControl sc;

	// Use this for initialization
	void Start () {
		sc=this;
	}

	//按钮点亮
	public void Setbutton(){
		// The limits are strict, so exactly 100 gold does not yet light the first item. sprites[0]
		// is the dark image, sprites[1] the lit one, so the list needs at least two entries.
		if(gold>100){sr1.sprite=sprites[1];}
		else{sr1.sprite=sprites[0];}
		if(gold>300){sr2.sprite=sprites[1];}
		else{sr2.sprite=sprites[0];}
		if(gold>500){sr3.sprite=sprites[1];}
		else{sr3.sprite=sprites[0];}
		if(gold>1000){sr4.sprite=sprites[1];}
		else{sr4.sprite=sprites[0];}
	}
	
	// Update is called once per frame
	void Update () {
	}


}
