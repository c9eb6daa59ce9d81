/*
 * Shows and hides a confirmation dialog with NGUI tweens. Start calls ResetUI so it begins hidden
 * at closePoint. OpenUI fades in over 0.5 s while easing mainDialog to openPoint, then InitUI
 * removes the finished tween and enables controls. CloseUI runs both tweens back over 0.5 s, and
 * the one-shot fade callback resets the panel.
 */
using UnityEngine;

public class UIConfirmDialog : UIManager {
	public Transform closePoint;
	public Transform openPoint;
	public GameObject mainDialog;
	

	// Use this for initialization
	void Start () {
		ResetUI();
	}

	public void ResetUI ()
	{
		this.GetComponent<UIPanel>().alpha = 0.0f;
		this.controlsEnabled = false;
		NGUITools.SetActive(this.gameObject, false);
		mainDialog.transform.localPosition = closePoint.transform.localPosition;
		mainDialog.transform.localRotation = closePoint.transform.localRotation;
	}

	public void OpenUI () {

		NGUITools.SetActive(this.gameObject, true);
		TweenAlpha.Begin (this.gameObject, 0.5f, 1.0f);
		TweenTransform tempTween = TweenTransform.Begin (mainDialog, 0.5f, openPoint);
		tempTween.eventReceiver = gameObject;
		tempTween.callWhenFinished = "InitUI";
		tempTween.method = UITweener.Method.EaseOut;
	}
	
	public void CloseUI () {

		TweenAlpha tempAlpha = TweenAlpha.Begin (this.gameObject, 0.5f, 0.0f);
		EventDelegate.Add (tempAlpha.onFinished, ResetUI, true);

		TweenTransform tempTween = TweenTransform.Begin (mainDialog, 0.5f, closePoint);
		tempTween.eventReceiver = gameObject;
		// Name-based callback: it strips the TweenTransform from mainDialog once the slide back
		// ends.
		tempTween.callWhenFinished = "DestroyTween";
		tempTween.method = UITweener.Method.EaseIn;
	}

	void InitUI ()
	{
		DestroyTween ();
		this.controlsEnabled = true;
	}


	void DestroyTween ()
	{
		Destroy(mainDialog.GetComponent<TweenTransform>());
	}
}
