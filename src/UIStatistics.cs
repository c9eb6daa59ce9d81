/*
 * Statistics dialog that builds a kill pie chart and a score box from sample data in Start, then
 * hides itself. Opening fades in and slides the main dialog to openPoint. When the slide ends,
 * InitUI widens the frame, fades in and angles the two side windows, enables controls and plays
 * the chart. CloseUI spins the windows away during the fade-out, and ResetUI, run after the fade,
 * restores the half-width frame and hidden windows for the next open.
 */
using UnityEngine;

public class UIStatistics : UIManager
{
	public UISampleData sampleData;

	public Transform closePoint;

	public Transform openPoint;

	public GameObject mainDialog;

	public GameObject resizeFrame;

	public GameObject windowLeft;

	public GameObject windowRight;

	public UIPieWidget killChart;

	public UIStatsBox scoreBox;

	private Vector2 frameScaleOpen = new Vector3(1f, 1f, 1f);

	private Vector3 frameScaleClosed = new Vector3(0.5f, 1f, 1f);

	private void Start()
	{
		// The charts are built before ResetUI deactivates the object, so their data is in place
		// when InitUI plays them.
		killChart.GeneratePieChart(sampleData.killStats);
		scoreBox.GenerateStatDisplay(sampleData.scoreStats);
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
		// The frame starts at x scale 0.5 from ResetUI and grows to full width in 0.2 s.
		TweenScale tweenScale = TweenScale.Begin(resizeFrame, 0.2f, frameScaleOpen);
		tweenScale.method = UITweener.Method.EaseOut;
		NGUITools.SetActive(windowLeft, true);
		NGUITools.SetActive(windowRight, true);
		TweenAlpha.Begin(windowLeft, 0.5f, 1f);
		TweenAlpha.Begin(windowRight, 0.5f, 1f);
		// The windows turn about y from the 1° (left) and -1° (right) that ResetUI set, to -15°
		// and 15°.
		TweenRotation tweenRotation = TweenRotation.Begin(windowLeft, 0.5f, Quaternion.Euler(0f, -15f, 0f));
		tweenRotation.method = UITweener.Method.EaseOut;
		TweenRotation tweenRotation2 = TweenRotation.Begin(windowRight, 0.5f, Quaternion.Euler(0f, 15f, 0f));
		tweenRotation2.method = UITweener.Method.EaseOut;
		DestroyTween();
		controlsEnabled = true;
		killChart.GetComponent<UIPieWidget>().PlayPieChart();
		// Called after controls are enabled, so the chart animation and the 1f stats refresh start
		// once the dialog is interactive.
		scoreBox.GetComponent<UIStatsBox>().RefreshStatsDisplay(1f);
	}

	public void ResetUI()
	{
		resizeFrame.transform.localScale = frameScaleClosed;
		NGUITools.SetActive(windowLeft, false);
		NGUITools.SetActive(windowRight, false);
		windowLeft.GetComponent<UIPanel>().alpha = 0f;
		windowRight.GetComponent<UIPanel>().alpha = 0f;
		windowLeft.transform.localRotation = Quaternion.Euler(0f, 1f, 0f);
		windowRight.transform.localRotation = Quaternion.Euler(0f, -1f, 0f);
		controlsEnabled = false;
		GetComponent<UIPanel>().alpha = 0f;
		NGUITools.SetActive(base.gameObject, false);
		mainDialog.transform.localPosition = closePoint.transform.localPosition;
		mainDialog.transform.localRotation = closePoint.transform.localRotation;
	}

	public void CloseUI()
	{
		// The windows turn to -180° and 180° over 0.5 s, matching the fade, so they swing out of
		// view as the dialog disappears.
		TweenRotation tweenRotation = TweenRotation.Begin(windowLeft, 0.5f, Quaternion.Euler(0f, -180f, 0f));
		tweenRotation.method = UITweener.Method.EaseIn;
		TweenRotation tweenRotation2 = TweenRotation.Begin(windowRight, 0.5f, Quaternion.Euler(0f, 180f, 0f));
		tweenRotation2.method = UITweener.Method.EaseIn;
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
