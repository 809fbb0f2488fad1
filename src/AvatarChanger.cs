/*
 * Shows one of three portraits, loaded from Resources once in Start, picking at random there and
 * again on every enable so a reopened panel may show another face.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarChanger : MonoBehaviour {
	public Image image;
	private Sprite[] sprites = new Sprite[3];
	// Use this for initialization
	void Start () {
		sprites[0] = Resources.Load<Sprite> ("Sprites/bestax_osoba_1");
		sprites[1] = Resources.Load<Sprite> ("Sprites/bestax_osoba_2");
		sprites[2] = Resources.Load<Sprite> ("Sprites/bestax_osoba_3");
		// Next(3) gives 0, 1 or 2, one value per loaded sprite.
		System.Random rn = new System.Random();
		int id = rn.Next(3);
		image.sprite = sprites[id];
	}
	
	void OnEnable(){
		System.Random rn = new System.Random();
		int id = rn.Next(3);
		image.sprite = sprites[id];
	}
	
	
	void OnDisable(){
	}
  
}
