/*
 * Mirrors Debug.Log messages onto a GUIText held by one instance that survives scene loads; any
 * duplicate destroys itself in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenLog : MonoBehaviour
{
	private static ScreenLog m_instance;
	private List<string> m_logs;

	private void Awake ()
	{
		if (m_instance == null) {
			m_instance = this;
			m_logs = new List<string>();
			DontDestroyOnLoad(gameObject);
		} else {
			DestroyObject(gameObject);
		}
	}

	public static void Log(string message)
	{
		Debug.Log(message);
		if (m_instance == null) return;

		// Drops the oldest entry once more than 20 are held, so at most 21 lines show.
		if (m_instance.m_logs.Count > 20) {
			m_instance.m_logs.RemoveAt(0);
		}
		m_instance.m_logs.Add(message);

		string msgs = string.Empty;
		for (int i = 0; i < m_instance.m_logs.Count; i++) {
			msgs += m_instance.m_logs[i];
			msgs += "\n";
		}

		GUIText text = m_instance.gameObject.GetComponent<GUIText>();
		text.text = msgs;
	}
}
