using UnityEngine;
using System.Collections;

/// <summary>
/// The main menu's news ticker: while broadcasting it shows its messages in turn, messageTime
/// seconds each. inst also carries the HUD's score label, which GameController writes.
/// </summary>
public class UINewsTicker : MonoBehaviour {
	static public UINewsTicker inst;
	public UILabel labelScore;
	public UILabel labelTicker;
	public float messageTime = 4.0f;
	ArrayList messages = new ArrayList();

	void Awake () {
		inst = this;
	}

	public void AddMessage (string message) {
		messages.Add(message);
	}

	public void StartBroadcast () {
		StopAllCoroutines();
		StartCoroutine(Broadcast());
	}

	public void StopBroadcast () {
		StopAllCoroutines();
		labelTicker.text = "";
	}

	IEnumerator Broadcast () {
		for (int i = 0; messages.Count > 0; i = (i + 1) % messages.Count)
		{
			labelTicker.text = messages[i] as string;
			yield return new WaitForSeconds(messageTime);
		}
	}
}
