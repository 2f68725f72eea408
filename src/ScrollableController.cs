/*
 * Controls panels prefixed ScrollableCUI_; they are non-modal and hidden on waking.
 */
using UnityEngine;
using JalriTo.UI;

public class ScrollableController : PanelController {

	protected override void Awake1()
    {
        HidePanel();
    }
	
	protected override string getPrefix() {
        return "ScrollableCUI_";
    }
	
	protected override bool isModalPanel() {
        return false;
    }
}
