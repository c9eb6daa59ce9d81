/*
 * Spins the object slowly about its local up axis: down times -2 equals up times 2, so 2 degrees
 * per second.
 */
using System;
using UnityEngine;

[Serializable]
public class CircleRotate2 : MonoBehaviour
{
	public CircleRotate2()
	{
	}

	public virtual void Update()
	{
		base.transform.Rotate(Vector3.down * Time.deltaTime * -2f);
	}

	public virtual void Main()
	{
	}
}
