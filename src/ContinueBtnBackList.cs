/*
 * Slides four child buttons right one after another, one button per run of frames, until each
 * reaches x 60. Start looks the buttons up by name and arms the first flag, and Update then moves
 * only the button whose flag is set. The step is a fixed 38.65555 per frame, not scaled by time.
 * Each finished button hands its flag to the next one, and the chain stops after menuBtn.
 */
using UnityEngine;

public class ContinueBtnBackList : MonoBehaviour
{
	private bool firstBtnFlag;
	private bool secondBtnFlag;
	private bool thirdBtnFlag;
	private bool fourthBtnFlag;
	
	private Transform continueBtn;
	private Transform restartBtn;
	private Transform sfbBtn;
	private Transform menuBtn;
	
	/// <summary>
	/// endPosX is the clamp target. For example, from x -50 a button moves to -11.34, then 27.31,
	/// then 65.97, which is clamped to 60, so it takes three frames.
	/// </summary>
	private float endPosX = 60f;
	private float addDis = 38.65555f;
	
	void Start()
	{
		// The start positions are not reset here, so the slide begins wherever the buttons already
		// are.
		continueBtn = Tools.GetChildByName( gameObject.transform, "continueBtn" );
		restartBtn = Tools.GetChildByName( gameObject.transform, "restartBtn" );
		sfbBtn = Tools.GetChildByName( gameObject.transform, "sfbBtn" );
		menuBtn = Tools.GetChildByName( gameObject.transform, "menuBtn" );
		
		firstBtnFlag = true;
	}
	
	void Update()
	{
		if( firstBtnFlag )
		{
			bool isTimeToDeal = false;
			Vector3 pos = continueBtn.transform.localPosition;
			float xPos = pos.x + addDis;
			if( xPos >= endPosX )
			{
				xPos = endPosX;
				isTimeToDeal = true;
			}
			continueBtn.transform.localPosition = new Vector3( xPos, pos.y, pos.z );
			
			if( isTimeToDeal )
			{
				firstBtnFlag = false;
				secondBtnFlag = true;
				// The return makes the next button start moving on the following frame rather than
				// the frame the previous one finished.
				return;
			}
		}
		
		
		if( secondBtnFlag )
		{
			bool isTimeToDeal = false;
			Vector3 pos = restartBtn.transform.localPosition;
			float xPos = pos.x + addDis;
			if( xPos >= endPosX )
			{
				xPos = endPosX;
				isTimeToDeal = true;
			}
			restartBtn.transform.localPosition = new Vector3( xPos, pos.y, pos.z );
			
			if( isTimeToDeal )
			{
				secondBtnFlag = false;
				thirdBtnFlag = true;
				return;
			}
		}
		
		
		if( thirdBtnFlag )
		{
			bool isTimeToDeal = false;
			Vector3 pos = sfbBtn.transform.localPosition;
			float xPos = pos.x + addDis;
			if( xPos >= endPosX )
			{
				xPos = endPosX;
				isTimeToDeal = true;
			}
			sfbBtn.transform.localPosition = new Vector3( xPos, pos.y, pos.z );
			
			if( isTimeToDeal )
			{
				thirdBtnFlag = false;
				fourthBtnFlag = true;
				return;
			}
		}
		
		
		if( fourthBtnFlag )
		{
			bool isTimeToDeal = false;
			Vector3 pos = menuBtn.transform.localPosition;
			float xPos = pos.x + addDis;
			if( xPos >= endPosX )
			{
				xPos = endPosX;
				isTimeToDeal = true;
			}
			menuBtn.transform.localPosition = new Vector3( xPos, pos.y, pos.z );
			
			if( isTimeToDeal )
			{
				// No flag is set after this, so Update does nothing from then on.
				fourthBtnFlag = false;
			}
		}
	}
}
