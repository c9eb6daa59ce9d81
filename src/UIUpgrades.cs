/*
 * Animates an upgrades dialog open and closed in stages using NGUI tweens. OpenUI activates and
 * fades in the panel and moves the main dialog to the open point; when that move ends, InitUI
 * grows the frame and fades and angles in the list and purchase panels. CloseUI fades out and
 * moves back, and ResetUI, run when the fade ends, hides everything and snaps the dialog to the
 * closed point. The controlsEnabled flag turns on when opening finishes and off in ResetUI.
 */
using UnityEngine;

public class UIUpgrades : UIManager {
	
	public Transform closePoint; //Point to tween from closed to open
	public Transform openPoint; //Point to tween from open to closed
	public GameObject mainDialog; //UI to tween for 3D motion
	public GameObject resizeFrame;
	
	public GameObject listDialog;
	public GameObject purchaseDialog;
	Vector2 frameScaleOpen = new Vector3(1,1,1);
	Vector3 frameScaleClosed = new Vector3(0.5f,1,1);
	
	void Start () {
		ResetUI();

	}

	void Update () {

	}

	
	public void DisableUI(){
		controlsEnabled = false;
	}
	
	public void EnableUI(){
		controlsEnabled = true;
	}


	
	public void OpenUI(){
		NGUITools.SetActive(gameObject, true);
		TweenAlpha.Begin(gameObject, .5f, 1);
		
		TweenTransform tt = TweenTransform.Begin(mainDialog, .5f, openPoint);
		tt.eventReceiver = gameObject;
		// The finish callback is found by its name, so renaming InitUI would silently stop the
		// second stage.
		tt.callWhenFinished = "InitUI";
		tt.method = UITweener.Method.EaseOut;
		
	}
	
	void InitUI(){
		TweenScale ts = TweenScale.Begin(resizeFrame, .2f, frameScaleOpen);
		ts.method = UITweener.Method.EaseOut;
		
		NGUITools.SetActive(listDialog, true);
		NGUITools.SetActive(purchaseDialog, true);
		TweenAlpha.Begin(listDialog, .5f, 1);
		TweenAlpha.Begin(purchaseDialog, .5f, 1);
		
		TweenRotation tr = TweenRotation.Begin(listDialog, .5f, Quaternion.Euler(0, -15, 0));
		tr.method = UITweener.Method.EaseOut;
		
		TweenRotation tr2 = TweenRotation.Begin(purchaseDialog, .5f, Quaternion.Euler(0, 15, 0));
		tr2.method = UITweener.Method.EaseOut;
		
		// Removes the TweenTransform left on the main dialog by the opening move.
		DestroyTween();
		controlsEnabled = true;

		
	}
	
	public void ResetUI(){
		
		resizeFrame.transform.localScale = frameScaleClosed;
		NGUITools.SetActive(purchaseDialog, false);
		NGUITools.SetActive(listDialog, false);
		purchaseDialog.GetComponent<UIPanel>().alpha = 0;
		listDialog.GetComponent<UIPanel>().alpha = 0;
		purchaseDialog.transform.localRotation = Quaternion.Euler(0, 1, 0);
		listDialog.transform.localRotation = Quaternion.Euler(0, -1, 0);
		
		
		
		
		controlsEnabled = false;
		
		GetComponent<UIPanel>().alpha = 0;
		NGUITools.SetActive(gameObject, false);
		
		// Snaps straight to the closed pose so the next OpenUI tweens from there.
		mainDialog.transform.localPosition = closePoint.transform.localPosition;
		mainDialog.transform.localRotation = closePoint.transform.localRotation;
	}
	
	public void CloseUI(){
		
	
		TweenAlpha alpha = TweenAlpha.Begin(gameObject, .5f, 0);
		// The true flag makes ResetUI run once and then drops it from the finish list.
		EventDelegate.Add(alpha.onFinished, ResetUI, true);
		
		TweenTransform tt = TweenTransform.Begin(mainDialog, .5f, closePoint);
		tt.eventReceiver = gameObject;
		tt.callWhenFinished = "DestroyTween";
		tt.method = UITweener.Method.EaseIn;
		
	}
	
	void DestroyTween(){
		Destroy(mainDialog.GetComponent<TweenTransform>());
	}
	
}
