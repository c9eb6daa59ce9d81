/*
 * Runs a credits crawl over a sliding button bar. OpenUI slides buttonBar to the position captured
 * in Awake, and when that finishes, InitUI starts the crawl, which spawns one entry at a time from
 * the data source's credits list. Each entry flies from z 2000 to the origin in 3 s.
 * SuppressCredit then fades it and moves it toward z -2000, and NextCredit destroys it and spawns
 * the next. The currentEntry field carries the live entry between these steps.
 */
using UnityEngine;
using System.Collections;

public class UICredits : UIManager {
	public GameObject buttonBar;
	public GameObject creditsContainer;
	public GameObject entryPrefab;
	public GameObject currentEntry;
	Vector3 barPointClosed = new Vector3(0, -1050, 0);
	Vector3 barPointOpen;
	Vector3 creditPosStart = new Vector3(0,0,2000);
	Vector3 creditPosEnd = new Vector3(0,0,-2000);
	ArrayList creditsData;
	public UISampleData dataSource;
	int currentCredit;
	bool crawlComplete;
	
	void Awake () {
	  // Runs before Start's ResetUI moves the bar to barPointClosed, so the bar's editor position
	  // is kept as the open point.
	  barPointOpen = buttonBar.transform.localPosition; 
	}

	// Use this for initialization
	void Start () {
		creditsData = dataSource.creditsData;
		ResetUI();
	}

	public void StartCrawl () {
		PublishCredit ();
	}

	void PublishCredit () {
		GameObject tempCredit = Instantiate (entryPrefab) as GameObject;
		currentEntry = tempCredit;

		tempCredit.transform.parent = creditsContainer.transform;
		tempCredit.GetComponent<UIWidget>().alpha = 0.0f;
		tempCredit.transform.localPosition = creditPosStart;
		tempCredit.transform.localScale = new Vector3(1, 1, 1);

		CreditEntry tempEntry = creditsData[currentCredit] as CreditEntry;
		tempCredit.GetComponent<UICreditsEntry>().UpdateEntry(tempEntry.CreditTitle, tempEntry.CreditName);
		// Stops at the last index instead of advancing; with six credits, publishing index 5 sets
		// crawlComplete.
		if(currentCredit < creditsData.Count - 1)
		{
			currentCredit++;
		}
		else
		{
			crawlComplete = true;
		}

		TweenAlpha.Begin (tempCredit, 1.0f, 1.0f);
		TweenPosition tempTweenPos = TweenPosition.Begin (tempCredit, 3.0f, Vector3.zero);
		tempTweenPos.method = UITweener.Method.EaseOut;
		EventDelegate.Add (tempTweenPos.onFinished, SuppressCredit, true);
	}

	void SuppressCredit() {
		TweenAlpha tempFade = TweenAlpha.Begin (currentEntry, 1.0f, 0.0f);
		TweenPosition tempTweenPos = TweenPosition.Begin (currentEntry, 1.0f, creditPosEnd);
		tempTweenPos.method = UITweener.Method.EaseIn;
		EventDelegate.Add (tempFade.onFinished, NextCredit, true);
	}

	void NextCredit() {
		Destroy (currentEntry);
		// After the final credit fades, OnClick is sent to the first interface button's UIButton,
		// handing flow to whatever that button triggers.
		if (crawlComplete){
			//Divert Flow
			interfaceButtons[0].GetComponent<UIButton>().SendMessage("OnClick");
		}
		else{
		PublishCredit();	
		}
	}

	void DestroyCredit()
	{
		Destroy (currentEntry); 
	}

	public void OpenUI () {
		NGUITools.SetActive(this.gameObject, true);
		TweenAlpha.Begin (this.gameObject, 1.0f, 1.0f);
		TweenPosition tempTween = TweenPosition.Begin (buttonBar, 1.0f, barPointOpen);
		tempTween.method = UITweener.Method.EaseOut;
		EventDelegate.Add (tempTween.onFinished, InitUI, true);
	}

	void InitUI ()
	{
		this.controlsEnabled = true;
		StartCrawl ();
	}
	
	public void ResetUI ()
	{
		crawlComplete = false;
		currentCredit = 0;
		// Clears any entry left from an interrupted crawl, so a reopened crawl starts at index 0
		// with nothing on screen.
		if(currentEntry != null) {DestroyCredit();}
		this.controlsEnabled = false;
		this.GetComponent<UIPanel>().alpha = 0.0f;
		buttonBar.transform.localPosition = barPointClosed;
		NGUITools.SetActive(this.gameObject, false);
	}

	public void CloseUI () {
		SuppressCredit ();
		this.controlsEnabled = false;
		TweenAlpha.Begin (this.gameObject, 0.5f, 0.0f);
		TweenPosition tempTween = TweenPosition.Begin (buttonBar, 0.5f, barPointClosed);
		tempTween.method = UITweener.Method.EaseIn;
		EventDelegate.Add (tempTween.onFinished, ResetUI, true);
	}
}
