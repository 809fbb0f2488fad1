/*
 * Turns on word wrap for buttons of the active IMGUI skin on every OnGUI pass.
 */
using UnityEngine;

public class ButtonWrap : MonoBehaviour {
	void OnGUI(){
		GUI.skin.button.wordWrap = true;
	}
}
