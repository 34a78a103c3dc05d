/// <summary>
/// Plain product record holding an id, whether it is consumable, and a points amount, all set in
/// the constructor.
/// </summary>
public class StoreProduct
{

    public enum Consumable
    {
        CONSUMABLE,
        NONCONSUMABLE
    };




    public string pid;
    public Consumable productType;
    public int points;
    public StoreProduct(string pid_, Consumable productType_, int p)
    {
        pid = pid_;
        productType = productType_;
        points = p;
    }
}
