/*
 * Represents a bundle deal: a store product holding other products, which applies each of them on
 * purchase. It decides whether the deal is spent from a set of expiration rules, each looking
 * either at the contained products' own consumed state or at an optional UTC expiry date. The
 * constructor reads the price for the default currency only after storing prices.
 */
using System;
using System.Collections.Generic;

namespace Purchasing
{
    public class GroupedProduct : StoreProduct
    {
        public DateTime? ExpirationDate { get; private set; }
        /// <summary>
        /// Only the keys are read by IsConsumed; the values are ignored.
        /// </summary>
        private Dictionary<DealExpiration, int> expiration;

        private readonly List<Product> contents = new List<Product>();

        public GroupedProduct(string id,
                              string name,
                              Dictionary<Currency, int> prices,
                              bool isConsumable,
                              List<Product> contents,
                              Dictionary<DealExpiration, int> expiration,
                              DateTime? expirationDate = null)
        {
            this.id = id;
            this.name = name;
            this.prices = prices;
            this.isConsumable = isConsumable;
            // Replaces the initialiser's empty list with the caller's list, which may be null;
            // Apply returns early in that case.
            this.contents = contents;
            this.expiration = expiration;
            ExpirationDate = expirationDate;
            this.price = GetPrice(GetDefaultCurrency());
        }


        public override string GetDisplayName()
        {
            return I2.Loc.ScriptLocalization.Get(string.Format("QPDEALTITLE_{0}", name), false);
        }

        public override string GetDescription()
        {
            return I2.Loc.ScriptLocalization.Get(string.Format("QPDEALDESC_{0}", name), false);
        }

        /// <summary>
        /// Rules combine with OR: a map with Time and Owned is consumed once the date passes or
        /// once every item is owned. An empty map is never consumed.
        /// </summary>
        public override bool IsConsumed()
        {
            foreach (KeyValuePair<DealExpiration, int> pair in expiration)
            {
                if (IsConsumed(pair.Key))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsConsumed(DealExpiration cause)
        {
            switch (cause)
            {
                case DealExpiration.Never:
                    return false;
                // Fires as soon as any one contained product is consumed.
                case DealExpiration.PartiallyOwned:
                    for (int i = 0; i < contents.Count; i++)
                    {
                        if (contents[i].IsConsumed())
                        {
                            return true;
                        }
                    }

                    return false;
                // Needs every content consumed; with an empty contents list the loop does nothing
                // and the rule reports true.
                case DealExpiration.Owned:
                    for (int i = 0; i < contents.Count; i++)
                    {
                        if (!contents[i].IsConsumed())
                        {
                            return false;
                        }
                    }

                    return true;
                case DealExpiration.Time:
                    // Time with no expiration date never fires, and the stored date is compared as
                    // UTC.
                    return (ExpirationDate != null && DateTime.UtcNow > ExpirationDate.Value);
                default:
                    return false;
            }
        }

        public override void Apply()
        {
            if (contents == null)
            {
                return;
            }

            // Applies contents in list order; a nested grouped product applies its own contents in
            // turn.
            for (int i = 0; i < contents.Count; i++)
            {
                contents[i].Apply();
            }
        }
    }
}
