using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The list of offers in a building's panel: on enable it shows the offers of the visited entity as
/// buttons. An offer is used with Turn.useItem; one with children (an employer and its jobs) opens
/// them, filtered by the player's skills, and a child is used with Turn.useItem(child, parent).
/// The computer picks through the select events and is answered with selectionDone.
/// </summary>
public class PanelItemList : MonoBehaviour
{
    public GameObject itemButtonPrefab;
    public Transform listContent;

    private List<Item> shownItems = new List<Item>();
    private Item parentItem;

    private UnityAction<object> randomItemListener;
    private UnityAction<object> listItemListener;
    private UnityAction<object> itemByNameListener;

    void Awake()
    {
        randomItemListener = new UnityAction<object>(SelectRandomItem);
        listItemListener = new UnityAction<object>(SelectListItem);
        itemByNameListener = new UnityAction<object>(SelectItemByName);
    }

    void OnEnable()
    {
        EventManager.StartListening("selectRandomItem", randomItemListener);
        EventManager.StartListening("selectListItem", listItemListener);
        EventManager.StartListening("selectItemByName", itemByNameListener);
        Entity entity = Game.Entities.GetEntity(PanelOpenStatic.entity);
        ShowItems(entity != null ? entity.items : new List<Item>(), null);
    }

    void OnDisable()
    {
        EventManager.StopListening("selectRandomItem", randomItemListener);
        EventManager.StopListening("selectListItem", listItemListener);
        EventManager.StopListening("selectItemByName", itemByNameListener);
    }

    private void ShowItems(List<Item> items, Item parent)
    {
        shownItems = items;
        parentItem = parent;
        for (int i = listContent.childCount - 1; i >= 0; i--)
        {
            Destroy(listContent.GetChild(i).gameObject);
        }
        foreach (Item item in items)
        {
            Item listItem = item;
            GameObject button = Instantiate(itemButtonPrefab);
            button.name = item.name;
            button.transform.parent = listContent;
            button.GetComponentInChildren<Text>().text = item.value == 0 ? item.name : item.name + " (" + item.value + " €)";
            button.GetComponent<Button>().onClick.AddListener(() => { Select(listItem); });
            button.SetActive(true);
        }
    }

    /// <summary>
    /// Uses the offer, or opens its children; true when a child is still to be picked.
    /// </summary>
    private bool Select(Item item)
    {
        if (parentItem == null && item.children.Count > 0)
        {
            ShowItems(Game.CurrentTurn.Player.FilterJobs(item), item);
            return true;
        }
        if (parentItem == null)
        {
            Game.CurrentTurn.useItem(item);
        }
        else
        {
            Game.CurrentTurn.useItem(item, parentItem);
            EventManager.TriggerEvent("statusChange", null);
        }
        return false;
    }

    void SelectRandomItem(object ob)
    {
        SelectListItem(new System.Random().Next(shownItems.Count));
    }

    void SelectListItem(object ob)
    {
        int index = (int)ob;
        EventManager.TriggerEvent("selectionDone", index < shownItems.Count && Select(shownItems[index]));
    }

    /// <summary>
    /// Picks "parent|child" at once: the offer of the first name, then its child of the second.
    /// </summary>
    void SelectItemByName(object ob)
    {
        string[] names = ((string)ob).Split('|');
        Item item = shownItems.Find(shown => shown.name == names[0]);
        if (item != null && Select(item) && names.Length > 1)
        {
            Item child = shownItems.Find(shown => shown.name == names[1]);
            if (child != null)
            {
                Select(child);
            }
        }
        EventManager.TriggerEvent("selectionDone", false);
    }
}
