/*
 * Runs a store purchase dialog. SetupStoreDialogue stores an item's name and its cash and gold
 * prices, shows the prices and loads the item's sprite. ActivateStoreDialogue records the target
 * shelve and shows or hides the dialog. PurchaseItemWithCash checks both balances through
 * StocksManager. It then either swaps to the not-enough-coins dialog, or deducts both prices,
 * unlocks the shelve and shows the congratulation dialog. ShowCoinStore leads from the
 * not-enough-coins dialog to the coin store.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreDialog : MonoBehaviour {

    public GameObject conratulationDialog;
    public Text requiredCashText, requiredGoldText;
    public Image purchasedItem;
    private Sprite itemSprite;
    private string selectedShelve;
    public static StoreDialog Instance { get; private set; }

    private string itemName;
    private int itemId;
    private int itemCash;
    private int itemGold;
    public GameObject NotEnoughCoinsDialog;
    
    // Use this for initialization
    void Start () {
        // Instance stays null until Start runs, which happens on this object's first activation.
        Instance = this;
        conratulationDialog.SetActive(false);
    }

    public void SetupStoreDialogue(int _itemId,string _itemName,int _itemCash, int _itemGold)
    {
        itemId = _itemId;
        itemName = _itemName;
        itemCash = _itemCash;
        itemGold = _itemGold;

        requiredCashText.text = itemCash.ToString();
        requiredGoldText.text = itemGold.ToString();

        // The sprite is found by item name under Resources; with no matching asset the cast gives
        // null and the image keeps its base sprite.
        itemSprite = (Sprite)Resources.Load("2D/GamePlay/gp_store/gp_items_store/gp_store_dialogue/gp_store_dialogue_items/" + _itemName, typeof(Sprite));

        purchasedItem.overrideSprite = itemSprite;
        purchasedItem.SetNativeSize();
    }
    //Proceed to buy with coins
    public void PurchaseItemWithCash()
    {
        bool notEnoughCoins = false;

            // Both balances must cover their price. If either check fails nothing is deducted, so
            // enough cash but too little gold charges neither.
            if (StocksManager.Instance.CheckCashAvailability(itemCash) && StocksManager.Instance.CheckGoldAvailability(itemGold))
            {
                StocksManager.Instance.UpdateCash(itemCash, false);
                StocksManager.Instance.UpdateGold(itemGold, false);
                notEnoughCoins = false;
            }
            else
                notEnoughCoins = true;
        

        if(notEnoughCoins)
        {
            gameObject.SetActive(false);
            NotEnoughCoinsDialog.SetActive(true);
        }
        else
        {
            // selectedShelve comes from the last ActivateStoreDialogue call, so that call must
            // come before a purchase.
            RacksHandler.Instance.RemoveLockFromRack(selectedShelve);
            GameManager.Instance.ResetLevel();
            SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.CongratulationDialog_SFX);
            conratulationDialog.SetActive(true);
            conratulationDialog.GetComponent<CongratulationDialog>().SetUnlockedItem(itemSprite, itemName);
            
            StoreItem storeItem = StoreManager.Instance.GetItemInfo(itemName);

            // Only machine items set a flag named after the item and raise the unlocked machine
            // count by one. From level 6 on they also set the POSTutorial flag.
            if (storeItem.isMachine)
            {
                PlayerPrefs.SetInt(itemName, 1);
                if (GameManager.Instance.GetCurrentLevel() >= 6)
                {
                    PlayerPrefs.SetInt("POSTutorial", 1);
                    PlayerPrefs.Save();
                }
                GameManager.Instance.UpdateMachines(GameManager.Instance.GetUnlockedMachines() + 1);
            }
            
            GameManager.Instance.UpdateItemPurchasedStatus();
        }

    }

    public void ShowCoinStore()
    {
        NotEnoughCoinsDialog.SetActive(false);
        gameObject.SetActive(true);
        // The machine selection background is hidden before the coin store opens.
        GameStore.Instance.machineSelectionBg.SetActive(false);
        GameStore.Instance.ActivateCoinsStore(true);
    }

    public void ActivateStoreDialogue(bool souldActivate, string shelve)
    {
        selectedShelve = shelve;
        this.gameObject.SetActive(souldActivate);       
    }
}
