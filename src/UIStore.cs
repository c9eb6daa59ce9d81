/*
 * Store dialog with the same flow as the statistics screen, minus the charts. The main dialog
 * slides to openPoint, and InitUI then widens the frame and fades in and angles the two bundle
 * panels before enabling controls. ResetUI runs in Start and again after the close fade, returning
 * the frame, bundles and dialog to their hidden closed state.
 */
using UnityEngine;

public class UIStore : UIManager
{
	public Transform closePoint;

	public Transform openPoint;

	public GameObject mainDialog;

	public GameObject resizeFrame;

	public GameObject bundlesLeft;

	public GameObject bundlesRight;

	private Vector2 frameScaleOpen = new Vector3(1f, 1f, 1f);

	private Vector3 frameScaleClosed = new Vector3(0.5f, 1f, 1f);

	private void Start()
	{
		ResetUI();
	}

	public void OpenUI()
	{
		NGUITools.SetActive(base.gameObject, true);
		TweenAlpha.Begin(base.gameObject, 0.5f, 1f);
		TweenTransform tweenTransform = TweenTransform.Begin(mainDialog, 0.5f, openPoint);
		tweenTransform.eventReceiver = base.gameObject;
		tweenTransform.callWhenFinished = "InitUI";
		tweenTransform.method = UITweener.Method.EaseOut;
	}

	private void InitUI()
	{
		TweenScale tweenScale = TweenScale.Begin(resizeFrame, 0.2f, frameScaleOpen);
		tweenScale.method = UITweener.Method.EaseOut;
		NGUITools.SetActive(bundlesLeft, true);
		NGUITools.SetActive(bundlesRight, true);
		TweenAlpha.Begin(bundlesLeft, 0.5f, 1f);
		TweenAlpha.Begin(bundlesRight, 0.5f, 1f);
		TweenRotation tweenRotation = TweenRotation.Begin(bundlesLeft, 0.5f, Quaternion.Euler(0f, -15f, 0f));
		tweenRotation.method = UITweener.Method.EaseOut;
		TweenRotation tweenRotation2 = TweenRotation.Begin(bundlesRight, 0.5f, Quaternion.Euler(0f, 15f, 0f));
		tweenRotation2.method = UITweener.Method.EaseOut;
		// This removes the TweenTransform that the opening slide left on mainDialog, and it runs
		// before controls come on.
		DestroyTween();
		controlsEnabled = true;
	}

	public void ResetUI()
	{
		resizeFrame.transform.localScale = frameScaleClosed;
		NGUITools.SetActive(bundlesLeft, false);
		NGUITools.SetActive(bundlesRight, false);
		bundlesLeft.GetComponent<UIPanel>().alpha = 0f;
		bundlesRight.GetComponent<UIPanel>().alpha = 0f;
		// The left bundle starts at 1° and the right at -1° about y; InitUI turns them to -15° and
		// 15°.
		bundlesLeft.transform.localRotation = Quaternion.Euler(0f, 1f, 0f);
		bundlesRight.transform.localRotation = Quaternion.Euler(0f, -1f, 0f);
		controlsEnabled = false;
		GetComponent<UIPanel>().alpha = 0f;
		NGUITools.SetActive(base.gameObject, false);
		mainDialog.transform.localPosition = closePoint.transform.localPosition;
		mainDialog.transform.localRotation = closePoint.transform.localRotation;
	}

	/// <summary>
	/// These public wrappers toggle input through the base property. They are separate from
	/// UIManager's private methods of the same names, which the property setter calls to do the
	/// actual work on buttons and colliders.
	/// </summary>
	public void DisableUI()
	{
		controlsEnabled = false;
	}

	public void EnableUI()
	{
		controlsEnabled = true;
	}

	public void CloseUI()
	{
		TweenAlpha tweenAlpha = TweenAlpha.Begin(base.gameObject, 0.5f, 0f);
		EventDelegate.Add(tweenAlpha.onFinished, ResetUI, oneShot: true);
		TweenTransform tweenTransform = TweenTransform.Begin(mainDialog, 0.5f, closePoint);
		tweenTransform.eventReceiver = base.gameObject;
		tweenTransform.callWhenFinished = "DestroyTween";
		tweenTransform.method = UITweener.Method.EaseIn;
	}

	private void DestroyTween()
	{
		Object.Destroy(mainDialog.GetComponent<TweenTransform>());
	}
}
