using UnityEngine;

public class XingXingAnim : MonoBehaviour {
	float time;
	int starCount;
	bool flag;
	
	bool firstFlag;
	bool secondFlag;
	bool thirdFlag;
	
	AudioSource audioSource;
	
	AudioClip firstStarClip;
	AudioClip secondStarClip;
	AudioClip thirdStarClip;
	
	public void InitStarClip(AudioSource audioSource,AudioClip firstStarClip,AudioClip secondStarClip,AudioClip thirdStarClip){
		this.audioSource=audioSource;
		this.firstStarClip=firstStarClip;
		this.secondStarClip=secondStarClip;
		this.thirdStarClip=thirdStarClip;
	}
	
	// Use this for initialization
	void Start () {
		// Each flag lets its star sound play once.
		flag=true;
		firstFlag=true;
		secondFlag=true;
		thirdFlag=true;
		time=Time.time;
		// Star count is read once at Start; values outside 1..3 stop the timing at once with no
		// sound.
		starCount=CubeConst.TempStarCount;
	}
	
	// Update is called once per frame
	void Update () {
		if(flag){
			float endTime=Time.time;
			float runTime=endTime-time;
			// The clip is stopped at 0.99, 1.81 or 2.6 s to show 1, 2 or 3 stars.
			switch(starCount){
				case 1:
					if(runTime>=0.99f){
     	             	gameObject.transform.animation.Stop();
     	             	flag=false;
     	            }
					break;
				case 2:
					if(runTime>=1.81f){
     	             	gameObject.transform.animation.Stop();
     	             	flag=false;
     	            }
					break;
				case 3:
					if(runTime>=2.6f){
     	             	gameObject.transform.animation.Stop();
     	             	flag=false;
     	            }
					break;
				default:
					flag=false;
				break;
			}
			
			// A late frame that passes several times plays each of their sounds in that frame,
			// the highest first, as the timing may end in this frame.
			if(runTime>=2.6f && thirdFlag){
				// InitStarClip must be called before these times, or audioSource is null.
				audioSource.PlayOneShot(thirdStarClip);
				thirdFlag=false;
			}
			if(runTime>=1.81f && secondFlag){
				audioSource.PlayOneShot(secondStarClip);
				secondFlag=false;
			}
			if(runTime>=0.99f && firstFlag){
				audioSource.PlayOneShot(firstStarClip);
				firstFlag=false;
			}
		}
	}
}
