/*
 * Shows the current player's education as a school icon and three stars, loading each sprite from
 * EducationLevels entries 0 to 3 at Start and on each "educationLevelChange" event, but only when
 * valueType is "education".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class StatusEducation : MonoBehaviour
{

    public Image schoolStar;
    public Image eduStar1;
    public Image eduStar2;
    public Image eduStar3;
    public string valueType;
    private UnityAction<object> educationLevelChangeListener;
    // Use this for initialization
    void Start()
    {
        if (valueType == "education")
        {
            SetStars();
        }
    }

    void Awake()
    {
        educationLevelChangeListener = new UnityAction<object>(EducationLevelChanged);
    }
    void OnEnable()
    {
        EventManager.StartListening("educationLevelChange", educationLevelChangeListener);
    }

    void OnDisable()
    {
        EventManager.StopListening("educationLevelChange", educationLevelChangeListener);
    }

    void EducationLevelChanged(object ob)
    {
        if (valueType == "education")
        {
            SetStars();
        }
    }


    void SetStars()
    {
        SetStar(0, schoolStar);
        SetStar(1, eduStar1);
        SetStar(2, eduStar2);
        SetStar(3, eduStar3);
    }

    private void SetStar(int index, Image educationImage)
    {
        // Only the last two digits pick the sprite: a level of 203 at index 2 loads
        // "Sprites/star3", and at index 0 "Sprites/school3". EducationLevels needs at least four
        // entries, and a missing sprite leaves the image unchanged.
        int educationLevel = Game.CurrentTurn.Player.EducationLevels[index] % 100;
        Sprite sprite = Resources.Load<Sprite>((index == 0 ? "Sprites/school" : "Sprites/star") + educationLevel);
        if (sprite != null)
        {
            educationImage.sprite = sprite;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnGUI()
    {
    }
}
