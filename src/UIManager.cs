/*
 * Base for the menu dialogs: one controlsEnabled flag that, when set, switches every listed
 * UIButton and BoxCollider on or off together.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	private bool _controlsEnabled;

	public GameObject[] interfaceButtons;

	public BoxCollider[] interfaceColliders;

	public bool controlsEnabled
	{
		get
		{
			return _controlsEnabled;
		}
		// A branch runs on every assignment, even when the value is unchanged, so re-setting
		// reapplies the state; empty arrays do nothing.
		set
		{
			_controlsEnabled = value;
			if (value)
			{
				EnableUI();
			}
			else
			{
				DisableUI();
			}
		}
	}

	private void EnableUI()
	{
		for (int i = 0; i < interfaceButtons.Length; i++)
		{
			interfaceButtons[i].GetComponent<UIButton>().isEnabled = true;
		}
		for (int j = 0; j < interfaceColliders.Length; j++)
		{
			interfaceColliders[j].GetComponent<BoxCollider>().enabled = true;
		}
	}

	private void DisableUI()
	{
		for (int i = 0; i < interfaceButtons.Length; i++)
		{
			interfaceButtons[i].GetComponent<UIButton>().isEnabled = false;
		}
		for (int j = 0; j < interfaceColliders.Length; j++)
		{
			interfaceColliders[j].GetComponent<BoxCollider>().enabled = false;
		}
	}
}
