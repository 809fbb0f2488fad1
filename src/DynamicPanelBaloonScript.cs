/*
 * Fills a panel's speech text. On enable it shows the welcome text of the entity in
 * PanelOpenStatic.entity; "baloonChange" replaces it with a given message and "baloonReset" brings
 * the welcome text back. Before any text is set, setMaxFontSize caps the text's auto-resize
 * maximum so the longest word fits the width of the box.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DynamicPanelBaloonScript : MonoBehaviour {
	public Text baloon;
	private string entity;
	private UnityAction<object> baloonChangeListener;

	// Use this for initialization
	void Start () {
	}

	void Awake(){
		baloonChangeListener = new UnityAction<object>(ChangeBaloon);
	}
	
	void OnEnable(){
		EventManager.StartListening("baloonChange", baloonChangeListener);
		EventManager.StartListening("baloonReset", ResetBaloon);
		setBalloonText();
	}

	void setBalloonText(){
		// Stored so ResetBaloon later restores the welcome text of the entity the panel was
		// enabled for.
		entity  = PanelOpenStatic.entity;
		if (baloon != null){
			if (entity != null && Game.Entities.GetEntity(entity) != null && Game.Entities.GetEntity(entity).welcomeText != null){
				setMaxFontSize(Game.Entities.GetEntity(entity).welcomeText);
				baloon.text = Game.Entities.GetEntity(entity).welcomeText;
			}else{
				baloon.text = string.Empty;	
			}
		}
	}
	
	void OnDisable(){
		EventManager.StopListening ("baloonChange", baloonChangeListener);
		EventManager.StopListening ("baloonReset", ResetBaloon);
		// Puts the resize cap back to 160 while the panel is off.
		baloon.resizeTextMaxSize = 160;
	}
	
	void ChangeBaloon(object ob){
		if(baloon != null && ob != null){
			// Each | becomes a space, so "a|b" shows as "a b", and setMaxFontSize can also split
			// there.
			string str = ob.ToString().Replace("|", " ");
			setMaxFontSize(str);
			baloon.text = str;
		}
	}
	
	void ResetBaloon(object ob){
		if(baloon != null && entity != null && Game.Entities.GetEntity(entity) != null && Game.Entities.GetEntity(entity).welcomeText != null){
			setMaxFontSize(Game.Entities.GetEntity(entity).welcomeText);
			baloon.text = Game.Entities.GetEntity(entity).welcomeText;
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	}

	void OnGUI(){

	}

	void setMaxFontSize(string msg){
		if (msg != null && msg.Length > 0){
			// At most 100 pieces; anything after the 99th space stays in the last piece.
			string[] lines = msg.Split(new char[]{' '}, 100);
			if (lines.Length > 0){
				string longestline = lines[0];
				if (lines.Length > 1){
					for (int i = 0; i < lines.Length; i++){
						if (lines[i].Length > longestline.Length){
							longestline = lines[i];
						}
					}
				}
				int fontsize = baloon.fontSize;
				float width = baloon.GetComponent<RectTransform>().rect.width;
				
				GUIStyle style = new GUIStyle();
				style.fontSize = fontsize;
				style.font = baloon.font;
				// The extra "a" adds one character of margin to the measured width.
				Vector2 requiredRect = style.CalcSize(new GUIContent(longestline + "a"));
				float longestLineWidth = requiredRect.x;
				// Scales the font so the longest word spans the box: size 40, width 300 and a
				// measured 200 give 40*300/200 = 60.
				int maxFontSize = (int)(fontsize*width/longestLineWidth);
				baloon.resizeTextMaxSize = maxFontSize;
			}
		}
	}
}
