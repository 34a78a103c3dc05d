/// <summary>
/// Serializable store entry: level, machine flag, name, and its cash and coin price.
/// </summary>
[System.Serializable]
public class StoreItem {
    public int levelId;
    public bool isMachine;
    public string itemName = string.Empty;

    public ItemPrice itemPrice;
}

[System.Serializable]
public class ItemPrice
{
    public int cashRequired;
    public int coinsRequired;
}
