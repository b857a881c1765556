/*
 * Places one food item at each FoodPos transform on start, then roughly every 100 seconds destroys
 * all objects tagged Food_Pow or Food_Hert and places a fresh set.
 */
using UnityEngine;
using System.Collections.Generic;

public class FoodControl : MonoBehaviour {
	// 食物生成位置
	public List<Transform> FoodPos;
	// 能量食物预制体
	public GameObject Food_Pow;
	// 生命食物预制体
	public GameObject Food_Hert;

	private float time;

	// Use this for initialization
	void Start () {
		CreateFood ();
		time = 100;
	}
	
	// Update is called once per frame
	void Update () {
		if (time > 0.1f) {
			time -= Time.deltaTime;		
		} else {
			RefreshFood();
			time = 100;
		}
	}

	// 创建食物
	private void CreateFood()
	{
		for (int i = 0; i < FoodPos.Count; i++) {
			// The integer overload of Random.Range excludes its upper bound, so n is 0–9 and each
			// spot gets the Food_Hert prefab with a 1-in-10 chance.
			int n = Random.Range(0,10);
			if(n == 5)
			{
				Instantiate(Food_Hert,FoodPos[i].position,FoodPos[i].rotation);
			}else{
				Instantiate(Food_Pow,FoodPos[i].position,FoodPos[i].rotation);
			}
		}
	}

	// 刷新食物
	private void RefreshFood()
	{
		GameObject[] all1 = GameObject.FindGameObjectsWithTag("Food_Pow");
		for (int i = 0; i < all1.Length; i++) {
			Destroy(all1[i]);
		}

		GameObject[] all2 = GameObject.FindGameObjectsWithTag("Food_Hert");
		for (int i = 0; i < all2.Length; i++) {
			Destroy(all2[i]);
		}
		CreateFood ();
	}
}
