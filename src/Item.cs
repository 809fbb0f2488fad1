using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// An offer of a building, read from the data: a meal, a home, a car, papers, a course, an employer
/// with its jobs as children, and so on. value is added to the player's money, so a price is
/// negative.
/// </summary>
public class Item
{
    [XmlAttribute] public string name;
    [XmlAttribute] public string type;
    [XmlAttribute] public string unavailableText;
    [XmlAttribute] public string discountName;
    [XmlAttribute] public string workOutfit;
    [XmlAttribute] public string sound = string.Empty;
    [XmlAttribute] public string animation = string.Empty;
    [XmlAttribute] public string customEvent = string.Empty;
    [XmlArray, XmlArrayItem("text")] public string[] consumedText = new string[0];
    [XmlAttribute] public double value;
    [XmlAttribute] public double timeConsumed;
    [XmlAttribute] public double turnValue;
    [XmlAttribute] public int businessGain;
    [XmlAttribute] public int pleasureGain;
    [XmlAttribute] public int businessPenalty;
    [XmlAttribute] public int skillNeeded;
    [XmlAttribute] public int skillNeededAdditional;
    [XmlAttribute] public int timeSaving;
    [XmlAttribute] public short skillLevel;
    [XmlAttribute] public bool available = true;
    [XmlAttribute] public bool carRequired;
    [XmlAttribute] public bool weekendItem;
    [XmlAttribute] public bool isOneTimeItem;
    [XmlAttribute] public bool isOneTurnTimeItem;
    [XmlElement("Item")] public List<Item> children = new List<Item>();
}
