using System;
using UnityEngine;

public partial class haloEffect : MonoBehaviour
{
	// Faces the main camera each frame.
	public bool billboarded;

	// Turns about its own z axis at rotateSpeed degrees a second.
	public bool rotating;

	public float rotateSpeed;
}
