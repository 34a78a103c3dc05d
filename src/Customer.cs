/// <summary>
/// Serializable record of one customer: id, name, mode, cash and gold earnings, attached items and
/// cash denominations.
/// </summary>
[System.Serializable]
public class Customer {
	public enum CustomerMode { 
        Normal, 
        Angry,
        Happy
    }

	public int customerId;
	public string customerName = string.Empty;
	public CustomerMode customerMode;

	public int cashEarns;
	public int goldEarned;

	public Item[] attachedItems;

	public int[] cashDenominationArray;

	public bool isCradAvailable;
}
