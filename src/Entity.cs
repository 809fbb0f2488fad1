using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A building of the town with the welcome text of its staff and its offers.
/// </summary>
public class Entity
{
    [XmlAttribute] public string name;
    public string welcomeText;
    [XmlElement("Item")] public List<Item> items = new List<Item>();
}

/// <summary>
/// All buildings of the town, as the data holds them.
/// </summary>
[XmlRoot("Entities")]
public class EntityList
{
    [XmlElement("Entity")] public List<Entity> entities = new List<Entity>();

    /// <summary>
    /// The building of the name, or null when there is none.
    /// </summary>
    public Entity GetEntity(string name)
    {
        return entities.Find(entity => entity.name == name);
    }
}
