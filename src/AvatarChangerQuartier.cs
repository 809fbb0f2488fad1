/*
 * Puts one of two portraits loaded from Resources on the image, chosen with Next(2) in Start and
 * on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarChangerQuartier : MonoBehaviour {
	public Image image;
	private Sprite[] sprites = new Sprite[2];
	// Use this for initialization
	void Start () {
		sprites[0] = Resources.Load<Sprite> ("Sprites/quartier_osoba_1");
		sprites[1] = Resources.Load<Sprite> ("Sprites/quartier_osoba_2");
		System.Random rn = new System.Random();
		int id = rn.Next(2);
		// Both assignments are skipped when no image is assigned.
		if (image != null){
			image.sprite = sprites[id];
		}
	}
	
	void OnEnable(){
		System.Random rn = new System.Random();
		int id = rn.Next(2);
		if (image != null){
			image.sprite = sprites[id];
		}
	}
	
	
	void OnDisable(){
	}
  
}
