/*
 * Each frame, turns the object toward the main camera when billboarded, then spins it about its z
 * axis when rotating.
 */
using System;
using UnityEngine;

[Serializable]
public partial class haloEffect : MonoBehaviour
{
	public haloEffect()
	{
		rotateSpeed = 5f;
	}

	public virtual void Update()
	{
		if (this.billboarded)
		{
			base.transform.LookAt(Camera.main.transform);
		}
		if (this.rotating)
		{
			base.transform.Rotate(new Vector3(0f, 0f, 1f), this.rotateSpeed * Time.deltaTime);
		}
	}

	public virtual void Main()
	{
	}
}
