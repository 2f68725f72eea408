/*
 * Loads scenes in two stages through one object that persists across scenes. loadNextScene stores
 * the target scene and first loads scene index 4 asynchronously, in state 0. When that load
 * finishes, Update calls AutoGCController.GC, and its callback starts the real target load in
 * state 1. While the target loads, Update sets a sprite's name from the load progress, then resets
 * the state once the load is done. DestroyLoadingPage is a separate static helper that removes the
 * LoadingPage object and unloads unused assets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScript : MonoBehaviour
{
	public static LoadingScript instance = null;
	
	private UISprite loadingUISprite;

	private AsyncOperation asyn;

	private int state;
	
	private int nextLoadingScene = -1;
	
	
	void Start () {
		// The first instance survives scene loads, and any later copy destroys itself, so only one
		// stays alive.
		if ( instance == null )
		{
			DontDestroyOnLoad( gameObject );
			instance = this;
		}else{
			DestroyObject( gameObject );
		}
	}
	
	public IEnumerator loadNextScene(int sceneName)
	{
	    state = 0;
	    nextLoadingScene = sceneName;
		asyn = Application.LoadLevelAsync(4); 
		yield return asyn; 
	}
	
	// Update is called once per frame
	void Update () {
		if( asyn != null )
		{
			if( asyn.isDone )
			{
				if( state == 0 )
				{
					// Clearing asyn before starting GC keeps later frames from starting GC again
					// while the callback is pending.
					asyn = null;
					
					AutoGCController.GC( new AutoGCController.GC_CALLBACK( onGCComplete ), null );
				}else if( state == 1 ){
					state = 0;
					nextLoadingScene = -1;
					asyn = null;
				}
			}else{
				
				if( state == 1 )
				{
				
					float progress = asyn.progress;
									
					// For example, progress 0.7 gives loading3 and 0.9 gives loading5. Anything
					// below 0.4 gives loading1.
					if( progress >= 0.85f )
					{
						loadingUISprite.spriteName = "loading5";
					}else if( progress >= 0.8f )
					{
						loadingUISprite.spriteName = "loading4";
					}else if( progress >= 0.6f )
					{
						loadingUISprite.spriteName = "loading3";
					}else if( progress >= 0.4f )
					{
						loadingUISprite.spriteName = "loading2";
					}else if( progress >= 0.2f )
					{
						loadingUISprite.spriteName = "loading1";
					}else{
						loadingUISprite.spriteName = "loading1";
					}

					if( asyn.isDone )
					{
						asyn = null;
					}
				}
			}
		}
	}
	
	private void onGCComplete( System.Object callbackarg )
	{
	    asyn = Application.LoadLevelAsync(nextLoadingScene);
		state = 1;
		
		// The sprite is looked up after scene 4 has loaded, so LoadingSprite must exist in that
		// scene.
		GameObject obj = GameObject.Find( "LoadingSprite" );
		loadingUISprite = obj.GetComponent<UISprite>();
	}
	
	public static void DestroyLoadingPage()
	{
		GameObject obj = GameObject.Find( "LoadingPage" );
		if( obj != null )
		{
			DestroyObject( obj );
		}
		Resources.UnloadUnusedAssets();
	}
}
