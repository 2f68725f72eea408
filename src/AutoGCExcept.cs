/*
 * Marker component: when enabled, its UIRoot object survives AutoGCController.GC.
 */
using UnityEngine;

public class AutoGCExcept : MonoBehaviour {
}
