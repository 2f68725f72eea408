/*
 * Keeps a persistent singleton that watches registered animations and, when one stops playing,
 * sends the stored message with its argument to the receiver. Callers register through the static
 * callbackWhenAnimationStop overloads, which need the singleton's Awake to have run first. Update
 * checks the list each frame and drops entries whose animation is gone.
 */
using UnityEngine;
using System.Collections.Generic;



	public class Utils : MonoBehaviour {
		
		// 动画的事件类型
		public enum AniEventType {
			ONSTOP
		}
		
		// 动画事件类
		internal class AniEvent {
			internal Animation ani;
			internal GameObject receiver;
			internal AniEventType type;
			internal object arg;
			internal string message;
		}
		
		private List<AniEvent> m_aniEvents;

		private static Utils m_instance = null;
		/// <summary>
		/// The first instance survives scene loads, and later copies destroy themselves, so every
		/// scene can carry one without duplicates.
		/// </summary>
		private void Awake() {
			if(m_instance == null) {
				DontDestroyOnLoad(gameObject);
				m_aniEvents = new List<AniEvent>();
				m_instance = this;
			} else {
				DestroyObject(gameObject);
			}
		}
	
		public static void callbackWhenAnimationStop(Animation ani, string message, GameObject receiver) {
			m_instance._callbackWhenAnimationStop(ani, message, null, receiver);
		}
		public static void callbackWhenAnimationStop(Animation ani, string message, object arg, GameObject receiver) {
			m_instance._callbackWhenAnimationStop(ani, message, arg, receiver);
		}
	
		private void _callbackWhenAnimationStop(Animation ani, string message, object arg, GameObject receiver) {
			// Registration is ignored when the same animation, message and receiver are already
			// listed, even if the arg differs.
			for(int i = 0; i < m_aniEvents.Count; i++) {
				if(m_aniEvents[i].ani == ani && 
				   m_aniEvents[i].type == AniEventType.ONSTOP && 
				   m_aniEvents[i].message.Equals(message) && 
				   m_aniEvents[i].receiver == receiver) {
					// already has this callback
					return;
				}
			}
			
			AniEvent aniEvent = new AniEvent();
			aniEvent.ani = ani;
			aniEvent.arg = arg;
			aniEvent.receiver = receiver;
			aniEvent.message = message;
			aniEvent.type = AniEventType.ONSTOP;
			
			m_aniEvents.Add(aniEvent);
		}
		
		private void Update() {
			if(m_aniEvents != null) {
				for(int i = 0; i < m_aniEvents.Count; i++) {
					AniEvent aniEvent = m_aniEvents[i];
					if(aniEvent != null && aniEvent.ani != null) {
						if(!aniEvent.ani.isPlaying) {
							// event be triggred
							if(aniEvent.type == AniEventType.ONSTOP) {
								// The entry is removed before sending and i steps back, which
								// keeps the loop index correct and lets the receiver register the
								// same callback again.
								m_aniEvents.RemoveAt(i);
								--i;
								
								// send message to listener
								if(aniEvent.receiver != null) {
									aniEvent.receiver.SendMessage(aniEvent.message, aniEvent.arg, SendMessageOptions.DontRequireReceiver);
								}
							}
						}
					} else {
						// remove events without unit now
						m_aniEvents.RemoveAt(i);
						--i;
					}
				}
			}
		}
	}
