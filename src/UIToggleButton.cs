/*
 * Switches a toggle button's look with its UIToggle. When on, it lights the lamp sprite, shows the
 * selected frame and disables the button so it can't be pressed again. When off, it reverts all
 * three.
 */
using UnityEngine;

public class UIToggleButton : MonoBehaviour {
	public UISprite frameSprite;
	public GameObject lightSprite;
	public UIToggle toggled;
	public UIButton mBtn;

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
			NGUITools.SetActive(lightSprite, true);
			mBtn.isEnabled = false;
			frameSprite.spriteName = "UI-SPR_Button05_Selected";
		} else {
			NGUITools.SetActive(lightSprite, false);
			mBtn.isEnabled = true;
			frameSprite.spriteName = "UI-SPR_Button05_Idle";
		}
	}
}
