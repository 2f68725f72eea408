/*
 * Shows one panel of a named group at a time, inside the area marked by this object's LeftTop and
 * RightBottom children. It drives that panel's camera through ScrollHandler every frame. Start
 * anchors each panel camera's viewport, the first LateUpdate switches to scrollName, and SwitchTo
 * hides and releases the others.
 */
using UnityEngine;
using System.Collections.Generic;
using JalriTo.UI;
using JalriTo.Utils;
using JalriTo.Database;

public class Scrollable : MonoBehaviour
{
	public Vector2 padding = Vector2.zero;
	public PanelController scrollController;
	public string scrollName;
	public List<string> scrollGroup;
	public bool pageMode = false;
	public ScrollType scrollType;
	public Camera camCamera;
	public bool autoAlign = false;

	private Dictionary<string, ScrollableStatus> m_panels;
	private bool m_isInited = false;
	private string m_lastScrollName;
	private ScrollableStatus m_lastScrollStatus = null;


	private void Start ()
	{
		if (scrollController == null) {
			Debug.LogError("scrollController 没能赋值");
			return;
		}

		if (scrollName == null) {
			Debug.LogError("scrollName 没能赋值");
			return;
		}

		// An empty group becomes a group holding only scrollName.
		if (scrollGroup.Count == 0) {
			scrollGroup = new List<string>();
			scrollGroup.Add(scrollName);
		}

		m_panels = new Dictionary<string, ScrollableStatus>();
		for (int i = 0; i < scrollGroup.Count; i++) {
			ScrollableStatus status = new ScrollableStatus();
			status.panel = scrollController.GetPanel(scrollGroup[i]);
//let's make sure: camera.pixelRect is not correct until another frame.
			Transform tCam = Util.FindChild(status.panel.transform, "Camera");
			Camera camera = tCam.GetComponent<Camera>();
			Debug.Log(camera.pixelRect);
			UIViewport port = tCam.GetComponent<UIViewport>();
			port.topLeft = Util.FindChild(transform, "LeftTop");
			port.bottomRight = Util.FindChild(transform, "RightBottom");
			m_panels.Add(scrollGroup[i], status);
		}

		if (!scrollGroup.Contains(scrollName)) {
			Debug.LogError("scrollName 不存在于 scrollGroup 中");
			return;
		}
	}

	private void LateUpdate()
	{
		if (!m_isInited) {	//make sure: camera need two frame for its pixelRect.
			m_isInited = true;
			SwitchTo(scrollName);
		}

		// Limits depend on direction: vertically the extent is the camera's pixel height.
		// Horizontally, a 400-pixel-wide camera over content 1000 wide gives right 200 and left
		// 800.
		if (m_lastScrollStatus != null) {
			ScrollableStatus status = m_lastScrollStatus;
			bool vertical = false;
			float right = 0;
			float left = 0;
			Vector4 bounds = status.bound;
			Vector3 pos = UIHelper.GetWigetPosition(camCamera, transform);
			float width = 0;
			float endWidth = 0;
			float endHeight = 0;
			if (scrollType == ScrollType.Vert) {
				vertical = true;
				width = status.camera.pixelHeight;
				right = -bounds.w + width * 0.5f;
				left = 0;
				// Centres content narrower than the camera across the scroll direction by half the
				// leftover space.
				if (autoAlign) {
					endWidth = (status.camera.pixelWidth - bounds.z) * 0.5f;
				}
			}else {
				width = status.camera.pixelWidth;
				right = width * 0.5f;
				left = bounds.z - width * 0.5f;
				if (autoAlign) {
					endHeight = (status.camera.pixelHeight - bounds.w) * 0.5f;
				}
			}

			float moveWidth = status.itemWidth * 0.5f;
			float moveHeight = status.itemHeight * 0.5f;

			// The camera position is recomputed each frame from its pixel size, half the item
			// size, padding and alignment offsets. HandleScroll then gets an on-screen rectangle
			// centred on this object.
			status.camera.transform.localPosition = new Vector3(status.camera.pixelWidth * 0.5f - moveWidth -  padding.x - endWidth, -status.camera.pixelHeight * 0.5f + padding.y + moveHeight + endHeight);
			Bounds wigetBounds = new Bounds(new Vector3(pos.x, pos.y), new Vector3(status.camera.pixelWidth, status.camera.pixelHeight));
			ScrollHandler.HandleScroll(status, status.camera.transform, wigetBounds, right, left, width, scrollType, pageMode, vertical);
		}
	}

	/// <summary>
	/// The named panel becomes visible and records its camera, content bounds and item size. Item
	/// size comes from the first child of Grid, or is 0 when Grid is missing or empty. Every other
	/// panel is released and hidden; an unknown name hides all and keeps the previous status.
	/// </summary>
	private void SwitchTo (string name) {
		foreach (var item in m_panels) {
			if (item.Key.Equals(name)) {
				scrollController.SwitchPanel(name, PanelMode.Visible);

				ScrollableStatus status = item.Value;
				Transform tCam = Util.FindChild(item.Value.panel.transform, "Camera");
				Camera camera = tCam.GetComponent<Camera>();
				status.camera = camera;
				status.bound = UIHelper.GetWigetBounds(status.panel.transform);
				status.itemWidth = 0;
				status.itemHeight = 0;

				Transform tGrid = Util.FindChild(status.panel.transform, "Grid");
				if (tGrid != null && tGrid.childCount > 0) {
					tGrid = tGrid.GetChild(0);
					Vector4 tempBound = UIHelper.GetWigetBounds(tGrid);
					status.itemWidth = tempBound.z;
					status.itemHeight = tempBound.w;
				}

				scrollName = name;
				m_lastScrollName = scrollName;
				m_lastScrollStatus = status;
			}else {
                ScrollHandler.ReleaseHandle(item.Value);
			    scrollController.SwitchPanel(item.Key, PanelMode.Invisible);
			}
		}
	}
}
