/*
 * Shows one figure of the current player, picked by valueType as money, business, pleasure or
 * time, in a Text field refreshed at Start and on every "statusChange" event. Goal-based values
 * show "value/goal" and turn blue only when strictly above the goal, yellow otherwise; OnGUI
 * resizes the font to the screen width.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Status : MonoBehaviour
{

    public Text textField;
    public string valueType;
	private Color yellow;
	private Color blue;
    private UnityAction<object> statusChangeListener;
    // Use this for initialization
    void Start()
    {
		yellow = new Color(240f / 256f, 238f / 256f, 178f / 256f, 1f);
		blue = new Color(124f / 256f, 191f / 256f, 248f / 256f, 1f);
        ShowValue(valueType);

    }

    void Awake()
    {
        statusChangeListener = new UnityAction<object>(ShowValue);
    }
    void OnEnable()
    {
        EventManager.StartListening("statusChange", statusChangeListener);
    }

    void OnDisable()
    {
        EventManager.StopListening("statusChange", statusChangeListener);
    }

    void ShowValue(object ob)
    {
        if (valueType == "money")
        {
            double moneygoal = Game.MoneyGoal;
            double money = Game.CurrentTurn.Player.Money;
            // The goal is cast to int for display, so 12345.9 prints as 12345, while the color
            // comparison uses the full double.
            textField.text = "Geld:" + Game.CurrentTurn.Player.MoneyString() + "/" + (int)moneygoal;
			textField.color = moneygoal < money ? blue : yellow;
        }
        else if (valueType == "business")
        {
            int businessgoal = Game.BusinessGoal;
            int business = Game.CurrentTurn.Player.Business;
            textField.text = "Business:" + Game.CurrentTurn.Player.Business.ToString() + "/" + businessgoal;
			textField.color = businessgoal < business ? blue : yellow;
        }
        else if (valueType == "pleasure")
        {
            int pleasuregoal = Game.PleasureGoal;
            int pleasure = Game.CurrentTurn.Player.Pleasure;
            textField.text = "Gefühl:" + Game.CurrentTurn.Player.Pleasure.ToString()+ "/" + pleasuregoal;
			textField.color = pleasuregoal < pleasure ? blue : yellow;
        }
        else if (valueType == "time")
        {
            // Time has no goal and keeps its existing color.
            textField.text = "Zeit:" + Game.CurrentTurn.Time.ToString();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnGUI()
    {
        // Example: a 1400-pixel-wide screen gives font size 20.
        float width = Screen.width / 70f;
        textField.fontSize = (int)width;
    }
}
