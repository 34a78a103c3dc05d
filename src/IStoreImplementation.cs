/*
 * Supplies the Soomla store's asset lists. It reports version 0, no currencies, packs or
 * categories, and one virtual good for each entry of the static table, which InAppStore fills
 * before calling SoomlaStore.Initialize. A consumable entry becomes a SingleUseVG and a
 * non-consumable a LifetimeVG. Each uses the product id as both item id and market id, price 0,
 * and a blank name and description.
 */
using Soomla.Store;
using System.Collections;

using UnityEngine;

public class IStoreImplementation : IStoreAssets
{
    public static ArrayList table;
        public int GetVersion()
        {
            return 0;
        }
        
        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[]{};
        }
        
        public VirtualGood[] GetGoods()
        {
        Debug.Log("IAP GetGoods.......");
        // The table must be assigned before GetGoods runs, and its entries must be StoreProduct
        // because of the cast. The enum has only two values, so every slot gets a good.
        VirtualGood[] obj = new VirtualGood[table.Count];
        for (int i = 0; i < table.Count; i++)
        {
            StoreProduct p = (StoreProduct)IStoreImplementation.table[i];
            Debug.Log("IAP GetGoods Loop.......");
            if (p.productType == StoreProduct.Consumable.CONSUMABLE)
            {
                Debug.Log("IAP GetGoods Loop Inside......." + p.pid);
                obj[i] = new SingleUseVG(" ",
                                               " ",
                                               p.pid, new PurchaseWithMarket(p.pid, 0)
                                          ); 
            }
            else   
            if (p.productType == StoreProduct.Consumable.NONCONSUMABLE)
            {
                obj[i] = new LifetimeVG(" ", " ",p.pid, new PurchaseWithMarket(new MarketItem(p.pid,0)

                                                                               ));


                
            }
        }
        return obj;

        }
        
        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[]{};
        }

        public VirtualCategory[] GetCategories()
        {
            return new VirtualCategory[]{};
        }
}
