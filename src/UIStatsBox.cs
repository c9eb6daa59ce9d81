using UnityEngine;
using System.Collections;

/// <summary>
/// Stats box: a row per stat, its name and its value; "normal" values show as D9, "time" values
/// as HH:MM:SS from seconds (26542 is 07:22:22).
/// </summary>
public class UIStatsBox : MonoBehaviour {
	public GameObject rowPrefab;
	public float rowHeight = 60.0f;
	UILabel[] valueLabels = new UILabel[0];
	GenericStat[] stats = new GenericStat[0];

	public void GenerateStatDisplay (ArrayList genericStats) {
		valueLabels = new UILabel[genericStats.Count];
		stats = new GenericStat[genericStats.Count];
		for (int x = 0; x < genericStats.Count; x++)
		{
			stats[x] = genericStats[x] as GenericStat;
			GameObject row = Instantiate(rowPrefab) as GameObject;
			row.name = stats[x].StatName;
			row.transform.parent = transform;
			row.transform.localPosition = new Vector3(0, -x * rowHeight, 0);
			row.transform.GetChild(0).GetComponent<UILabel>().text = stats[x].StatName;
			valueLabels[x] = row.transform.GetChild(1).GetComponent<UILabel>();
			valueLabels[x].text = OutputValue(stats[x], stats[x].StatValue);
		}
	}

	// The values count up from zero to theirs over the given seconds.
	public void RefreshStatsDisplay (float seconds) {
		StopAllCoroutines();
		StartCoroutine(CountUp(seconds));
	}

	IEnumerator CountUp (float seconds) {
		for (float time = 0.0f; time < seconds; time += Time.deltaTime)
		{
			for (int x = 0; x < stats.Length; x++)
			{
				valueLabels[x].text = OutputValue(stats[x], (int)(stats[x].StatValue * (time / seconds)));
			}
			yield return null;
		}
		for (int x = 0; x < stats.Length; x++)
		{
			valueLabels[x].text = OutputValue(stats[x], stats[x].StatValue);
		}
	}

	string OutputValue (GenericStat stat, int value) {
		if (stat.StatFormat == "time")
		{
			return (value / 3600).ToString("D2") + ":" + (value % 3600 / 60).ToString("D2") + ":" + (value % 60).ToString("D2");
		}
		return value.ToString("D9");
	}
}
