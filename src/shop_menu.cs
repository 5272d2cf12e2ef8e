/*
 * Sells in-game money packs through Unibill and offers a rewarded video for free money. Start
 * hooks the billing events and then initialises Unibill. The buy_pack methods start a purchase by
 * product id. onPurchased matches the completed id to its money amount, sets the "adsFree" flag,
 * saves and refreshes the main GUI.
 */
using UnityEngine;
using Unibill.Demo;

public class shop_menu : MonoBehaviour
{

    public Save_score saves;
    public Main_structor_GUI MainGUI;
    private ComboBox box;
    private GUIContent[] comboBoxList;
    private GUIStyle listStyle;
    private int selectedItemIndex;
    private PurchasableItem[] items;
    public Font font;

    void Start()
    {
        // Handlers are attached before Initialise so events raised during initialisation reach
        // them.
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.onTransactionsRestored += onTransactionsRestored;
        Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseCompleteEvent += onPurchased;
        Unibiller.Initialise();

    }

    private void onBillerReady(UnibillState state)
    {
        Debug.Log("onBillerReady:" + state);
    }

    private void onTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");
    }

    private void onPurchased(PurchaseEvent e)
    {
        Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
        Debug.Log("Receipt: " + e.Receipt);
        Debug.Log(string.Format("{0} has now been purchased {1} times.",
          e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

        // Each id adds its own amount, e.g. buy5000 adds 5000, and any pack, whatever its size,
        // also sets adsFree to 1. An id matching none of these adds nothing, but the interface is
        // still refreshed.
        if (e.PurchasedItem.Id == "buy1000")
        {
            saves.Money += 1000;
            PlayerPrefs.SetInt("adsFree", 1);
            saves.save_progress();
        }
        if (e.PurchasedItem.Id == "buy5000")
        {
            saves.Money += 5000;
            PlayerPrefs.SetInt("adsFree", 1);
            saves.save_progress();
        }
        if (e.PurchasedItem.Id == "buy10000")
        {
            saves.Money += 10000;
            PlayerPrefs.SetInt("adsFree", 1);
            saves.save_progress();
        }
        if (e.PurchasedItem.Id == "buy15000")
        {
            saves.Money += 15000;
            PlayerPrefs.SetInt("adsFree", 1);
            saves.save_progress();
        }
        if (e.PurchasedItem.Id == "buy25000")
        {
            saves.Money += 25000;
            PlayerPrefs.SetInt("adsFree", 1);
            saves.save_progress();
        }
        if (e.PurchasedItem.Id == "buy35000")
        {
            saves.Money += 35000;
            PlayerPrefs.SetInt("adsFree", 1);
            saves.save_progress();
        }

        MainGUI.update_interface();

    }

    private void onCancelled(PurchasableItem item)
    {
        Debug.Log("Purchase cancelled: " + item.Id);
    }

    private void onFailed(PurchasableItem item)
    {
        Debug.Log("Purchase failed: " + item.Id);
    }

    /// <summary>
    /// Builds a list with one "title - price" entry per purchasable item, using the localized
    /// strings from Unibill, and a white-text style with 4 pixels of padding on each side.
    /// </summary>
    private void initCombobox()
    {
        box = new ComboBox();

        items = Unibiller.AllPurchasableItems;

        comboBoxList = new GUIContent[items.Length];
        for (int i = 0; i < items.Length; ++i)
        {
            comboBoxList[i] = new GUIContent(string.Format("{0} - {1}", items[i].localizedTitle,
              items[i].localizedPriceString));
        }

        listStyle = new GUIStyle();
        listStyle.font = font;
        listStyle.normal.textColor = Color.white;

        listStyle.onHover.background =
          listStyle.hover.background = new Texture2D(2, 2);
        listStyle.padding.left =
          listStyle.padding.right =
          listStyle.padding.top =
          listStyle.padding.bottom = 4;
    }

    public void buy_pack1()
    {
        // The id must match a branch in onPurchased, or the purchase completes without granting
        // money.
        Unibiller.initiatePurchase("buy1000", string.Empty);
    }

    public void buy_pack2()
    {
        Unibiller.initiatePurchase("buy5000", string.Empty);
    }

    public void buy_pack3()
    {
        Unibiller.initiatePurchase("buy10000", string.Empty);
    }

    public void buy_pack4()
    {
        Unibiller.initiatePurchase("buy15000", string.Empty);
    }

    public void buy_pack5()
    {
        Unibiller.initiatePurchase("buy25000", string.Empty);
    }

    public void buy_pack6()
    {
        Unibiller.initiatePurchase("buy35000", string.Empty);
    }

    public void showVideoReward()
    {
        VideoAdHandler.instance.ShowAdvertisement();
        // Code 2 tells VideoAdHandler's completion listener to add 1000 money.
        PlayerPrefs.SetInt("RewardVideoReward", 2);
    }

}
