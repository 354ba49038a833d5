/*
 * Forwards Unity's OnGUI calls to the sibling Reporter's OnGUIDraw method.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour{

	private Reporter reporter;	
	
	void Awake(){
		this.reporter = gameObject.GetComponent<Reporter>();
    }	
	
	void OnGUI(){
		reporter.OnGUIDraw();
	}	
}
