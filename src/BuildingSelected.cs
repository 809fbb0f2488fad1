using UnityEngine;

/* Class to keep track of the last selected structure in downtown.
 */
public class BuildingSelected: MonoBehaviour {
	/// <summary>
	/// Shared across all instances; null until the first building is selected.
	/// </summary>
	public static GameObject LastBuildingSelected;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}	
}
