/*
 * Runs one persistent instance that polls registered Animation components and sends a named
 * message to a receiver GameObject once an animation stops playing. The static
 * callbackWhenAnimationStop forwards to that instance, which queues an entry unless an identical
 * one is already waiting. Update then checks every entry each frame. Awake must have run on the
 * first instance before any registration, since m_instance starts null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AnimationEventController : MonoBehaviour {
	
	public enum AniEventType {
		ONSTOP
	}
	
	internal class AniEvent {
		internal Animation ani;
		internal GameObject receiver;
		internal AniEventType type;
		internal string message;	
	}
	
	private List<AniEvent> m_aniEvents;
	
	/// <summary>
	/// Later copies destroy themselves in Awake, so only the first instance holds entries.
	/// </summary>
	static private AnimationEventController m_instance = null;
	void Awake()
	{
		if( null == m_instance )
		{
			DontDestroyOnLoad(gameObject);
			m_aniEvents =  new List<AniEvent>();
			m_instance = this;
		}
		else
		{
			DestroyObject(gameObject);
		}
	}
	
	static public void callbackWhenAnimationStop(Animation ani, string message, GameObject receiver)
	{
		m_instance._callbackWhenAnimationStop(ani, message, receiver);
	}
	
	void _callbackWhenAnimationStop(Animation ani, string message, GameObject receiver)
	{
		for(int i = 0; i < m_aniEvents.Count; i++)
		{
			if( m_aniEvents[i].ani == ani &&  m_aniEvents[i].type == AniEventType.ONSTOP && m_aniEvents[i].message.Equals(message) && m_aniEvents[i].receiver == receiver )
			{
				return;
			}
		}
		
		AniEvent ae = new AniEvent();
		ae.ani = ani;
		ae.receiver = receiver;
		ae.message = message;
		ae.type = AniEventType.ONSTOP;
		
		m_aniEvents.Add(ae);
	}
	
	void Update () {
		for(int i = 0; i < m_aniEvents.Count; i++)
		{
			if( null == m_aniEvents[i].ani )
			{
				// The animation was destroyed (e.g. by a scene load): its entry is dropped without a message.
				m_aniEvents.RemoveAt(i);
				// Step back so the entry shifted into slot i is not skipped.
				i--;
			}
			else if( false == m_aniEvents[i].ani.isPlaying && m_aniEvents[i].type == AniEventType.ONSTOP )
			{
				AniEvent ae = m_aniEvents[i];
				m_aniEvents.RemoveAt(i);
				i--;
				
				if( null != ae.receiver )
				{
					// A receiver without a matching method is ignored.
					ae.receiver.SendMessage(ae.message, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
