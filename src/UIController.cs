/*
 * Holds scene-wide references to the menu, dialog and effect components, publishes itself through
 * a static instance set in Awake, and switches on the listed objects when it wakes.
 */
using UnityEngine;
using System.Collections;



public class UIController : MonoBehaviour {

	public UIMainMenu mainMenu;
	public UIStatistics statsMenu;
	public UISampleData interfaceData;
	public UIStartDialog startDialog;
	public UIStatistics statistic;
	public UIFXShutters shutters;	
	/// <summary>
	/// Stays null until this controller's Awake has run.
	/// </summary>
	static public UIController inst;

	public GameObject[] enabledGO;
	public Transform[] webGLdisable;

	void Awake() {
		inst = this;
		// Empty slots in the array are skipped rather than throwing.
		foreach( GameObject g in enabledGO ) {
			if( g != null ) {
				g.SetActive( true );
			}
		}


	}
	
	void Start() {
		StartCoroutine( StartUi() );
	}
	
	IEnumerator StartUi() {
		yield return new WaitForSeconds( 1f );

	}
	

	public void OpenStartDialog() {
		startDialog.OpenUI();
	}

}
