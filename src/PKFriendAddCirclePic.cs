/*
 * On Start, sets the main circle to scale 107 and gives each non-null listed circle its own random
 * x/y scale from 90 to 140, with z zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class PKFriendAddCirclePic : MonoBehaviour {

	public GameObject circleObj;
	public List<GameObject> circleList;

	// Use this for initialization
	void Start () {
		circleObj.transform.localScale = new Vector3(107,107,0);
		if (circleList != null)
		{
			foreach (GameObject one in circleList)
			{
				if (one != null)
				{
					float num = Random.Range(90f, 140f);
					one.transform.localScale = new Vector3(num, num, 0);
				}
			}
		}
	}
}
