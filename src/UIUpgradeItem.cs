/*
 * Fades an upgrade item's selection sprite in or out over 0.2 s as its UIToggle turns on or off,
 * disabling the button while selected. The handler is added in OnEnable and removed in OnDisable,
 * so re-enabling doesn't add a second one.
 */
using UnityEngine;

public class UIUpgradeItem : MonoBehaviour {
	UIToggle toggled;
	UIButton mBtn;
	public UISprite selectionSprite;

	void Awake () {
		toggled = GetComponent<UIToggle>();
		mBtn = GetComponent<UIButton>();
	}
	
	void OnEnable () { 
		EventDelegate.Add (toggled.onChange, OnToggleState);
	}
	
	void OnDisable () {
		if(toggled != null)
		{
			EventDelegate.Remove (toggled.onChange, OnToggleState);
		}
	}

	void OnToggleState () {
		if (toggled.value) {
			TweenAlpha.Begin (selectionSprite.gameObject, 0.2f, 1.0f);
			mBtn.isEnabled = false;
		} else {
			TweenAlpha.Begin (selectionSprite.gameObject, 0.2f, 0.0f);
			mBtn.isEnabled = true;
		}
	}

}
