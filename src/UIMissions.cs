/*
 * Slides a dialog box between closePoint and openPoint. OpenUI fades in over 1 s and moves the box
 * in 0.8 s; when the move ends, InitUI removes the spent TweenTransform and enables controls.
 * CloseUI fades out in 0.5 s, runs ResetUI once the fade ends to hide the dialog and snap the box
 * closed, and removes the tween when the slide ends.
 */
using UnityEngine;

public class UIMissions : UIManager
{
	public Transform closePoint;

	public Transform openPoint;

	public GameObject dialogBox;

	private void Start()
	{
		ResetUI();
	}

	public void OpenUI()
	{
		NGUITools.SetActive(base.gameObject, true);
		TweenAlpha.Begin(base.gameObject, 1f, 1f);
		TweenTransform tweenTransform = TweenTransform.Begin(dialogBox, 0.8f, openPoint);
		tweenTransform.eventReceiver = base.gameObject;
		tweenTransform.callWhenFinished = "InitUI";
		tweenTransform.method = UITweener.Method.EaseOut;
	}

	private void InitUI()
	{
		DestroyTween();
		controlsEnabled = true;
	}

	public void ResetUI()
	{
		controlsEnabled = false;
		GetComponent<UIPanel>().alpha = 0f;
		NGUITools.SetActive(base.gameObject, false);
		dialogBox.transform.localPosition = closePoint.transform.localPosition;
		dialogBox.transform.localRotation = closePoint.transform.localRotation;
	}

	public void CloseUI()
	{
		EventDelegate.Add(TweenAlpha.Begin(base.gameObject, 0.5f, 0f).onFinished, ResetUI, oneShot: true);
		TweenTransform tweenTransform = TweenTransform.Begin(dialogBox, 0.5f, closePoint);
		tweenTransform.eventReceiver = base.gameObject;
		tweenTransform.callWhenFinished = "DestroyTween";
		tweenTransform.method = UITweener.Method.EaseIn;
	}

	private void DestroyTween()
	{
		Object.Destroy(dialogBox.GetComponent<TweenTransform>());
	}
}
