using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CheckoutTests : Play
{
    static string Text(string name) { return Find(name).GetComponent<Text>().text; }

    [Fact]
    public void KeyedDigitsMakeTheAmountAndPlusTakesOnlyTheItemsPrice()
    {
        ToCheckout(2);
        Click("Start");
        Wait(3);
        Assert.Equal(6, ItemController.Instance.itemPrice);
        foreach (string k in new[] { "1", "2", "Point", "5" }) Click(k);
        Assert.Equal("12", Text("RealValue"));
        Assert.Equal("5", Text("ImaginaryValue"));
        Click("Plus");
        Assert.Equal(12.5, CashManager.Instance.currentTotal);
        Assert.Equal("Incorrect price!", Text("IncorrectPrice"));
        Click("Clear");
        Click("6");
        Click("Plus");
        Assert.Equal("Total = 6", Text("TotalText"));
        Assert.Equal(6, GameManager.Instance.allItemsPrice);
    }
}
