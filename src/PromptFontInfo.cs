/*
 * Wraps a prompt effect GameObject with an int index, left at 0.
 */
using UnityEngine;

public class PromptFontInfo{
//--提示位置特效对象
public GameObject gameObj;
//--中途变色次数
public int index;
	public PromptFontInfo(GameObject gameObj)
	{
		this.gameObj = gameObj;
	}
}
