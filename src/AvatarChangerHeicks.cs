/*
 * Puts one of two sprites loaded from Resources on the image, choosing with Next(2) in Start and
 * again each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarChangerHeicks : MonoBehaviour {
	public Image image;
	private Sprite[] sprites = new Sprite[2];
	// Use this for initialization
	void Start () {
		sprites[0] = Resources.Load<Sprite>("Sprites/restaurant_osoba");
		sprites[1] = Resources.Load<Sprite>("Sprites/restaurant_osoba");
		System.Random rn = new System.Random();
		int id = rn.Next(2);
		image.sprite = sprites[id];
	}
	
	void OnEnable(){
		System.Random rn = new System.Random();
		int id = rn.Next(2);
		image.sprite = sprites[id];
	}
	
	
	void OnDisable(){
	}
  
}
