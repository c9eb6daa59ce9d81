/*
 * Spins the object about its local up axis at 15 degrees per second, scaled by frame time so speed
 * ignores frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class CircleRotate1 : MonoBehaviour
{
	public CircleRotate1()
	{
	}

	public virtual void Update()
	{
		base.transform.Rotate(Vector3.up * Time.deltaTime * 15f);
	}

	public virtual void Main()
	{
	}
}
