using UnityEngine;
using JalriTo.Database;
using JalriTo.Utils;

namespace JalriTo.UI
{
	/// <summary>
	/// The game's own base of panel controllers (written from its callers: SimpleDialogController,
	/// ScrollableController, ItemsPanelController, Scrollable). Its panels are the UIPanels below it
	/// named getPrefix() + key. A shown modal panel is kept on EnvVariables.PanelStack.
	/// </summary>
	public abstract class PanelController : MonoBehaviour
	{
		/// <summary>Seconds the show animation of playAnimation takes.</summary>
		public const float SHOW_TIME = 0.3f;

		protected abstract void Awake1();
		protected abstract string getPrefix();
		protected abstract bool isModalPanel();

		protected void Awake() {
			Awake1();
		}

		public UIPanel GetPanel(string key) {
			Transform t = Util.FindChild(transform, getPrefix() + key);
			return t == null ? null : t.GetComponent<UIPanel>();
		}

		public Transform GetChild(Transform parent, string name) {
			return Util.FindChild(parent, name);
		}

		public void SwitchPanel(string key, PanelMode mode) {
			UIPanel panel = GetPanel(key);
			if(panel == null) {
				return;
			}
			bool show = mode == PanelMode.Visible;
			panel.gameObject.SetActiveRecursively(show);
			EnvVariables.PanelStack.RemoveAll(p => p == null || p == panel);
			if(show && isModalPanel()) {
				EnvVariables.PanelStack.Add(panel);
			}
			EnvVariables.ModalLevel = EnvVariables.PanelStack.Count;
		}

		/// <summary>Shows the panel; returns the length of its show animation in milliseconds.</summary>
		public int ShowPanel(string key) {
			SwitchPanel(key, PanelMode.Visible);
			return (int)(SHOW_TIME * 1000);
		}

		/// <summary>Hides every panel of this controller.</summary>
		public void HidePanel() {
			_hideBelow(transform, getPrefix());
		}

		void _hideBelow(Transform t, string prefix) {
			for(int i = 0; i < t.childCount; i++) {
				Transform c = t.GetChild(i);
				if(c.name.StartsWith(prefix) && c.GetComponent<UIPanel>() != null) {
					SwitchPanel(c.name.Substring(prefix.Length), PanelMode.Invisible);
				}
				_hideBelow(c, prefix);
			}
		}

		/// <summary>
		/// Slide modes move the panel in from the named side (0 from the bottom, 1 from the right,
		/// 2 from the top, 3 from the left; 4-7 likewise); Fade shows it where it stands.
		/// </summary>
		protected void playAnimation(string key, DialogShowMode mode) {
			UIPanel panel = GetPanel(key);
			if(panel == null || mode == DialogShowMode.Fade) {
				return;
			}
			Transform t = panel.transform;
			Vector3 rest = t.localPosition;
			int side = (int)mode % 4;
			float dx = side == 1 ? Screen.width : side == 3 ? -Screen.width : 0;
			float dy = side == 0 ? -Screen.height : side == 2 ? Screen.height : 0;
			t.localPosition = new Vector3(rest.x + dx, rest.y + dy, rest.z);
			TweenPosition.Begin(panel.gameObject, SHOW_TIME, rest);
		}
	}
}
