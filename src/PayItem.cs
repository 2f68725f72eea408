/*
 * Attaches a payment id string to a game object.
 */
using UnityEngine;

public class PayItem : MonoBehaviour {
	
	public string payId;
}
