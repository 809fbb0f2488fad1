using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Xml.Serialization;

public class BaloonScript : MonoBehaviour 
{
    public Text baloon;
    public string entity; //0 - user, 1 - robot

    private UnityAction<object> baloonChangeListener; //событие смены выводимого текста в персонажном баллоне

    // Use this for initialization
    void Start () 
    {
        // Without an entity name the balloon keeps whatever text it already had.
        if (entity != string.Empty)
            //проверить есть ли текст по умолчанию у персонажа, если есть, то выводится, иначе - пустая строка
            if (Game.Entities.GetEntity(entity).welcomeText != null)
            {
                setMaxFontSize(Game.Entities.GetEntity(entity).welcomeText);
                baloon.text = Game.Entities.GetEntity(entity).welcomeText;
            }
            else
                baloon.text = string.Empty;
    }

    void Awake ()
    {
        baloonChangeListener = new UnityAction<object>(ChangeBaloon);
    }

    void OnEnable ()
    {
        EventManager.StartListening ("baloonChange", baloonChangeListener); //запускаем метод в ответ на событие
        // This listener is a new delegate, not the one kept in a field like baloonChangeListener, so
        // stopping it on disable relies on delegate equality.
        EventManager.StartListening ("baloonReset", new UnityAction<object>(ResetBaloon)); //запускаем метод в ответ на событие
    }

    void OnDisable ()
    {
        EventManager.StopListening ("baloonChange", baloonChangeListener); //останавливаем метод в ответ на событие
        EventManager.StopListening("baloonReset", new UnityAction<object>(ResetBaloon)); //останавливаем метод в ответ на событие
    }

    void ChangeBaloon (object ob)
    {
        setMaxFontSize(ob.ToString());
        baloon.text = ob.ToString();
    }

    void ResetBaloon (object ob)
    {
        setMaxFontSize(Game.Entities.GetEntity(entity).welcomeText);
        baloon.text = Game.Entities.GetEntity(entity).welcomeText;
    }
    
	// Update is called once per frame
	void Update () {
	   
	}

    void OnGUI()
    {
    }

    //метод установки максимального размера шрифта в зависимости от слова с максимальным количеством символов
    private void setMaxFontSize (string msg)
    {
        if (msg != null && msg.Length > 0)
        {
            // Splitting stops at 100 pieces, so in a longer message the last piece holds the rest
            // of the text and is then treated as one word.
            string[] words = msg.Split(new char[]{' '}, 100);
            if (words.Length > 0)
            {
                string maxCountWord = words[0];
                if (words.Length > 1)
                    for (int i = 0; i < words.Length; i++)
                        if (words[i].Length > maxCountWord.Length)
                            maxCountWord = words[i];
                int fontSize = baloon.fontSize;
                float boardW = baloon.GetComponent<RectTransform>().rect.width;
                // One extra character is measured with the word so the computed size leaves a
                // little margin before the word would wrap.
                Vector2 sizeW = new GUIStyle {fontSize = fontSize, font = baloon.font}.CalcSize(new GUIContent(maxCountWord + "a"));
                float wordW = sizeW.x;
                 // Font size scales linearly with width: at size 14, a balloon 200 wide and a
                 // longest word measuring 140 give a maximum size of 20.
                 int fontMaxSize = (int)((fontSize*boardW)/wordW);

                baloon.resizeTextMaxSize = fontMaxSize;
            }
        }
    }
}
