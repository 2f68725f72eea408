/*
 * Keeps one persistent waiting mask, inactive at start, which other code shows and hides through
 * static calls; extra copies destroy themselves.
 */
using JalriTo.UI;
using UnityEngine;

public class WaitingMaskController : MonoBehaviour {

	static WaitingMaskController m_instance;

	void Awake ()
	{
		if (m_instance == null) {
			DontDestroyOnLoad(this.gameObject);
			m_instance = this;

			gameObject.SetActiveRecursively(false);
		}else {
			DestroyObject(gameObject);
		}
	}

	/// <summary>
	/// An instance must have woken first, since m_instance is used unchecked. In the named scenes
	/// this also locks screen input through that scene's manager; other scenes get only the mask.
	/// </summary>
	public static void ShowWaiting()
	{
		m_instance.gameObject.SetActiveRecursively(true);

		//-- Unity内存泄露问题 如果有XX.unity文件直接显示的时候一定要在函数中加入此代码 当检测到插屏广告调用时禁止点屏幕 解决在ddwg.unity内部无法隐藏
        if (Application.loadedLevelName.Equals("FireMan_Day") || Application.loadedLevelName.Equals("FireMan_Night"))
        {
			FireMan.LockScreenAnyWhere();
		}else if (Application.loadedLevelName.Equals("A_S_L")) {
			AchievementManager.LockScreenAnyWhere();
		}else if (Application.loadedLevelName.Equals("MainMenu")) {
			LevelManager.LockScreenAnyWhere();
		}
	}

	/// <summary>
	/// Hides the mask and releases the same scene's input lock.
	/// </summary>
	public static void HideWaiting()
	{
		m_instance.gameObject.SetActiveRecursively(false);				//-- 放在关闭的后面 即按钮被禁止之后 允许点击屏幕了
        if (Application.loadedLevelName.Equals("FireMan_Day") || Application.loadedLevelName.Equals("FireMan_Night"))
        {
			FireMan.ReleaseScreenAnyWhere();
		}else if (Application.loadedLevelName.Equals("A_S_L")) {
			AchievementManager.ReleaseScreenAnyWhere();
		}else if (Application.loadedLevelName.Equals("MainMenu")) {
			LevelManager.ReleaseScreenAnyWhere();
		}
	}
}
