/*
 * Raises this panel from y -600 to a height that depends on the game mode. Once it arrives, it can
 * show a guide sprite and play an animation on a button.
 */
using UnityEngine;

public class GameOverBtnList : MonoBehaviour
{
	public GameObject gameOverNoviceGuideSprite;

	public GameObject twitterBtn;

	private bool mStartFlag;
	
	private float mStartTime;
	
	private float finalHeight = -2f;

	private float startHeight = -600f;
	
	void Start()
	{
		gameObject.transform.localPosition = new Vector3( 0f, startHeight, 0f );
		mStartFlag = true;
		mStartTime = Time.time;
		// Mode 1 targets y 520, and mode 2 or any other mode keeps -2.
		switch( CubeConst.GAME_MODE )
		{
			case 1:
				finalHeight = 520f;
				break;
			case 2:
				finalHeight = -2f;
				break;
		}
	}
	
	void Update()
	{
		if( mStartFlag )
		{
			// The arrival work runs on the frame after the clamp, because this check comes before
			// the move.
			if( gameObject.transform.localPosition.y >= finalHeight )
			{
				mStartFlag = false;
				if( gameOverNoviceGuideSprite != null )
				{
					gameOverNoviceGuideSprite.gameObject.SetActiveRecursively(true);
					// 启动新手引导，直接存档
					CubeDB.playerDB.NoviceGuideSign_4 = 1;
					new XmlManager().SavePlayerData( CubeDB.playerDB );
				}
				if( twitterBtn != null )
				{
					// The button plays twitter_anim with a 0.1 second cross-fade.
					twitterBtn.animation.CrossFade( "twitter_anim", 0.1f );
				}
				return;
			}
			
			
			// mStartTime is never reset, so each step grows with the total elapsed time. For
			// example, a frame at 0.5 seconds adds 50 and one at 2 seconds adds 200, so the rise
			// speeds up.
			float dealTime = Time.time - mStartTime;
			
			float realDis = dealTime * 100;
			Vector3 pos = gameObject.transform.localPosition;
            realDis = pos.y + realDis;
			if( realDis >= finalHeight )
			{
				realDis = finalHeight;
			}
			
			gameObject.transform.localPosition = new Vector3( pos.x, realDis, pos.z );
		}
	}
}
