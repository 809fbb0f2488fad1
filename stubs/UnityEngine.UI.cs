// Stands in for the Unity engine (UnityEngine.UI): not the engine, the UI components the game's scripts use.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
        public int fontSize = 14;
        public Font font;
        public int resizeTextMaxSize = 40;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public ColorBlock colors;

        internal override Component CloneFor(GameObject owner)
        {
            Button copy = (Button)base.CloneFor(owner);
            // The clone's onClick starts empty; Unity keeps inspector-set listeners on
            // Instantiate, dropping only those added by code.
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
        public Text textComponent;
    }
}
