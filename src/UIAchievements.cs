/*
 * Animates an achievements dialog in and out. OpenUI shows the object, fades its panel up over 1 s
 * and eases dialogBox to openPoint over 0.8 s, so controls are enabled by InitUI before the fade
 * has finished. CloseUI runs both tweens back over 0.5 s, and the one-shot fade callback calls
 * ResetUI, which hides the object and snaps the box back to closePoint.
 */
using UnityEngine;

public class UIAchievements : UIManager {
	public Transform closePoint;
	public Transform openPoint;
	public GameObject dialogBox;
	

	// Use this for initialization
	void Start () {
		ResetUI();
	}

	public void OpenUI () {
		NGUITools.SetActive(this.gameObject, true);
		TweenAlpha.Begin (this.gameObject, 1.0f, 1.0f);
		TweenTransform tempTween = TweenTransform.Begin (dialogBox, 0.8f, openPoint);
		tempTween.eventReceiver = gameObject;
		// Called by name through SendMessage on eventReceiver, so renaming InitUI silently breaks
		// the hookup.
		tempTween.callWhenFinished = "InitUI";
		tempTween.method = UITweener.Method.EaseOut;
	}

	void InitUI ()
	{
		DestroyTween ();
		this.controlsEnabled = true;
	}
	
	public void ResetUI ()
	{
		this.controlsEnabled = false;
		this.GetComponent<UIPanel>().alpha = 0.0f;
		NGUITools.SetActive(this.gameObject, false);
		dialogBox.transform.localPosition = closePoint.transform.localPosition;
		dialogBox.transform.localRotation = closePoint.transform.localRotation;
	}

	public void CloseUI () {
		TweenAlpha tempAlpha = TweenAlpha.Begin (this.gameObject, 0.5f, 0.0f);
		EventDelegate.Add (tempAlpha.onFinished, ResetUI, true);
		TweenTransform tempTween = TweenTransform.Begin (dialogBox, 0.5f, closePoint);
		tempTween.eventReceiver = gameObject;
		tempTween.callWhenFinished = "DestroyTween";
		tempTween.method = UITweener.Method.EaseIn;
	}

	void DestroyTween ()
	{
		Destroy(dialogBox.GetComponent<TweenTransform>());
	}
}
