/*
 * Drives one modal dialog with a title, a scrollable content label and a single default button.
 * ShowDialog stores the identifier and callback and activates the scroll root. It sizes the
 * background, title bar, button and scroll area from the label's measured size, capped at
 * MAX_CONTENT_WIDTH and MAX_CONTENT_HEIGHT. It then shows the panel, registers vertical scrolling
 * and plays the show animation, using Fade when no mode is given. Clicking the default button
 * undoes this and reports to the stored callback once.
 */
using UnityEngine;
using JalriTo.UI;
using JalriTo.Utils;
using JalriTo.Database;

public class SimpleDialogController : PanelController
{	
	public enum ButtonType
	{
		/// <summary>
		/// Cancel is -1, so OK stays 0 and Button1 to Button3 follow as 1 to 3.
		/// </summary>
		Cancel = -1,
		OK = 0,
		Button1,
		Button2,
		Button3,
	}

	public delegate void DialogCallback(object identifer, ButtonType button);

	public Vector2 PADDING = new Vector2(40.0f, 20.0f);
	/// <summary>
	/// Only the y parts of TITLE and BUTTON are read by the layout; PADDING uses both.
	/// </summary>
	public Vector2 TITLE = new Vector2(100.0f, 50.0f);
	public Vector2 BUTTON = new Vector2(100.0f, 70.0f);
	public float MAX_CONTENT_WIDTH = 450.0f;
	public float MAX_CONTENT_HEIGHT = 200.0f;
	/// <summary>
	/// One key names the panel, its scroll handle and its gesture handle, so showing and closing
	/// must use the same one.
	/// </summary>
	private const string KEY_SIMPLE_DIALOG = "default";
	public Camera dialogCamera;
	public UIPanel scrollArea;
	public UIRoot scrollController;
	public Transform scrollCamera;
	public UILabel scrollContent;

	private object m_identifer;
	private DialogCallback m_callback;

	#region implemented abstract members of PanelController

	protected override void Awake1 ()
	{
		HidePanel();
		Util.DeactiveObject(scrollController.transform);
	}
	
	protected override string getPrefix ()
	{
		return "DialogUI_";
	}

	protected override bool isModalPanel ()
	{
		return true;
	}

	#endregion

	public void ShowDialog(object identifer, string title, string content, string defaultButtonText, DialogCallback callback, DialogShowMode mode)
	{
		_showDialog(identifer, title, content, defaultButtonText, callback, mode);
	}

	public void ShowDialog(object identifer, string title, string content, string defaultButtonText, DialogCallback callback)
	{
		_showDialog(identifer, title, content, defaultButtonText, callback, DialogShowMode.Fade);
	}

