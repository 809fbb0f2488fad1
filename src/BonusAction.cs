/*
 * Matches items against a bonus action's two task patterns. IsTask reads "type|name" as an item
 * type, a leading % as a name suffix, a trailing % as a prefix, and anything else as an exact
 * name. BonusActionList holds a list of such actions.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

[System.Serializable]
public class BonusAction {
	public int id;
	public string task1;
	public string task2;
	public int pleasureGain;
	public string accomplishText;

    private bool IsTask(string task, Item item) {
		// Only the segment after the first | counts, so "type|food|x" compares with "food".
		if (task.StartsWith("type|")) {
			string type = task.Split('|')[1];
			return item.type.Equals(type);	
        }

		// A leading % is checked first, and Replace removes every %, so "%ab%" tests
		// EndsWith("ab").
		if (task.StartsWith("%")) {
			return item.name.EndsWith(task.Replace("%",string.Empty));
        }
		if (task.EndsWith("%")) {
			return item.name.StartsWith(task.Replace("%",string.Empty));
        }
		return item.name.Equals(task);
    }

    public bool IsUsedAction(Item item) {
		return IsTask(task1, item) || IsTask(task2, item);
    }

    public bool IsTask1(Item item) {
        return IsTask(task1, item);
    }
	
	public bool IsTask2(Item item) {
        return IsTask(task2, item);
    }
    
}

public class BonusActionList {
	public List<BonusAction> actions;
}
