using UnityEngine;
using UnityEngine.UI;

public class WeekendScript : MonoBehaviour {
	public Text text;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rebuilt every frame so the text follows weekendItems, and null clears it.
		if(Game.CurrentTurn.weekendItems!=null)
		{
			string items=string.Empty;
			foreach(Item item in Game.CurrentTurn.weekendItems)
			{
				items+=item.name + "\n";
			}
			text.text=items;
		}
		else
		{
			text.text=string.Empty;
		}
	}
}
