/*
 * Loops a radial fill every timerLimit seconds: at 5 s of 20 the fill is 0.25 and the alpha 0.75,
 * and reaching the limit resets timer to zero.
 */
using UnityEngine;

public class UIFXRadialUnderlay : MonoBehaviour {
	public float timer;
	public float timerLimit = 20.0f;
	public bool timerActive = true;
	UITexture textureFill;

	void Awake () {
		textureFill = GetComponent<UITexture>();
	}
	
	void Update () {
		if(timerActive)
		{
			timer = timer + Time.deltaTime;
			if(timer >= timerLimit)
			{
				timer = 0.0f;
			}
			else
			{
				UpdateFill();
			}
		}
	}

	void UpdateFill ()
	{
		textureFill.fillAmount = timer/timerLimit;
		textureFill.alpha = 1.0f - (timer/timerLimit);
	}
}
