using UnityEngine;
using JalriTo.Database;
using JalriTo.Utils;

public class UIViewportHelper : MonoBehaviour {

	public Transform anchor;
	public Transform child;
	public Vector3 offset;
	public bool autoSize = true;

	private Bounds m_bound;
	private int m_updateCount = 0;

	/// <summary>
	/// The counter is reset on start, enable and disable, so each activation repositions for
	/// another five frames.
	/// </summary>
	private void Start () {
		m_updateCount = 0;
	}

	private void OnEnable() {
		m_updateCount = 0;
	}

	private void OnDisable() {
		m_updateCount = 0;
	}

	private void LateUpdate () {
		//Why: MovieClip at other camera's position may change several times between the start stage and game physics stage, 
		//if we location at the fixed type(e.g. Start/Update/OnEnable) perhaps its fixed value will be wrong.
		//Solution: calculate the CamPositon in a later time, we believe the MovieClip will be stable in its final position.
		if (m_updateCount < 5) {
			m_updateCount ++;

			m_bound = NGUIMath.CalculateRelativeWidgetBounds(child);
			
			// Uses the same reference heights as UIAutoSize: 1024, 1136 or 960.
			float mapRadio = 1f;
			if (Util.GetTargetDeviceType() == TargetDeviceType.IPAD) {
				//iPad
				mapRadio = 1024;
			}else if (Util.GetTargetDeviceType() == TargetDeviceType.IPHONE5) {
				//iPhone5
				mapRadio = 1136;
			}else {
				//iPhone4 or Android
				float value = Util.GetScreenRadio();
				if (value <= 1.4f){
					//iPad
					mapRadio = 1024;
				}else if (value >= 1.7f) {
					//iPhone5
					mapRadio = 1136;
				}else {
					mapRadio = 960;
				}
			}
			
			UIViewport port = this.GetComponent<UIViewport>();
			
			if (port != null) {
				// size = viewport width / (child width × screen-to-reference ratio). For example,
				// 600 / (300 × 0.5) = 4.
				float radio = Screen.height / mapRadio;
				//源宽度 / 目标宽度
				float size = port.GetViewportWidth() / (m_bound.extents.x * 2 * radio);
				if (autoSize) {
					child.transform.localScale = new Vector3(size, size, 1);
				}
				
				// Shifts x by half of the scaled child width. Also shifts y by half the viewport
				// height converted to reference units.
				this.transform.localPosition = new Vector3(anchor.transform.localPosition.x + m_bound.extents.x * size + offset.x, 
			                                               anchor.transform.localPosition.y - port.GetViewportHeight() * 0.5f * mapRadio / Screen.height + offset.y);
				
				UIDraggableCamera uiCam = transform.GetComponent<UIDraggableCamera>();
				//UIDraggableCamera doesn't handle transform scale changing. force to update it's value.
				uiCam.Scroll(0.001f);
			}else {
				// Without a viewport, the y term reduces to half the reference height. For
				// example, 1136 gives 568.
				this.transform.localPosition = new Vector3(anchor.transform.localPosition.x + offset.x, 
					anchor.transform.localPosition.y - Screen.height * 0.5f * mapRadio / Screen.height + offset.y);
			}
		}
	}
}
