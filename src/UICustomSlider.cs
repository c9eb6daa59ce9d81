/*
 * Keeps a label showing the slider as a rounded percentage, so a value of 0.456 becomes 46%.
 */
using UnityEngine;

public class UICustomSlider : MonoBehaviour {
	public UILabel valueLabel;
	public UISlider targetSlider;

	// Use this for initialization
	void Awake () {
		EventDelegate.Add (targetSlider.onChange, UpdateValue);
	}
	
	public void UpdateValue () {
		valueLabel.text = Mathf.Round (targetSlider.value * 100).ToString() + "%";
	}
}
