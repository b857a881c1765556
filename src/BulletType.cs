/*
 * Distinguishes whether a bullet belongs to the player or the first enemy type.
 */
using UnityEngine;

public enum BulletType{//敌人或玩家
	Player,
	Enemy01,
}
