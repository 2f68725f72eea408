/*
 * Rescales this widget during its first five LateUpdate calls so it spans the screen distance
 * between two marker transforms, horizontally or vertically. Pixels are turned into design units
 * by the ratio of a reference height to the real screen height, and keepRadio scales the other
 * axis too.
 */
using UnityEngine;
using JalriTo.Database;
using JalriTo.Utils;

public class UIAutoSize : MonoBehaviour {

	public Transform markLeftTop;
	public Transform markRightBottom;
	public Camera sourceCamera;
	public bool autoSizeVertical = false;
	public bool keepRadio = false;

	public bool scaleByNormal = false;
	public Vector2 normalSize = Vector2.one;
	public Vector2 normalScreen = Vector2.one;

	private int m_updateCount;

	private void LateUpdate()
	{
		if (m_updateCount < 5) {
			Vector3 ltp = sourceCamera.WorldToScreenPoint(markLeftTop.position);
			Vector3 rbp = sourceCamera.WorldToScreenPoint(markRightBottom.position);
			// An empty widget bound falls back to the current local scale as its size.
			Bounds wigetBound = NGUIMath.CalculateRelativeWidgetBounds(this.transform);
			if (wigetBound.size.x == 0 || wigetBound.size.y == 0) {
				wigetBound.size = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}

			//一张素材版本规则：根据设备比例选取素材尺寸标准 end
			float maxScreenHeight = 1f;
			if (Util.GetTargetDeviceType() == TargetDeviceType.IPAD) {
				//iPad
				maxScreenHeight = 1024;
			}else if (Util.GetTargetDeviceType() == TargetDeviceType.IPHONE5) {
				//iPhone5
				maxScreenHeight = 1136;
			}else {
				//iPhone4 or Android
				float value = Util.GetScreenRadio();
				// Other devices choose by aspect ratio: up to 1.4 gives 1024, 1.7 or more gives
				// 1136, anything between gives 960.
				if (value <= 1.4f){
					//iPad
					maxScreenHeight = 1024;
				}else if (value >= 1.7f) {
					//iPhone5
					maxScreenHeight = 1136;
				}else {

					maxScreenHeight = 960;
				}
			}

			// Reference 1136 on a 640-pixel-high screen gives 1.775, so a 320-pixel marker gap
			// becomes an x scale of 568.
			float mathRadio = maxScreenHeight / Screen.height;
			//一张素材版本规则：根据设备比例选取素材尺寸标准 end

			if (!autoSizeVertical) {
				float xDis = Mathf.Abs(ltp.x - rbp.x);
				float screenWidth = Screen.width;
				if (screenWidth == 0) {
					screenWidth = 1f;
				}

				// Fraction of the screen width the markers span; a zero width or zero fraction
				// becomes 1, avoiding division by zero and a collapsed scale.
				float xRadio = xDis / screenWidth;

				if (scaleByNormal) {
					xRadio = normalSize.x / normalScreen.x * mathRadio;
				}

				if (xRadio == 0) {
					xRadio = 1f;
				}

				if (keepRadio) {
					if (scaleByNormal) {
						float normalRadio = normalSize.x / normalSize.y;
						this.transform.localScale = new Vector3(xRadio * xDis, xRadio * xDis / normalRadio, this.transform.localScale.z);
					}else {
						// The height follows the widget's own height, scaled by the same screen
						// fraction as the width.
						float height = (wigetBound.size.y * xRadio);
						this.transform.localScale = new Vector3(xDis * mathRadio, height * mathRadio, this.transform.localScale.z);
					}
				}else {
					if (scaleByNormal) {
						this.transform.localScale = new Vector3(xRadio * normalSize.x, normalSize.y, this.transform.localScale.z);
					}else {
						this.transform.localScale = new Vector3(xDis * mathRadio, this.transform.localScale.y, this.transform.localScale.z);
					}
				}
			}else {
				float yDis = Mathf.Abs(ltp.y - rbp.y);
				float screenHeight = Screen.height;
				if (screenHeight == 0) {
					screenHeight = 1f;
				}
				float yRadio = yDis / screenHeight;

				if (scaleByNormal) {
					yRadio = normalSize.y / normalScreen.y * mathRadio;
				}

				if (yRadio == 0) {
					yRadio = 1f;
				}
				if (keepRadio) {
					if (scaleByNormal) {
						float normalRadio = normalSize.x / normalSize.y;
						this.transform.localScale = new Vector3(yRadio * yDis * normalRadio, yRadio * yDis, this.transform.localScale.z);
					}else {
						float width = (wigetBound.size.x * yRadio);
						this.transform.localScale = new Vector3(width * mathRadio, yDis * mathRadio, this.transform.localScale.z);
					}
				}else {
					this.transform.localScale = new Vector3(this.transform.localScale.x, yDis * mathRadio, this.transform.localScale.z);
				}
			}
			m_updateCount ++;
		}
	}

}
