/*
 * Tweens two widget heights together over one second: OpenShutters grows both to 450 with
 * ease-in-out, and CloseShutters shrinks both to 0 with ease-out.
 */
using UnityEngine;

public class UIFXShutters : MonoBehaviour {
	public UIWidget topShutter;
	public UIWidget lowerShutter;

	public void OpenShutters () {
		// Begin returns the tween, so its easing curve can be set right after starting it.
		TweenHeight tempTweenHeightA = TweenHeight.Begin(topShutter,1.0f, 450);
		tempTweenHeightA.method=UITweener.Method.EaseInOut;

		TweenHeight tempTweenHeightB = TweenHeight.Begin(lowerShutter,1.0f, 450);
		tempTweenHeightB.method=UITweener.Method.EaseInOut;
	
	}

	public void CloseShutters () {
		TweenHeight tempTweenHeightA = TweenHeight.Begin(topShutter,1.0f, 0);
		tempTweenHeightA.method=UITweener.Method.EaseOut;

		TweenHeight tempTweenHeightB = TweenHeight.Begin(lowerShutter,1.0f, 0);
		tempTweenHeightB.method=UITweener.Method.EaseOut;
	}
}
