// The data the Unity inspector would hold, in its plainest form: 30 levels and the daily bonus
// level, and the store items in the order GameManager and ItemStoreHandlerForLevelSelection index
// them.
using System.Collections.Generic;
using System.Linq;

namespace GamePlayer
{
    public static class Data
    {
        /// <summary>The goods a customer carries; each has a shelf in the checkout.</summary>
        public static readonly string[] Goods = { "apple", "milk", "bread", "cheese", "fish", "chocolate", "potato", "juice", "cake", "toy" };
        public static readonly double[] Prices = { 2, 3.5, 4, 6, 12, 5, 1.5, 8, 7.5, 20 };

        /// <summary>The level each store item belongs to, in the store's order.</summary>
        public static readonly int[] StoreLevels = { 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 14, 16, 18, 19, 21, 23, 25, 27, 29 };

        /// <summary>RacksHandler's racks, in its order; the machines of levels 3 and 6 come between them in the store.</summary>
        public static readonly string[] Racks = { "vegetables-rack", "fruits-rack", "milk-bottle-rack", "cheese-rack", "meat-rack", "fish-rack", "Chocolate-rack",
            "Potato-rack", "Bringial-rack", "pom-rack", "pine-rack", "Crossiant-rack", "bakery-rack", "candy-rack", "toy-rack", "kitchen-rack", "cleaning-rack" };

        public static StoreItem[] StoreItems()
        {
            var items = new List<StoreItem>();
            int rack = 0;
            foreach (int level in StoreLevels)
            {
                bool machine = level == 3 || level == 6;
                items.Add(new StoreItem
                {
                    levelId = level,
                    isMachine = machine,
                    itemName = level == 3 ? "credit-card-machine" : level == 6 ? "point-of-sale-machine" : Racks[rack++],
                    itemPrice = new ItemPrice { cashRequired = 500 * level, coinsRequired = 5 * level }
                });
            }
            return items.ToArray();
        }

        static Item NewItem(int id, int good, bool cancel = false)
        {
            return new Item { itemId = id, itemName = Goods[good], itemPrice = Prices[good], shouldCancle = cancel };
        }

        /// <summary>A customer: character digit at index 13 of the name, items, the notes they pay with (counts of 1, 10, 20, 50, 100).</summary>
        static Customer NewCustomer(int id, int level, bool card, params Item[] items)
        {
            return new Customer
            {
                customerId = id,
                customerName = "gp_character-" + (1 + (id + level) % 4),
                attachedItems = items,
                cashDenominationArray = new[] { 0, 1, 1, 0, 0 },
                cashEarns = 20 + level,
                goldEarned = id == 1 ? 1 : 0,
                isCradAvailable = card
            };
        }

        public static Level NewLevel(int n, bool bonus = false)
        {
            var customers = new List<Customer>();
            int count = n == 1 ? 1 : n == 8 ? 5 : 3;
            for (int c = 1; c <= count; c++)
            {
                if (n == 1 && !bonus)
                {
                    // The level 1 tutorial taps 7 . 5 Plus, 2 0 Plus, Minus 2 0 Total, then takes a 10.
                    Customer t = NewCustomer(c, n, false, NewItem(1, 8), NewItem(2, 9, true));
                    t.cashDenominationArray = new[] { 0, 1, 0, 0, 0 };
                    customers.Add(t);
                    continue;
                }
                int g = (n + c) % 8;
                bool cancel = n >= 2 && c == 2;
                bool card = bonus ? c == 3 : n >= 4 && c == 3;
                // A card customer's total has two whole digits, as the card tutorial reads it.
                // Level 8's customers first take an apple: the first four empty the apple shelf that
                // the restock tutorial has the fifth wait for.
                customers.Add(card ? NewCustomer(c, n, true, NewItem(1, 4), NewItem(2, 1))
                    : NewCustomer(c, n, false, NewItem(1, n == 8 ? 0 : g), NewItem(2, (g + 1) % 8, cancel)));
            }
            // Up to level 7 a customer pays their earnings; from level 8 each bagged item scores.
            int earn = n > 7 && !bonus ? customers.Sum(c => c.attachedItems.Count(i => !i.shouldCancle)) * 5 : customers.Sum(c => c.cashEarns);
            // The target leaves five to spare, but level 15's counts every item asked: its third
            // customer's milk, out of stock unless the shelf is refilled in time, fails the level.
            int target = n == 1 ? 0 : n == 15 ? earn : earn - 5;
            return new Level
            {
                levelId = n,
                levelObjective = bonus ? "Daily bonus: serve every customer before their patience runs out" : "Level " + n + ": earn $" + target,
                cashBonus = bonus ? 1000 : 100 * n,
                goldBonus = bonus ? 10 : n,
                targetScore = target,
                scorePerItem = 5,
                goldCoinsForRestock = 2,
                totalCustomers = customers.ToArray()
            };
        }

        public static Level[] Levels() { return Enumerable.Range(1, 30).Select(n => NewLevel(n)).ToArray(); }
        public static Level[] DailyBonus() { return new[] { NewLevel(10, true) }; }
    }
}
