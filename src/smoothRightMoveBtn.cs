/*
 * An empty behaviour: its Start and Update methods do nothing.
 */
using UnityEngine;

public class smoothRightMoveBtn : MonoBehaviour
{
	
	
	void Start()
	{
		
	}
	
	
	void Update()
	{
		
	}
}
