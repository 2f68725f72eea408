using UnityEngine;
using System.Collections.Generic;

public class LoadingScence : MonoBehaviour
{
	
	public List<UILabel> noticeLblList;
	public UILabel loadingNoticeLbl;
	
	// Use this for initialization
	void Start () 
	{
		// The integer Random.Range excludes the upper bound, so the index stays within the list.
		// An empty list makes this line throw.
		int randomIndex = Random.Range(0, noticeLblList.Count);
		UILabel label = noticeLblList[randomIndex];
		loadingNoticeLbl.text = label.text;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
