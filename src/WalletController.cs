/*
 * Remembers durable purchase ids in memory; adding an id twice has no effect, and lookups match
 * exactly.
 */
using System.Collections.Generic;

public class WalletController
{
    private readonly HashSet<string> _durablePurchases = new HashSet<string>();

    public void AddDurablePurchase(string id)
    {
        _durablePurchases.Add(id);
    }

    public bool HasDurablePurchase(string id)
    {
        return _durablePurchases.Contains(id);
    }
}
