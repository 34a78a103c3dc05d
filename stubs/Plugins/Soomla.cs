// Stand-in for the Soomla store, the billing library the scripts call (Soomla.Store). Written from
// the calls the scripts make. There is no market here: Initialize reads the catalogue, BuyItem of
// a catalogue id asks for payment and answers unpaid (nothing is raised); an id outside the
// catalogue is refused. Only a test's own call to PayPendingPurchase pays, and then
// OnMarketPurchase is raised with that item.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public class MarketItem
    {
        public MarketItem(string productId, double price) { }
    }

    public class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType
    {
        public PurchaseWithMarket(string productId, double price) { }
        public PurchaseWithMarket(MarketItem item) { }
    }

    public class VirtualItem
    {
        public string ID;
        public VirtualItem(string name, string description, string itemId) { ID = itemId; }
    }

    public class PurchasableVirtualItem : VirtualItem
    {
        public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId) { }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class SingleUseVG : VirtualGood
    {
        public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualCurrency { }
    public class VirtualCurrencyPack { }
    public class VirtualCategory { }

    public static class SoomlaStore
    {
        internal static IStoreAssets assets;
        public static void Initialize(IStoreAssets storeAssets) { assets = storeAssets; }
    }

    public static class StoreEvents
    {
        public delegate void MarketPurchase(PurchasableVirtualItem item, string payload, Dictionary<string, string> extras);
        public static event MarketPurchase OnMarketPurchase;
        internal static void RaiseMarketPurchase(PurchasableVirtualItem item) { OnMarketPurchase?.Invoke(item, "", new Dictionary<string, string>()); }
        /// <summary>Forgets the listeners, as a new launch does.</summary>
        public static void Reset() { OnMarketPurchase = null; }
    }

    public static class StoreInventory
    {
        /// <summary>Purchases asked of the market and not paid.</summary>
        public static readonly List<string> pending = new List<string>();
        /// <summary>Every id asked for, paid or not, and those refused.</summary>
        public static readonly List<string> asked = new List<string>(), refused = new List<string>();

        public static void BuyItem(string itemId)
        {
            asked.Add(itemId);
            if (Find(itemId) == null) { refused.Add(itemId); Debug.LogError("billing: no item " + itemId); return; }
            pending.Add(itemId);
        }

        /// <summary>Pays the oldest pending purchase: only a test's own call does this. False when none waits.</summary>
        public static bool PayPendingPurchase()
        {
            if (pending.Count == 0) return false;
            string id = pending[0];
            pending.RemoveAt(0);
            StoreEvents.RaiseMarketPurchase(Find(id));
            return true;
        }

        static PurchasableVirtualItem Find(string itemId)
        {
            if (SoomlaStore.assets == null) return null;
            return SoomlaStore.assets.GetGoods().Where(g => g != null).FirstOrDefault(g => g.ID == itemId);
        }

        public static void Reset() { pending.Clear(); asked.Clear(); refused.Clear(); SoomlaStore.assets = null; }
    }
}
