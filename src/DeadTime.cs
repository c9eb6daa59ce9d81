/*
 * Schedules its own GameObject for destruction deadTime seconds after Awake runs.
 */
using System;
using UnityEngine;

[Serializable]
public partial class DeadTime : MonoBehaviour
{
	public DeadTime()
	{
	}

	public virtual void Awake()
	{
		UnityEngine.Object.Destroy(this.gameObject, this.deadTime);
	}

	public virtual void Main()
	{
	}
}
