/*
 * Marks a route node by listing the points that may follow it.
 */
using UnityEngine;
using System.Collections.Generic;

public class WayPoint : MonoBehaviour {
	//属性
	public List<Transform> nextPointList;//绑定路由组
}
