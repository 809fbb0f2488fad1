/*
 * Chooses the portrait for the entity whose panel is open. It reads PanelOpenStatic.entity in
 * Start and again on every enable, so a reused panel follows the current entity. Entities with
 * several portraits get a random one and the others a fixed sprite. A name with no branch leaves
 * the image as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarSetter : MonoBehaviour {
	public Image image;
	private string entity;
	private Sprite[] sprites;
	// Use this for initialization
	void Start () {
		initSprites();
	}
	
	
	void initSprites(){
		// A null or empty entity also leaves the current sprite in place.
		entity = PanelOpenStatic.entity;
		if (entity != null && !entity.Equals(string.Empty)){
			if (entity.Equals("Bestax")){
				sprites = new Sprite[3];
				sprites[0] = Resources.Load<Sprite>("Sprites/bestax_osoba_1");
				sprites[1] = Resources.Load<Sprite>("Sprites/bestax_osoba_2");
				sprites[2] = Resources.Load<Sprite>("Sprites/bestax_osoba_3");
				System.Random rn = new System.Random();
				// Next(3) draws 0 to 2, matching the three slots just filled.
				int id = rn.Next(3);
				image.sprite = sprites[id];
			}else if (entity.Equals("Teleservice")){
				// string.Equals is exact and case-sensitive, so a name must match the entity
				// string character for character.
				image.sprite = Resources.Load<Sprite>("Sprites/teleservice_osoba");
			}else if (entity.Equals("Quartier")){
				sprites = new Sprite[2];
				sprites[0] = Resources.Load<Sprite>("Sprites/quartier_osoba_1");
				sprites[1] = Resources.Load<Sprite>("Sprites/quartier_osoba_2");
				System.Random rn = new System.Random();
				int id = rn.Next(2);
				image.sprite = sprites[id];
			}else if (entity.Equals("Restaurant")){
				image.sprite = Resources.Load<Sprite>("Sprites/restaurant_osoba");
			}else if (entity.Equals("Paessens")){
				sprites = new Sprite[2];
				sprites[0] = Resources.Load<Sprite>("Sprites/paessens_osoba_1");
				sprites[1] = Resources.Load<Sprite>("Sprites/paessens_osoba_2");
				System.Random rn = new System.Random();
				int id = rn.Next(2);
				image.sprite = sprites[id];
			}else if (entity.Equals("FC Kleve")){
				image.sprite = Resources.Load<Sprite>("Sprites/fc_kleve_osoba");
			}else if (entity.Equals("Schwannenburg")){
                image.sprite = Resources.Load<Sprite>("Sprites/gradonacelnik3");
            }else if (entity.Equals("Weezee")){
                image.sprite = Resources.Load<Sprite>("Sprites/aerodrom_direktor");
            }else if (entity.Equals("Clever Clean Waschstraße")){
                image.sprite = Resources.Load<Sprite>("Sprites/praona_gazda");
            }else if (entity.Equals("Wirtschaftsförderung Kreis Kleve")){
                image.sprite = Resources.Load<Sprite>("Sprites/kreis_kleve_direktor");
            }else if (entity.Equals("Kino")){
                image.sprite = Resources.Load<Sprite>("Sprites/tichel_osoba");
            }else if (entity.Equals("KKH")){
                image.sprite = Resources.Load<Sprite>("Sprites/kkh_osoba");
            }else if (entity.Equals("Sparkasse")){
                image.sprite = Resources.Load<Sprite>("Sprites/sparkasse_osoba1");
            }else if (entity.Equals("Haushaltgeschäft")){
                image.sprite = Resources.Load<Sprite>("Sprites/haushalt_osoba");
            } else if (entity.Equals("Teamsports Hasselt")) {
                image.sprite = Resources.Load<Sprite>("Sprites/teamSports_osoba");
            }
		}
	}

	void OnEnable(){
		// Re-reads the entity here, since Start runs only once while the panel can be enabled
		// again for another entity.
		initSprites();
	}

	void OnDisable(){
	}
}
