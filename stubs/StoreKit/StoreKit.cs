// Stands in for the iOS StoreKit plugin (StoreKitManager events and the StoreKitEventListener base): no purchase is ever reported unless a test fires one.
using System;
using UnityEngine;

public static class StoreKitManager
{
    public static event Action<string, string, string, int> purchaseSuccessfulEvent;   // transactionId, productIdentifier, receipt, quantity
    public static event Action<string, string> purchaseFailedEvent;                    // transactionId, error
    public static event Action<string, string> purchaseCancelledEvent;                 // transactionId, error

    /// <summary>Called from Engine.Reset: drops every listener.</summary>
    public static void Reset() { purchaseSuccessfulEvent = null; purchaseFailedEvent = null; purchaseCancelledEvent = null; }

    // Test hooks: the store's answer, delivered at the start of the next frame as the native side would.
    public static void FirePurchaseSuccessful(string transactionId, string productIdentifier, string receipt, int quantity)
    { Engine.Post(() => purchaseSuccessfulEvent?.Invoke(transactionId, productIdentifier, receipt, quantity)); }
    public static void FirePurchaseFailed(string transactionId, string error)
    { Engine.Post(() => purchaseFailedEvent?.Invoke(transactionId, error)); }
    public static void FirePurchaseCancelled(string transactionId, string error)
    { Engine.Post(() => purchaseCancelledEvent?.Invoke(transactionId, error)); }
}

/// <summary>Listens to StoreKitManager while enabled and hands each event to the overridable handlers.</summary>
public class StoreKitEventListener : MonoBehaviour
{
    protected virtual void OnEnable()
    {
        StoreKitManager.purchaseSuccessfulEvent += purchaseSuccessful;
        StoreKitManager.purchaseFailedEvent += purchaseFailed;
        StoreKitManager.purchaseCancelledEvent += purchaseCancelled;
    }

    protected virtual void OnDisable()
    {
        StoreKitManager.purchaseSuccessfulEvent -= purchaseSuccessful;
        StoreKitManager.purchaseFailedEvent -= purchaseFailed;
        StoreKitManager.purchaseCancelledEvent -= purchaseCancelled;
    }

    protected virtual void purchaseSuccessful(string transactionId, string productIdentifier, string receipt, int quantity) { }
    protected virtual void purchaseFailed(string transactionId, string error) { }
    protected virtual void purchaseCancelled(string transactionId, string error) { }
}
