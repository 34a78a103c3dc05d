/*
 * Sells the point-of-sale machine for a fixed 3000 cash plus 50 gold, and opens the coin store
 * when the player can't pay. Start registers the shared Instance, prints the price and hides both
 * follow-up dialogs. PurchaseItemWithCash then either debits StocksManager, unlocks the machine
 * and shows the congratulation dialog, or switches to the coin store. The BuyCoins methods record
 * which of three offers was picked and start an in-app purchase, and the InappCallBack methods
 * credit fixed cash and gold amounts and close the store. DialogsHandler closes dialogs according
 * to the button that was pressed.
 */
using UnityEngine;
using UnityEngine.UI;
public class MachineStoreDialog : MonoBehaviour
{
    public GameObject conratulationDialog,coinStore,nextBtn,newBtn;
    public Text requiredCashText, requiredGoldText;
    public int coinsOfferSelected;
    Sprite itemSprite;
    /// <summary>
    /// Assigned in Start, so other scripts find it null until this component's Start has run.
    /// </summary>
    public static MachineStoreDialog Instance { get; private set; }
    void Start()
    {
        Instance = this;
        // These displayed amounts are separate literals from the ones checked and debited in
        // PurchaseItemWithCash, so a price change must edit both places.
        requiredCashText.text = 3000.ToString();
        requiredGoldText.text = 50.ToString();
        conratulationDialog.SetActive(false);
        coinStore.SetActive(false);
    }
    public void PurchaseItemWithCash()
    { 
		SoundsManager.Instance.PlaySound (SoundsManager.GameSounds.Click_SFX);
        // Both checks must pass; if either fails nothing is debited and the coin store opens
        // instead.
        if (StocksManager.Instance.CheckCashAvailability(3000) && StocksManager.Instance.CheckGoldAvailability(50))
        {
            StocksManager.Instance.UpdateCash(3000, false);
            StocksManager.Instance.UpdateGold(50, false);
            this.gameObject.SetActive(false);
            conratulationDialog.SetActive(true);
            newBtn.SetActive(false);
            // Resources.Load returns null when no asset exists at this path, and the
            // congratulation dialog then receives a null sprite.
            itemSprite = (Sprite)Resources.Load("2D/GamePlay/gp_store/gp_items_store/gp_store_dialogue/gp_store_dialogue_items/point-of-sale-machine", typeof(Sprite));

			conratulationDialog.GetComponent<CongratulationDialog>().SetUnlockedItem(itemSprite,"point-of-sale-machine");
            // Raises the saved machine count by one before LevelSelection is told to unlock
            // machines.
            GameManager.Instance.UpdateMachines(GameManager.Instance.GetUnlockedMachines() + 1);
            LevelSelection.Instance.UnlockMachines();

            LevelSelection.Instance.isOnMachineSelection = false;

            // Marks the point-of-sale tutorial flag that MainMenu seeds to 0 on first launch.
            PlayerPrefs.SetInt("POSTutorial", 1);
            // Saved under the item's name, as the store saves a bought machine.
            PlayerPrefs.SetInt("point-of-sale-machine", 1);
            PlayerPrefs.Save();
        }
        else
        {
            // Stays true while the coin store is open; both DialogsHandler cases set it back to
            // false.
            LevelSelection.Instance.isOnMachineSelection = true;
            coinStore.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

    public void DialogsHandler(Button button)
    {
        // Cases match the clicked Button's GameObject name, so a renamed button in the scene does
        // nothing here.
        switch (button.name)
        {
            case "Cross":
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Cross_Btn_SFX);
                LevelSelection.Instance.isOnMachineSelection = false;
                coinStore.SetActive(false);
                nextBtn.SetActive(true);
                newBtn.SetActive(true);
                break;

            case "Home":
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.HOME_SFX);
                LevelSelection.Instance.isOnMachineSelection = false;
                conratulationDialog.SetActive(false);
                nextBtn.SetActive(true);
                // Home closes the congratulation shown after a purchase, so newBtn stays hidden,
                // unlike with Cross.
                newBtn.SetActive(false);
                break;
        }
    }

    public void InappCallBack()
    {
        StocksManager.Instance.UpdateCash(20000, true);
        StocksManager.Instance.UpdateGold(50, true);
        // MainMenu shows its interstitial only while ShouldShowAds is 0, so any coin purchase
        // turns those ads off.
        PlayerPrefs.SetInt("ShouldShowAds", 1);
        PlayerPrefs.Save();
        coinStore.SetActive(false);
        nextBtn.SetActive (true);
        newBtn.SetActive (true);
    }

    public void InappCallBackSpecialOffer()
    {
        StocksManager.Instance.UpdateCash(40000, true);
        StocksManager.Instance.UpdateGold(80, true);
        PlayerPrefs.SetInt("ShouldShowAds", 1);
        PlayerPrefs.Save();
        coinStore.SetActive(false);
        nextBtn.SetActive (true);
        newBtn.SetActive (true);
    }

    public void InappCallBackPremiumOffer()
    {
        StocksManager.Instance.UpdateCash(100000, true);
        StocksManager.Instance.UpdateGold(200, true);
        PlayerPrefs.SetInt("ShouldShowAds", 1);
        PlayerPrefs.Save();
        coinStore.SetActive(false);
        nextBtn.SetActive (true);
        newBtn.SetActive (true);
    }

    public void BuyCoins()
	{ 
		SoundsManager.Instance.PlaySound (SoundsManager.GameSounds.Click_SFX);
        // 1, 2 and 3 go with the starter, discount and premium product ids passed by the three
        // BuyCoins methods.
        coinsOfferSelected = 1;
        InAppStore purchaseManager = new InAppStore();
		purchaseManager.purchaseInApp ("cash_register_starterpack", "MachineStoreDialog");
    }

    public void BuyCoinsSpecialOffer()
    {
		SoundsManager.Instance.PlaySound (SoundsManager.GameSounds.Click_SFX);
        coinsOfferSelected = 2;
		InAppStore purchaseManager = new InAppStore();
		purchaseManager.purchaseInApp ("cash_register_discountoffer", "MachineStoreDialog");
    }

    public void BuyCoinsPremimOffer()
    {
		SoundsManager.Instance.PlaySound (SoundsManager.GameSounds.Click_SFX);
        coinsOfferSelected = 3;
		InAppStore purchaseManager = new InAppStore();
		purchaseManager.purchaseInApp ("cash_register_premiumoffer", "MachineStoreDialog");
    }
}