	void _showDialog(object identifer, string title, string content, string defaultButtonText, DialogCallback callback, DialogShowMode mode)
	{
		Util.ActiveObject(scrollController.transform);

		m_identifer = identifer;
		m_callback = callback;

		UIPanel panel = GetPanel(KEY_SIMPLE_DIALOG);

		UILabel labelTitle = GetChild(panel.transform, "LabelTitle").GetComponent<UILabel>();
		labelTitle.text = title;
		scrollContent.text = content;
		scrollContent.cachedTransform.localPosition = Vector3.zero;

		//设置文字区大小
		Vector2 widgetSize = UIHelper.GetWidgetSize(scrollContent);
		// Caps the box, not the text: a 300 by 260 label gives a 300 by 200 area.
		if(widgetSize.y >= MAX_CONTENT_HEIGHT) widgetSize.y = MAX_CONTENT_HEIGHT;
		if(widgetSize.x >= MAX_CONTENT_WIDTH) widgetSize.x = MAX_CONTENT_WIDTH;
		//以文字区大小修饰框体
		UISlicedSprite bg = GetChild(panel.transform, "Bg").GetComponent<UISlicedSprite>();
		UISlicedSprite bgTitle = GetChild(panel.transform, "BgTitle").GetComponent<UISlicedSprite>();
		// Continuing the example, bgSize is 340 by 340: 200 plus 20 padding, 50 title and 70
		// button.
		Vector2 bgSize = new Vector2 (widgetSize.x + PADDING.x, widgetSize.y + PADDING.y + TITLE.y + BUTTON.y);
		bg.cachedTransform.localScale = new Vector3 (bgSize.x, bgSize.y, 1.0f);
		bgTitle.cachedTransform.localScale = new Vector3 (bgSize.x - 2.0f, TITLE.y, 1.0f);
		// Top-aligns the title bar: 340 / 2 - 50 / 2 = 145.
		bgTitle.cachedTransform.localPosition = new Vector3 (0.0f, bgSize.y / 2.0f - TITLE.y / 2.0f, 1.0f);

		//设置按钮位置
		Transform btnDefault = GetChild(panel.transform, "BtnDefault");
		// Bottom-aligns the button at -170 + 35 = -135. UpdateOriginPosition then records this new
		// position.
		btnDefault.transform.localPosition = new Vector3(0.0f, -bgSize.y / 2.0f + BUTTON.y / 2.0f, 0.0f);
		UIButtonOffset btnOffset = btnDefault.GetComponent<UIButtonOffset>();
		btnOffset.UpdateOriginPosition();
		UILabel lblDefault = GetChild(btnDefault, "BtnDefaultLabel").GetComponent<UILabel>();
		lblDefault.text = defaultButtonText;

		//设置串口位置
		Transform scrollArea = GetChild(panel.transform, "ScrollAreaDefine");
		scrollArea.localScale = new Vector3(widgetSize.x, widgetSize.y, 0.0f);
		// Places the area under the title, with half the padding as a gap: 170 - 100 - 50 - 10 =
		// 10.
		scrollArea.localPosition = new Vector3(0.0f, bgSize.y / 2.0f - widgetSize.y / 2.0f - TITLE.y - PADDING.y / 2.0f, 0.0f);
		this.scrollArea.cachedTransform.localPosition = new Vector3(0.0f, scrollArea.localScale.y * 0.5f, 0.0f);
		scrollCamera.localPosition = new Vector3(scrollArea.localScale.x * 0.5f, 0.0f, 0.0f);

		//设置标题
		labelTitle.cachedTransform.localPosition = new Vector3(0.0f, bgSize.y / 2.0f - TITLE.y / 2.0f, 0.0f);

		//显示对话框
		int animationLength = ShowPanel(KEY_SIMPLE_DIALOG);

		//设置滚屏
		Vector3 pos = UIHelper.GetWigetPosition(dialogCamera, scrollArea);
		Bounds sr = new Bounds(pos, new Vector3(widgetSize.x, widgetSize.y, 0.0f));
		Vector2 contentSize = UIHelper.GetWidgetSize(scrollContent);
		// The label is measured again, uncapped. A 260-high label gives 60, so the scroll runs
		// from -60 to 0; shorter content gives a negative range.
		float scrollRange = contentSize.y - MAX_CONTENT_HEIGHT;
		ScrollHandler.HandleScroll(KEY_SIMPLE_DIALOG, scrollCamera.transform, sr, -scrollRange, 0.0f, MAX_CONTENT_HEIGHT, ScrollType.Vert, false, true);

		//播放动画
		 playAnimation(KEY_SIMPLE_DIALOG, mode);
	}

	void OnClickDialogButtonDefault(GameObject sender)
	{
		GestureHandler.ReleaseHandle(KEY_SIMPLE_DIALOG);
		ScrollHandler.ReleaseHandle(KEY_SIMPLE_DIALOG);

		HidePanel();
		Util.DeactiveObject(scrollController.transform);

		// must clone before set to null
		DialogCallback cb = m_callback;
		object identifer = m_identifer;

		this.m_callback = null;
		this.m_identifer = null;
		if(null != cb)
		{
			// Reports Cancel, the only result this dialog sends.
			cb(identifer, ButtonType.Cancel);
		}
	}
}
