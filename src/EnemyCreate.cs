/*
 * Runs the wave cycle. While isbegin is set, it counts createtime down, then spawns one enemy at
 * every island point and every land point, closes the shop and starts the rest countdown. The
 * stage picks the land prefab: index 1 on stages 1 and 3, index 2 on stage 2, and a random index
 * from 1 to 3 on stage 4. After ten waves, once no clone of the four enemy types remains, the win
 * panel shows; whenever none remain, shopping opens.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class EnemyCreate : MonoBehaviour {
	//一共12个地方，暂时只用9个
	public List<Transform> IslandBp;
	public List<Transform> LandBp;

	public GameObject finalpanel;
	public Text winText;

	//每一波间隔五秒检测一次剩余敌人
	public float createtime;

	//存放敌人的数组，个数由关卡决定
	public List<GameObject> EnemyPerfab;
	
	//计算总波数
	private int wave;

	//敌人登场判断
	private bool isbegin;

	//中间休息时间
	public float resttime;

	//在判断敌人死光之前为true
	private bool isenough;
	//休息倒计时
	public Text time;

	public GameObject shopbg;
	// Use this for initialization
	void Start () {

		wave = 0;
		isbegin = true;
		isenough = false;
	}
	
	// Update is called once per frame
	void Update () {

			//关卡一
			if (isbegin && GameModeControl.gmc.Stage == 1) {
				//关卡第一秒同时产出怪兽
				createtime -= Time.deltaTime;
				// Spawns once createtime drops below 0.1. It is then set to 5 but counts down
				// again only while isbegin is true, so each later wave spawns 5 seconds after its
				// rest ends.
				if (createtime < 0.1f) {

				PlayerControl._Player.canshopping = false;
				shopbg.SetActive(false);
					//每个点位置产出的个数
					//每一波三种怪同时增加

					for (int i = 0; i < IslandBp.Count; i++) {
						CreateIslandEnemy (IslandBp [i], 1, EnemyPerfab [0]);
					}
					for (int i = 0; i < LandBp.Count; i++) {
						CreateLandEnemy (LandBp [i], 1, EnemyPerfab [1]);
					}
					createtime = 5f;
					wave++;
					// Clearing isbegin stops spawning until the rest countdown sets it again.
					isbegin = false;

				}
			}

			//关卡2
			if (isbegin && GameModeControl.gmc.Stage == 2) {
				//关卡第一秒同时产出怪兽
				createtime -= Time.deltaTime;
				if (createtime < 0.1f) {


				PlayerControl._Player.canshopping = false;
				shopbg.SetActive(false);
					//每个点位置产出的个数
					//每一波三种怪同时增加
				
					for (int i = 0; i < IslandBp.Count; i++) {
						CreateIslandEnemy (IslandBp [i], 1, EnemyPerfab [0]);
					}
					for (int i = 0; i < LandBp.Count; i++) {
						CreateLandEnemy (LandBp [i], 1, EnemyPerfab [2]);
					}
					createtime = 5f;
					wave++;
					isbegin = false;

				}
			}

			//关卡3
			if (isbegin && GameModeControl.gmc.Stage == 3) {
				//关卡第一秒同时产出怪兽
				createtime -= Time.deltaTime;
				if (createtime < 0.1f) {

				PlayerControl._Player.canshopping = false;
				shopbg.SetActive(false);
					//每个点位置产出的个数
					//每一波三种怪同时增加
				
					for (int i = 0; i < IslandBp.Count; i++) {
						CreateIslandEnemy (IslandBp [i], 1, EnemyPerfab [0]);
					}
					for (int i = 0; i < LandBp.Count; i++) {
					CreateLandEnemy(LandBp[i],1, EnemyPerfab[1]);
					}

					createtime = 5f;
					wave++;
					isbegin = false;
				}
			}
					//关卡4
					if (isbegin && GameModeControl.gmc.Stage == 4) {
						//关卡第一秒同时产出怪兽
						createtime -= Time.deltaTime;

						// Stage 4 hides the shop background on every frame of the createtime
						// countdown, not only at spawn time.
						shopbg.SetActive(false);
						

						if (createtime < 0.1f) {

						PlayerControl._Player.canshopping = false;

							//每个点位置产出的个数
							//每一波三种怪同时增加
							for (int i = 0; i < IslandBp.Count; i++) {
								CreateIslandEnemy (IslandBp [i], 1, EnemyPerfab [0]);
							}
							for (int i = 0; i < LandBp.Count; i++) {
								// Integer Random.Range excludes 4, so each land point gets prefab
								// 1, 2 or 3; EnemyPerfab needs at least four entries.
								int n = Random.Range (1, 4);
							CreateLandEnemy(LandBp[i],1, EnemyPerfab[n]);
							}
							createtime = 5f;
							wave++;
							isbegin = false;
						}
					}
	

		//敌人没来的休息时间
		if (!isbegin && wave<10) {
			// The first rest uses the inspector value of resttime; every later rest restarts from
			// 60. Rests stop once wave reaches 10.
			resttime -= Time.deltaTime;
			if (resttime < 0.1) {
				isbegin = true;
				resttime = 60f;
			}
			// The cast truncates, so 59.7 shows as 59.
			time.text = ((int)resttime).ToString () ;
		}

		if (wave == 10) {
			time.text = "final";
			// The check matches by object name, so it sees only objects with the default clone
			// names of these four prefabs.
			if(GameObject.Find ("Enemy01(Clone)") == null && GameObject.Find ("Enemy03(Clone)") == null
			   && GameObject.Find ("Enemy04(Clone)") == null && GameObject.Find ("Dog(Clone)") == null){
				finalpanel.SetActive (true);
				winText.text = "congratulations";
			}
		}

		//判断敌军是否剩余，轮到玩家购物
		if (GameObject.Find ("Enemy01(Clone)") == null && GameObject.Find ("Enemy03(Clone)") == null
						&& GameObject.Find ("Enemy04(Clone)") == null && GameObject.Find ("Dog(Clone)") == null) {
			//可以购物

			PlayerControl._Player.canshopping = true;
		}
	}

	/// <summary>
	/// 在Island上产生Enemy
	/// </summary>
	/// <param name="pos">Position.</param>
	/// <param name="count">Count.</param>
	/// <param name="perfab">Perfab.</param>
	void CreateIslandEnemy(Transform pos, int count,GameObject perfab){
		for (int i = 0; i < count; i++) {
			// Each copy spawns at the point's position with no rotation.
			Instantiate (perfab, pos.position, Quaternion.identity);
		}
	}


	/// <summary>
	/// 在cross上产生Enemy
	/// </summary>
	/// <param name="pos">Position.</param>
	/// <param name="count">Count.</param>
	/// <param name="perfab">Perfab.</param>
	void CreateLandEnemy(Transform pos, int count,GameObject perfab){
		for (int i = 0; i < count; i++) {
			Instantiate (perfab, pos.position, Quaternion.identity);
		}
	}
}
