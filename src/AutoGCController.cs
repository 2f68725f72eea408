/*
 * Keeps one persistent instance that runs a cleanup pass and then calls back. GC destroys each
 * UIRoot object lacking an enabled AutoGCExcept, unloads unused assets and arms a five-frame
 * countdown. When Update brings the countdown to zero, assets are unloaded again and the stored
 * callback gets its argument. Instance must exist before GC is called, and a second GC during the
 * countdown replaces the pending callback.
 */
using UnityEngine;
using System;

public class AutoGCController : MonoBehaviour {
	
	public delegate void GC_CALLBACK(object callbackArg);

	public static AutoGCController Instance;
	
	int m_waitUpdate = 0;
	GC_CALLBACK m_callback = null;
	object m_callbackArg = null;
	
	// Use this for initialization
	void Awake () {
	
		if(null==Instance)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyObject(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(m_waitUpdate>0)
		{
			m_waitUpdate--;
			
			if(m_waitUpdate<=0)
			{
				Resources.UnloadUnusedAssets();
				
				m_callback(m_callbackArg);
				m_callback = null;
				m_callbackArg = null;
			}	
		}
	}
	
	public static void GC(GC_CALLBACK callback, object callbackArg)
	{
		UIRoot [] objs = (UIRoot[])UIRoot.FindObjectsOfType(typeof(UIRoot));	
		for(int i = 0; i < objs.Length; i++)
		{
			bool keep = false;			
			AutoGCExcept except = objs[i].GetComponent<AutoGCExcept>();
			if(null!=except && except.enabled)
			{
				keep = true;
			}
			
			if(!keep)
			{
				DestroyObject(objs[i].gameObject);
			}
		}
		
		// 内存整理
		Resources.UnloadUnusedAssets();
		// 等待几个循环，渲染帧一起做，顺序不能保证
		Instance.m_waitUpdate = 5;	
		Instance.m_callback = callback;
		Instance.m_callbackArg = callbackArg;
	}
}
