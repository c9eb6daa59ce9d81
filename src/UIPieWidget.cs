using UnityEngine;
using System.Collections;

/// <summary>
/// Pie chart: a slice per stat, a radial fill sized by the stat's share of the total, turned to
/// start where the one before ends, with its percent; 550 of 1320 shows as 41.7%.
/// </summary>
public class UIPieWidget : MonoBehaviour {
	public GameObject slicePrefab;
	public float playTime = 1.0f;
	UITexture[] slices = new UITexture[0];
	float[] shares = new float[0];

	public void GeneratePieChart (ArrayList pieStats) {
		int total = 0;
		foreach (PieStat stat in pieStats)
		{
			total += stat.StatValue;
		}
		slices = new UITexture[pieStats.Count];
		shares = new float[pieStats.Count];
		float start = 0.0f;
		for (int x = 0; x < pieStats.Count; x++)
		{
			PieStat stat = pieStats[x] as PieStat;
			shares[x] = (float)stat.StatValue / total;
			GameObject slice = Instantiate(slicePrefab) as GameObject;
			slice.name = stat.StatName;
			slice.transform.parent = transform;
			slice.transform.localPosition = Vector3.zero;
			slice.transform.localRotation = Quaternion.Euler(0, 0, -360.0f * start);
			slice.GetComponentInChildren<UILabel>().text = (shares[x] * 100).ToString("F1") + "%";
			slices[x] = slice.GetComponent<UITexture>();
			slices[x].fillAmount = shares[x];
			start += shares[x];
		}
	}

	public void PlayPieChart () {
		StopAllCoroutines();
		StartCoroutine(GrowSlices());
	}

	// The slices grow from nothing to their shares over playTime.
	IEnumerator GrowSlices () {
		for (float time = 0.0f; time < playTime; time += Time.deltaTime)
		{
			for (int x = 0; x < slices.Length; x++)
			{
				slices[x].fillAmount = shares[x] * time / playTime;
			}
			yield return null;
		}
		for (int x = 0; x < slices.Length; x++)
		{
			slices[x].fillAmount = shares[x];
		}
	}
}
