// Stand-in for NGUI 2.x's UIRoot (screen scaling), UIPanel and UIGrid (child layout).
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	// The UI height in virtual pixels: the screen's when automatic, else manualHeight.
	public bool automatic = true;
	public int manualHeight = 720;
	public int activeHeight { get { return Mathf.Max(2, automatic ? Screen.height : manualHeight); } }

	void Start() { Update(); }

	// One virtual pixel is 2/activeHeight world units, as NGUI scales the root.
	void Update()
	{
		float size = 2f / activeHeight;
		if (transform.localScale.x != size || transform.localScale.y != size || transform.localScale.z != size)
			transform.localScale = new Vector3(size, size, size);
	}
}

public class UIPanel : MonoBehaviour
{
	public Transform cachedTransform { get { return transform; } }
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	// Places the active children cell by cell, starting a new line after maxPerLine (0: one line).
	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}
