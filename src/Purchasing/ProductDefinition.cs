/*
 * Pairs a product id with whether the product is consumable.
 */
namespace Purchasing
{
    public struct ProductDefinition
    {
        public string id;
        public bool isConsumable;

        public ProductDefinition(string id, bool isConsumable)
        {
            this.id = id;
            this.isConsumable = isConsumable;
        }
    }
}
