/*
 * Keeps the chosen stage, game mode, player count and both players' character indices in one
 * instance that survives scene loads and is reachable through the static gmc. EnterGame copies the
 * indices out of the SelectCharacter components on P1Select and P2Select. SinglePlayer,
 * DoublePlayer and Battle then use those indices to leave only the matching portrait active among
 * Head01–Head05, and among Head11–Head15 for the second player. EnterGame therefore has to run
 * before the three portrait methods, or they act on whatever index values were already set.
 */
using UnityEngine;

public class GameModeControl : MonoBehaviour {
	// 游戏关卡
	public int Stage;
	// 游戏模式
	public int mode;
	// 选中的游戏角色
	private GameObject P1Select;
	private GameObject P2Select;
	public int index1;
	public int index2;
	/// <summary>
	/// Assigned in Start, so it stays null until this object's Start has run; LoadingScene and
	/// PlayerControl read Stage, mode and players through it.
	/// </summary>
	public static GameModeControl gmc;
	// 3:pvp游戏时，有几个玩家进入游戏
	public int players;
	// Use this for initialization
	void Start () {
		// Start runs only once for this persistent object, so later scene loads keep whatever
		// count PlayerControl has written since.
		players = 2;
		gmc = this;
		// 如果是切换场景，该物体不会被销毁
		DontDestroyOnLoad (this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	// 设置游戏模式
	public void SetMode(int n)
	{
		// PlayerControl branches on the values 1, 2 and 3; with any other value its fall and
		// defeat handling does nothing mode-specific.
		mode = n;
	}

	// 进入游戏
	public void EnterGame()
	{
		// GameObject.Find returns null when no active object has that name, and the resulting
		// exception is caught here, so index1 keeps its previous value.
		try {
			GameObject p1Select = GameObject.Find("P1Select");
			index1 = p1Select.GetComponent<SelectCharacter>().index;
		} catch {
			Debug.Log("P1Select not found");
		}

		try {
			GameObject p2Select = GameObject.Find("P2Select");
			index2 = p2Select.GetComponent<SelectCharacter>().index;
		} catch {
			Debug.Log("P2Select not found");
		}

	}

	// 单人模式
	public void SinglePlayer()
	{
		// Find sees only active objects, so every head the switch touches must still be active
		// when this runs.
		try {
			GameObject Player2 = GameObject.Find("Player2");
			GameObject head01 = GameObject.Find("Head01");
			GameObject head02 = GameObject.Find("Head02");
			GameObject head03 = GameObject.Find("Head03");
			GameObject head04 = GameObject.Find("Head04");
			GameObject head05 = GameObject.Find("Head05");
			
			// index1 values 0–4 keep Head01–Head05 respectively; for example index1 = 2 hides
			// Head01, Head02, Head04 and Head05 and leaves Head03 visible. Any other value hides
			// nothing.
			switch(index1)
			{
			case 0:
				head02.SetActive(false);
				head03.SetActive(false);
				head04.SetActive(false);
				head05.SetActive(false);
				break;
				
			case 1:
				head01.SetActive(false);
				head03.SetActive(false);
				head04.SetActive(false);
				head05.SetActive(false);
				break;
			case 2:
				head01.SetActive(false);
				head02.SetActive(false);
				head04.SetActive(false);
				head05.SetActive(false);
				break;
			case 3:
				head01.SetActive(false);
				head02.SetActive(false);
				head03.SetActive(false);
				head05.SetActive(false);
				break;
			case 4:
				head01.SetActive(false);
				head02.SetActive(false);
				head03.SetActive(false);
				head04.SetActive(false);
				break;
			default:
				break;
			}

			// This runs after the switch, so an exception from a missing head skips it and Player2
			// stays active.
			Player2.SetActive(false);
		} catch {
			Debug.Log("Single Mode Game");
		}
	}

	// 合作模式
	public void DoublePlayer()
	{
		try {
			GameObject head01 = GameObject.Find("Head01");
			GameObject head02 = GameObject.Find("Head02");
			GameObject head03 = GameObject.Find("Head03");
			GameObject head04 = GameObject.Find("Head04");
			GameObject head05 = GameObject.Find("Head05");
			
			switch(index1)
			{
			case 0:
				head02.SetActive(false);
				head03.SetActive(false);
				head04.SetActive(false);
				head05.SetActive(false);
				break;
				
			case 1:
				head01.SetActive(false);
				head03.SetActive(false);
				head04.SetActive(false);
				head05.SetActive(false);
				break;
			case 2:
				head01.SetActive(false);
				head02.SetActive(false);
				head04.SetActive(false);
				head05.SetActive(false);
				break;
			case 3:
				head01.SetActive(false);
				head02.SetActive(false);
				head03.SetActive(false);
				head05.SetActive(false);
				break;
			case 4:
				head01.SetActive(false);
				head02.SetActive(false);
				head03.SetActive(false);
				head04.SetActive(false);
				break;
			default:
				break;
			}
			
			// The second player's portraits follow the same pattern, with index2 selecting among
			// Head11–Head15.
			GameObject head011 = GameObject.Find("Head11");
			GameObject head012 = GameObject.Find("Head12");
			GameObject head013 = GameObject.Find("Head13");
			GameObject head014 = GameObject.Find("Head14");
			GameObject head015 = GameObject.Find("Head15");

			
			switch(index2)
			{
			case 0:
				head012.SetActive(false);
				head013.SetActive(false);
				head014.SetActive(false);
				head015.SetActive(false);
				break;
				
			case 1:
				head011.SetActive(false);
				head013.SetActive(false);
				head014.SetActive(false);
				head015.SetActive(false);
				break;
			case 2:
				head011.SetActive(false);
				head012.SetActive(false);
				head014.SetActive(false);
				head015.SetActive(false);
				break;
			case 3:
				head011.SetActive(false);
				head012.SetActive(false);
				head013.SetActive(false);
				head015.SetActive(false);
				break;
			case 4:
				head011.SetActive(false);
				head012.SetActive(false);
				head013.SetActive(false);
				head014.SetActive(false);
				break;
			default:
				break;
			}
		} catch {
			// An exception in the first switch skips the second player's portraits entirely.
			Debug.Log("Double Mode Game");
		}
	}

	// 对战模式
	public void Battle()
	{
		// Performs the same portrait selection as DoublePlayer for both players and, unlike
		// SinglePlayer, leaves Player2 active.
		try {
			GameObject head01 = GameObject.Find("Head01");
			GameObject head02 = GameObject.Find("Head02");
			GameObject head03 = GameObject.Find("Head03");
			GameObject head04 = GameObject.Find("Head04");
			GameObject head05 = GameObject.Find("Head05");
			
			switch(index1)
			{
			case 0:
				head02.SetActive(false);
				head03.SetActive(false);
				head04.SetActive(false);
				head05.SetActive(false);
				break;
				
			case 1:
				head01.SetActive(false);
				head03.SetActive(false);
				head04.SetActive(false);
				head05.SetActive(false);
				break;
			case 2:
				head01.SetActive(false);
				head02.SetActive(false);
				head04.SetActive(false);
				head05.SetActive(false);
				break;
			case 3:
				head01.SetActive(false);
				head02.SetActive(false);
				head03.SetActive(false);
				head05.SetActive(false);
				break;
			case 4:
				head01.SetActive(false);
				head02.SetActive(false);
				head03.SetActive(false);
				head04.SetActive(false);
				break;
			default:
				break;
			}
			
			GameObject head011 = GameObject.Find("Head11");
			GameObject head012 = GameObject.Find("Head12");
			GameObject head013 = GameObject.Find("Head13");
			GameObject head014 = GameObject.Find("Head14");
			GameObject head015 = GameObject.Find("Head15");
			
			
			switch(index2)
			{
			case 0:
				head012.SetActive(false);
				head013.SetActive(false);
				head014.SetActive(false);
				head015.SetActive(false);
				break;
				
			case 1:
				head011.SetActive(false);
				head013.SetActive(false);
				head014.SetActive(false);
				head015.SetActive(false);
				break;
			case 2:
				head011.SetActive(false);
				head012.SetActive(false);
				head014.SetActive(false);
				head015.SetActive(false);
				break;
			case 3:
				head011.SetActive(false);
				head012.SetActive(false);
				head013.SetActive(false);
				head015.SetActive(false);
				break;
			case 4:
				head011.SetActive(false);
				head012.SetActive(false);
				head013.SetActive(false);
				head014.SetActive(false);
				break;
			default:
				break;
			}
		} catch {
			Debug.Log("Battle Mode Game");
		}
	}
}
