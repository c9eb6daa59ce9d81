/*
 * Builds and animates a leaderboard dialog. Start hides it, then creates one listing per
 * PlayerScore under theList and lets its UIGrid lay them out. OpenUI fades the panel and eases
 * dialogBox to openPoint, and the name-based finish callback InitUI shows the list and enables
 * controls. CloseUI fades and slides back, with ResetUI run once the fade ends.
 */
using UnityEngine;
using System.Collections;

public class UILeaderboards : UIManager {
	public Transform closePoint;
	public Transform openPoint;
	public GameObject dialogBox;
	public UISampleData sampleData;
	public GameObject theList;
	public GameObject entryPrefab;
	public GameObject[] entryList;


	// Use this for initialization
	void Start () {
		ResetUI();
		// UISampleData fills leaderboardsData in Awake, which Unity runs before Start for objects
		// active at load.
		PopulateLeaderBoard(sampleData.leaderboardsData);
	}

	public void PopulateLeaderBoard(ArrayList scoreData)
	{
		entryList = new GameObject[scoreData.Count];
		for(int x = 0; x < scoreData.Count; x++)
		{
			GameObject thisEntry = Instantiate(entryPrefab) as GameObject;
			thisEntry.transform.parent = theList.transform;
			thisEntry.transform.localScale = new Vector3(1,1,1);
			// The grid repositions every child below, so this position is overwritten.
			thisEntry.transform.localPosition = new Vector3(1,1,1);
			thisEntry.transform.localRotation = Quaternion.identity;
			thisEntry.name = "LeaderboardListing " + x;
			PlayerScore tempPlayer = scoreData[x] as PlayerScore;
			thisEntry.GetComponent<UILeaderBoardListing>().UpdateListing(tempPlayer.playerPosition, 
			                                                             tempPlayer.playerName, 
			                                                             tempPlayer.playerMultiplier, 
			                                                             tempPlayer.playerTime, 
			                                                             tempPlayer.playerScore);
			entryList[x] = thisEntry;
		}
		// Flags the grid to lay out all the new children on its next update rather than
		// immediately.
		theList.GetComponent<UIGrid>().repositionNow = true;

		// Highlights the fifth listing, so scoreData must hold at least five entries; with the
		// sample rows that is position 4.
		entryList[4].GetComponent<UILeaderBoardListing>().HighlightEntry();
	}

	public void OpenUI () {
		NGUITools.SetActive(this.gameObject, true);
		TweenAlpha.Begin (this.gameObject, 1.0f, 1.0f);
		TweenTransform tempTween = TweenTransform.Begin (dialogBox, 0.8f, openPoint);
		tempTween.eventReceiver = gameObject;
		tempTween.callWhenFinished = "InitUI";
		tempTween.method = UITweener.Method.EaseOut;
	}

	void InitUI ()
	{
		NGUITools.SetActive(theList, true);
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
		EventDelegate.Add (TweenAlpha.Begin (this.gameObject, 0.5f, 0.0f).onFinished, ResetUI, true);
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
