/*
 * Slides four child buttons left, one after another, from x 50 to x -50. Start looks the buttons
 * up by name and places each one at x 50, keeping its y and setting z to 0, then arms the first
 * flag. Update moves only the flagged button, by a fixed 38.65555 per frame. When that button
 * reaches the target, it passes the flag on to the next button. The order is continueBtn,
 * restartBtn, sfbBtn, menuBtn.
 */
using UnityEngine;

public class ContinueBtnList : MonoBehaviour
{
	private bool firstBtnFlag;
	private bool secondBtnFlag;
	private bool thirdBtnFlag;
	private bool fourthBtnFlag;
	
	private Transform continueBtn;
	private Transform restartBtn;
	private Transform sfbBtn;
	private Transform menuBtn;
	
	private float initPosX = 50f;
	
	/// <summary>
	/// From 50 a button goes to 11.34, then -27.31, then -65.97, which is clamped to -50. That is
	/// three frames per button and twelve for all four.
	/// </summary>
	private float endPosX = -50f;
	private float addDis = 38.65555f;
	
	void Start()
	{
		continueBtn = Tools.GetChildByName( gameObject.transform, "continueBtn" );
		continueBtn.localPosition = new Vector3( initPosX, continueBtn.localPosition.y, 0f );
		
		restartBtn = Tools.GetChildByName( gameObject.transform, "restartBtn" );
		restartBtn.localPosition = new Vector3( initPosX, restartBtn.localPosition.y, 0f );
		
		sfbBtn = Tools.GetChildByName( gameObject.transform, "sfbBtn" );
		sfbBtn.localPosition = new Vector3( initPosX, sfbBtn.localPosition.y, 0f );
		
		menuBtn = Tools.GetChildByName( gameObject.transform, "menuBtn" );
		menuBtn.localPosition = new Vector3( initPosX, menuBtn.localPosition.y, 0f );
		
		firstBtnFlag = true;
	}
	
	void Update()
	{
		if( firstBtnFlag )
		{
			bool isTimeToDeal = false;
			Vector3 pos = continueBtn.transform.localPosition;
			// The step is per frame, so the total slide time depends on the frame rate.
			float xPos = pos.x - addDis;
			if( xPos <= endPosX )
			{
				xPos = endPosX;
				isTimeToDeal = true;
			}
			continueBtn.transform.localPosition = new Vector3( xPos, pos.y, pos.z );
			
			if( isTimeToDeal )
			{
				firstBtnFlag = false;
				secondBtnFlag = true;
				// Returning here keeps two buttons from moving on the same frame.
				return;
			}
		}
		
		
		if( secondBtnFlag )
		{
			bool isTimeToDeal = false;
			Vector3 pos = restartBtn.transform.localPosition;
			float xPos = pos.x - addDis;
			if( xPos <= endPosX )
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
			float xPos = pos.x - addDis;
			if( xPos <= endPosX )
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
			float xPos = pos.x - addDis;
			if( xPos <= endPosX )
			{
				xPos = endPosX;
				isTimeToDeal = true;
			}
			menuBtn.transform.localPosition = new Vector3( xPos, pos.y, pos.z );
			
			if( isTimeToDeal )
			{
				// Clearing the last flag ends all movement in this component.
				fourthBtnFlag = false;
			}
		}
	}
}
