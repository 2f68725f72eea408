/*
 * A modal PanelController for item panels: getPrefix returns "ItemsPanelUI_" and Awake1 hides the
 * panel at start. It also declares a PanelCallback delegate, scroll-related scene references and a
 * panel-to-callback dictionary, none of which its own methods touch.
 */
using System.Collections.Generic;
using UnityEngine;
using JalriTo.Database;
using JalriTo.Utils;

namespace JalriTo.UI
{
	public class ItemsPanelController : PanelController
	{

		public delegate void PanelCallback(object identifer, object itemIdentifer);
		
		public Camera panelCamera;
		public UIPanel scrollArea;
		public PanelController scrollController;
		public Transform scrollCamera;
		public Transform scrollContent;

		Dictionary<object, PanelCallback> m_panels;

		#region implemented abstract members of PanelController
		
		protected override void Awake1 ()
		{
			HidePanel();
		}
		
		protected override string getPrefix ()
		{
			return "ItemsPanelUI_";
		}
		
		protected override bool isModalPanel ()
		{
			return true;
		}
		#endregion
	}
}
