using System;
using UnityEngine;

public partial class DeadTime : MonoBehaviour
{
	// Seconds from Awake until the object is destroyed.
	public float deadTime;
}
