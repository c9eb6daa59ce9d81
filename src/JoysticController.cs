/*
 * Passes joystick deltas to GameController, which reads and clears them each Update.
 */
using UnityEngine;

public class JoysticController : MonoBehaviour
{
	void OnJoystick(Vector2 delta)
	{
	    GameController.joysticDelta = delta;
	}
}
