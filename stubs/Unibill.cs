// Stand-in for the Unibill billing plug-in (a billing service, not rebuilt). Every purchase fails as
// unpaid; only a test's own call, setting TestPays, makes it pay.
using System;

public enum UnibillState { SUCCESS }

public class PurchasableItem
{
    public string Id, name, localizedTitle, localizedPriceString;
}

public class PurchaseEvent
{
    public PurchasableItem PurchasedItem;
    public string Receipt;
}

public static class Unibiller
{
    public static event Action<UnibillState> onBillerReady;
    public static event Action<bool> onTransactionsRestored;
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

    public static bool TestPays;
    static readonly System.Collections.Generic.Dictionary<string, int> counts = new System.Collections.Generic.Dictionary<string, int>();

    public static readonly PurchasableItem[] AllPurchasableItems = Array.ConvertAll(
        new[] { "buy1000", "buy5000", "buy10000", "buy15000", "buy25000", "buy35000" },
        id => new PurchasableItem { Id = id, name = id, localizedTitle = id, localizedPriceString = "-" });

    public static void Initialise() { onBillerReady?.Invoke(UnibillState.SUCCESS); }

    public static void initiatePurchase(string id, string payload)
    {
        PurchasableItem item = Array.Find(AllPurchasableItems, i => i.Id == id);
        // No store is reached: unless TestPays is set, each purchase fails at once and the failed
        // event gets the item.
        if (!TestPays) { onPurchaseFailed?.Invoke(item); return; }
        counts[id] = GetPurchaseCount(item) + 1;
        onPurchaseCompleteEvent?.Invoke(new PurchaseEvent { PurchasedItem = item, Receipt = "test receipt" });
    }

    public static int GetPurchaseCount(PurchasableItem item) { return counts.TryGetValue(item.Id, out int n) ? n : 0; }
}

namespace Unibill.Demo
{
    public class ComboBox { }
}
