using System;

/// <summary>
/// A copy of an item for the save game: its own fields without the children.
/// </summary>
[Serializable]
public class ItemSerializable
{
    private Item item;

    public ItemSerializable(Item item)
    {
        this.item = new Item();
        foreach (System.Reflection.FieldInfo field in typeof(Item).GetFields())
        {
            if (field.Name != "children")
            {
                field.SetValue(this.item, field.GetValue(item));
            }
        }
    }

    public Item GetItem()
    {
        return item;
    }
}
