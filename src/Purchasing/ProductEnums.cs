/*
 * Enumerations for price currencies, unlock rules, display state and deal expiry that the
 * purchasing classes use.
 */
namespace Purchasing
{
    public enum Currency
    {
        Coins,
        Real
    }

    public enum UnlockCondition
    {
        StarsAdv
    }

    public enum ProductDisplayStatus
    {
        None
    }

    public enum DealExpiration
    {
        Never,
        PartiallyOwned,
        Owned,
        Time
    }
}
