using System.Collections.Generic;
using System.Linq;

namespace Purchasing
{
    public abstract class StoreProduct : Product
    {
        public Dictionary<Currency, int> prices;
        public bool isConsumable;
        public int price;

        /// <summary>
        /// The first currency listed in prices.
        /// </summary>
        public Currency GetDefaultCurrency()
        {
            return prices.Keys.FirstOrDefault();
        }

        /// <summary>
        /// 0 where no price is listed for the currency.
        /// </summary>
        public int GetPrice(Currency currency)
        {
            int value;
            return prices.TryGetValue(currency, out value) ? value : 0;
        }
    }
}
