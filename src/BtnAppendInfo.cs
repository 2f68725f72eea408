/*
 * Data component attaching a name string and a score value to its GameObject.
 */
using UnityEngine;

public class BtnAppendInfo : MonoBehaviour {

	public string appendName;
	
	public int score;
	
}
