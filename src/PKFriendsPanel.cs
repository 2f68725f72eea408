using UnityEngine;

public class PKFriendsPanel : MonoBehaviour {
	
	private bool flag=false;
	
	private float  runStime;
	
	// Use this for initialization
	void Start () {
		flag=true;
		 runStime=Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(flag==true)
		{
			// Seconds since Start. The camera is raised only once, on the first frame after 0.2 s.
			float  moveTime=Time.time-runStime;
			if(moveTime>0.2f)
			{
				flag=false;
				 // Throws if this object has no Camera component.
				 this.gameObject.GetComponent<Camera>().depth=1;
			}
		}
	}
}
