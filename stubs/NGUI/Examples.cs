// Stand-in for NGUI's inventory example scripts (InvBaseItem, InvGameItem, InvDatabase, InvEquipment), as the project's EquipItems calls them.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
    public int id;
    public int minItemLevel = 1;
    public int maxItemLevel = 1;
}

public class InvGameItem
{
    // Values 0 to 11 come from EquipItems' cast.
    public enum Quality { }

    public Quality quality;
    public int itemLevel = 1;
    public readonly int baseItemID;
    public readonly InvBaseItem baseItem;

    public InvGameItem(int id, InvBaseItem bi)
    {
        baseItemID = id;
        baseItem = bi;
    }
}

// FindByID searches the item lists of the enabled databases.
public class InvDatabase : MonoBehaviour
{
    static readonly List<InvDatabase> list = new List<InvDatabase>();

    public List<InvBaseItem> items = new List<InvBaseItem>();

    public static InvBaseItem FindByID(int id)
    {
        foreach (InvDatabase db in list)
            foreach (InvBaseItem item in db.items)
                if (item != null && item.id == id) return item;
        return null;
    }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    void OnDisable() { list.Remove(this); }
}

public class InvEquipment : MonoBehaviour
{
    public List<InvGameItem> equipped = new List<InvGameItem>();

    public void Equip(InvGameItem item)
    {
        if (item != null) equipped.Add(item);
    }
}
