/*
 * Holds static unlock and purchase state. Lock and unlock set a dirty flag only when the set
 * actually changes, and ConsumeDirty reports and clears that flag. ReportPurchase makes each
 * purchase the LastPurchase, adds it to a bounded queue, then passes it to subscribers.
 */
using System;
using System.Collections.Generic;

namespace ELDAFEN_Mod
{
    public static class WebSP
    {
        private static readonly HashSet<ItemName> _unlocked = new HashSet<ItemName>();
        private static readonly Queue<SpecialPurchase> _purchases = new Queue<SpecialPurchase>();
        private static bool _dirty;

        public static void UnlockItem(ItemName item)
        {
            if (_unlocked.Add(item)) _dirty = true;
        }

        public static void LockItem(ItemName item)
        {
            if (_unlocked.Remove(item)) _dirty = true;
        }

        public static bool IsUnlocked(ItemName item) => _unlocked.Contains(item);

        public static void UnlockAll()
        {
            // Covers every enum value except ArenaWorkshop; values that are already unlocked leave
            // the flag untouched.
            foreach (ItemName n in Enum.GetValues(typeof(ItemName)))
                if (n != ItemName.ArenaWorkshop) UnlockItem(n);
        }

        /// <summary>LastPurchase is set before this is raised.</summary>
        public static event Action<SpecialPurchase> PurchaseCompleted;

        /// <summary>Most recent purchase; null when nothing has been bought.</summary>
        public static SpecialPurchase LastPurchase { get; private set; }

        /// <summary>Oldest unhandled purchase, if any. For consumers that
        /// cannot subscribe.</summary>
        public static bool TryDequeuePurchase(out SpecialPurchase purchase)
        {
            if (_purchases.Count > 0) { purchase = _purchases.Dequeue(); return true; }
            purchase = null; return false;
        }

        internal static void ReportPurchase(SpecialPurchase p)
        {
            LastPurchase = p;
            _purchases.Enqueue(p);
            // Caps the queue at 64, so the 65th unread purchase drops the oldest one.
            if (_purchases.Count > 64) _purchases.Dequeue();
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave it null; exceptions from handlers are caught and ignored.
            var h = PurchaseCompleted;
            if (h != null) { try { h(p); } catch { } }
        }

        internal static bool ConsumeDirty()
        {
            // Returns whether anything changed since the last call and then resets the flag, so
            // each change is reported only once.
            bool d = _dirty; _dirty = false; return d;
        }
    }
}
