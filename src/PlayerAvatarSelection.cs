/*
 * Drives one avatar choice button: buttons for avatars already used are greyed and inert, and
 * choosing one stores its id on the current player and broadcasts it so every button updates its
 * highlight.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PlayerAvatarSelection : MonoBehaviour
{
    public Image avatarImage;
    public Image avatarSelectionImage;
    public int avatarId;
    private UnityAction<object> avatarChangedListener;
    private bool selectable;

	void Start ()
    {
    }

    /// <summary>
    /// If the player has not chosen yet (id 0), the first unused avatar selects itself; passing 0
    /// otherwise hides each highlight.
    /// </summary>
    void OnEnable()
    {
        EventManager.StartListening("playerAvatarChanged", avatarChangedListener);
        selectable = !Game.IsAvatarUsed(avatarId);
        bool selected = Game.CurrentTurn.Player.SpriteImageId == 0 && Game.GetFirstUnusedAvatarId() == avatarId;

        if (selected)
        {
            SetValue();
        }
        SetButtonSprites(selected ? avatarId : 0);
    }

    void OnDisable()
    {
        EventManager.StopListening("playerAvatarChanged", avatarChangedListener);
    }

    /// <summary>
    /// Built once so the same delegate instance can be removed again in OnDisable.
    /// </summary>
    void Awake()
    {
        avatarChangedListener = new UnityAction<object>(SetButtonSprites);
    }

    void SetButtonSprites(object ob)
    {
        if (selectable)
        {
            // The event payload is the chosen avatar id as an int.
            bool selected = ((int)ob) == avatarId;
            avatarSelectionImage.gameObject.SetActive(selected);
        }
        else
        {
            avatarImage.color = Color.gray;
            avatarSelectionImage.gameObject.SetActive(false);
        }
    }

    public void SetValue()
    {
        if (selectable)
        {
            Game.CurrentTurn.Player.SpriteImageId = avatarId;
            EventManager.TriggerEvent("playerAvatarChanged", avatarId);
        }
    }
}
