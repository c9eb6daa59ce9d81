using UnityEngine;

public class UILabelButton : MonoBehaviour {

	public UILabel buttonLabel;
	public Color pressedOutline;
	public Color idleOutline;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// NGUI sends true on press and false on release, swapping the label's outline colour.
	/// </summary>
	void OnPress (bool pressed)
	{
		if(pressed)
		{
			buttonLabel.effectColor = pressedOutline;
		}
		else
		{
			buttonLabel.effectColor = idleOutline;
		}
	}
}
