/*
 * Start arms a one-shot timer only when both curSide and side are set to something other than
 * Default. The first Update more than 0.1 s later clears startFlag, so the check that follows runs
 * at most once.
 */
using UnityEngine;

public class AutoSetPosition : MonoBehaviour {
	
	
	public CurrentSide curSide;
	
	public Side side;
	
	public float supplementValue;
	
	bool startFlag = false;
	
	float startTime;
	
	void Start () {
		if(curSide != CurrentSide.Default && side != Side.Default)
		{
			startTime = Time.time;
			startFlag = true;
		}
	}
	
	void Update () {
		if(startFlag == true)
		{
			float runTime = Time.time - startTime;
			if(runTime > 0.1f)
			{
				startFlag = false;
				if(curSide == CurrentSide.Top && side == Side.Left)
				{
				}
			}
		}
	}
	
	public enum CurrentSide
	{
		Default,
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}
	
	public enum Side
	{
		Default,
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
		
	}
}
