/// <summary>
/// Serializable level settings: objective, cash and gold bonuses, score targets, restock gold cost,
/// and its customers.
/// </summary>
[System.Serializable]
public class Level {
	
    public int levelId;
	public string levelObjective = string.Empty;
	public int cashBonus;
	public int goldBonus;
    public int targetScore;
    public int totalCashEarned;
    public int scorePerItem;
	public int goldCoinsForRestock;

    public Customer[] totalCustomers;


}
