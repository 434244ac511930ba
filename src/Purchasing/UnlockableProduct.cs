using System;
using System.Collections.Generic;

namespace Purchasing
{
    public abstract class UnlockableProduct : StoreProduct
    {
        public ProductDisplayStatus displayStatus;
        public float priceScale;
        public DateTime saleEndDate;
        protected Dictionary<UnlockCondition, int> _unlockConditions;

        /// <summary>
        /// True once the wallet holds the durable purchase that Apply records under id.
        /// </summary>
        public override bool IsConsumed()
        {
            return ParseModule.WalletController.HasDurablePurchase(id);
        }
    }
}
