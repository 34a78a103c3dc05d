/*
 * Registers three consumable products in a static table and initializes Soomla with them once per
 * process. It then sends each matching market purchase back to the screen that asked for it.
 * purchaseInApp records that screen in a static field and asks StoreInventory to buy.
 * OnMarketPurchase checks the bought id against the table, and SendInAppCallbackMessage picks the
 * callback by that screen name and by an offer number kept in PlayerPrefs or on the screen's
 * singleton.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;
using System.Collections.Generic;
using System;

public class InAppStore : MonoBehaviour {

     public static ArrayList table = new ArrayList();
     public static bool firstTimeInStore = false;
     private IStoreImplementation storeInterface;

     static string target = "";

     public event Action<string> OnSuccessfullPurchaseListener;

    // Use this for initialization
    void Start () {

        // The table is static, so each Start appends these three again. The lookup in
        // OnMarketPurchase stops at the first match, so duplicates still give one callback.
        table.Add(new StoreProduct("cash_register_starterpack", StoreProduct.Consumable.CONSUMABLE, 20000));



        table.Add(new StoreProduct("cash_register_discountoffer", StoreProduct.Consumable.CONSUMABLE, 40000));


        table.Add(new StoreProduct("cash_register_premiumoffer", StoreProduct.Consumable.CONSUMABLE, 100000));


        // The static flag limits initialization and the event subscription to the first instance.
        // Later instances keep a null storeInterface, so GetStoreInterface returns null on them.
        if (!InAppStore.firstTimeInStore)
        {
            Debug.Log("IAP Calling SoomlaStore.Initialize ");
            IStoreImplementation.table = InAppStore.table;
            SoomlaStore.Initialize(storeInterface = new IStoreImplementation());
            StoreEvents.OnMarketPurchase += OnMarketPurchase;
            firstTimeInStore = true;
        }
    }

    public IStoreImplementation GetStoreInterface() {
        return storeInterface;
    }


    public void purchaseInApp(string value, string _target)
    {
        // The field is static and is overwritten by each request, so a callback goes to the most
        // recent one.
        target = _target;
        StoreInventory.BuyItem(value);
    }


    void OnMarketPurchase(PurchasableVirtualItem pi,
                          string payload, Dictionary<string,string> extras){

        for (int i = 0; i < table.Count; i++)
        {
            StoreProduct p = (StoreProduct)InAppStore.table[i];
            // Both ids are trimmed before comparing, so spaces around either one do not stop a
            // match.
            if (pi.ID.Trim() == p.pid.Trim())
            {
                SendInAppCallbackMessage();
                break;
            }
        }
      
    }


    private void SendInAppCallbackMessage()
    {
        // Names must match exactly, and an unknown target does nothing.
        if (target == "MachineSelection")
        {
            // Only values 1, 2 and 3 call back. A missing key reads as 0 and calls nothing.
            if (PlayerPrefs.GetInt("CallBackFunctionNo") == 1)
            {
                LevelSelection.Instance.InappCallBack();
            }
            else if (PlayerPrefs.GetInt("CallBackFunctionNo") == 2)
            {
                LevelSelection.Instance.InappCallBackSpecialOffer();
            }
            else if (PlayerPrefs.GetInt("CallBackFunctionNo") == 3)
            {
                LevelSelection.Instance.InappCallBackPremiumOffer();
            }
        }
        else if (target == "GameDialogs")
        {
            GameDialogs.Instance.InappCallBack();
        }
        else if (target == "GamePlay")
        {
            // Offers 1 and 2 have their own callbacks, and any other value is treated as premium.
            if (CoinsStore.Instance.coinsOfferSelected == 1)
            {
                CoinsStore.Instance.BuyCoinsCallBack();
            }
            else if (CoinsStore.Instance.coinsOfferSelected == 2)
            {
                CoinsStore.Instance.BuyCoinsSpecialCallBack();
            }
            else
            {
                CoinsStore.Instance.BuyCoinsPremiumCallBack();
            }

        }
        else if (target == "MachineStoreDialog")
        {
            if (MachineStoreDialog.Instance.coinsOfferSelected == 1)
            {
                MachineStoreDialog.Instance.InappCallBack();
            }
            else if (MachineStoreDialog.Instance.coinsOfferSelected == 2)
            {
                MachineStoreDialog.Instance.InappCallBackSpecialOffer();
            }
            else
            {
                MachineStoreDialog.Instance.InappCallBackPremiumOffer();
            }
        }
    }

}
