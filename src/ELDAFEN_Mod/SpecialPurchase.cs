/*
 * Records one purchase: item, total, selection flags and named options; only code in the same
 * assembly can build one.
 */
using System.Collections.Generic;

namespace ELDAFEN_Mod
{
    public sealed class SpecialPurchase
    {
        public ItemName Item { get; }
        public int Total { get; }
        public int SelectionFlags { get; }
        public IReadOnlyDictionary<string, int> Options { get; }

        internal SpecialPurchase(ItemName item, int total, int flags,
                                 Dictionary<string, int> options)
        {
            // Options holds the given dictionary itself, not a copy.
            Item = item; Total = total; SelectionFlags = flags; Options = options;
        }
    }
}
