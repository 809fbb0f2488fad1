using UnityEngine;
using ProgressBar;

/// <summary>
/// Holds no state; Start and Update do nothing.
/// </summary>
public class NewGameGoals2 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
