/*
 * Registers every consumable pack id and the one non-consumable remove-ads product with Unity IAP.
 * The controller and extensions it hands back are kept in static fields, so one started store
 * serves every later Purchaser.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Starts the store with the shop's products and keeps its controller, which the price scripts
/// read the localized prices from.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    public static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    private static readonly string[] consumables =
    {
        "fb_pack1", "fb_pack2", "fb_pack3", "fb_pack4", "fb_pack5", "fb_pack6", "fb_pack_supercamp", "fb_pack_smallcamp",
        "101_small", "102_medium", "103_large", "104_xl", "105_xxl", "106_extra", "107_super",
        "201_welcome", "202_harvest", "203_farmer", "204_barn", "205_all",
        "301_starter", "302_special", "303_best", "304_exclusive"
    };

    void Start()
    {
        // The controller stays null until OnInitialized runs, so any Purchaser starting before
        // that, or after a failure, starts the store again.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in consumables)
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        // Bought once and kept, unlike the packs above.
        builder.AddProduct("501_removeads", ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // A failure is only logged; m_StoreController stays null.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
}
