/*
 * Start dialog whose main panel slides between closePoint and openPoint in 0.5 s under a matching
 * fade. Controls come on once the slide ends, and everything is hidden after the fade-out. Start
 * fills the name label from the Photon player name or a random default, and InitPlayerName writes
 * the label back to Photon. Each open also checks ad readiness and shows either the Ads or the
 * NoAds element.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UIStartDialog : UIManager
{
	public Transform closePoint;

	public Transform openPoint;

	public GameObject mainDialog;

	public UILabel inputNameLabel;

	public Transform Ads;

	public Transform NoAds;

	private void Start()
	{
		ResetUI();
		if (PhotonNetwork.playerName.Length > 0)
		{
			inputNameLabel.text = PhotonNetwork.playerName;
		}
		else
		{
			// With int arguments Random.Range excludes the upper bound, so the default runs from
			// "Star 0" to "Star 1999".
			inputNameLabel.text = "Star " + Random.Range(0, 2000);
		}
	}

	public void ResetUI()
	{
		GetComponent<UIPanel>().alpha = 0f;
		controlsEnabled = false;
		NGUITools.SetActive(base.gameObject, false);
		mainDialog.transform.localPosition = closePoint.transform.localPosition;
		mainDialog.transform.localRotation = closePoint.transform.localRotation;
	}

	public void OpenUI()
	{
		NGUITools.SetActive(base.gameObject, true);
		TweenAlpha.Begin(base.gameObject, 0.5f, 1f);
		TweenTransform tweenTransform = TweenTransform.Begin(mainDialog, 0.5f, openPoint);
		tweenTransform.eventReceiver = base.gameObject;
		tweenTransform.callWhenFinished = "InitUI";
		tweenTransform.method = UITweener.Method.EaseOut;
		// Readiness is checked only when the dialog opens; the analytics event records the result
		// with value 1, and just one of Ads or NoAds stays active.
		if (Advertisement.isReady())
		{
			GoogleAnalyticsV3.instance.LogEvent("Ads", "UnityAds", "Ready", 1L);
			Ads.gameObject.SetActive(value: true);
			NoAds.gameObject.SetActive(value: false);
		}
		else
		{
			GoogleAnalyticsV3.instance.LogEvent("Ads", "UnityAds", "No Ready", 1L);
			Ads.gameObject.SetActive(value: false);
			NoAds.gameObject.SetActive(value: true);
		}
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

	private void InitUI()
	{
		DestroyTween();
		controlsEnabled = true;
	}

	private void DestroyTween()
	{
		Object.Destroy(mainDialog.GetComponent<TweenTransform>());
	}

	public void InitPlayerName()
	{
		PhotonNetwork.playerName = inputNameLabel.text;
	}

	public void SelectControl(string name)
	{
	}
}
