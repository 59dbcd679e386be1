// Stand-in for Unity IAP (UnityEngine.Purchasing): the store-specific extension and configuration interfaces.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        void RegisterPurchaseDeferredListener(Action<Product> callback);
        Dictionary<string, string> GetIntroductoryPriceDictionary();
        void SetStorePromotionVisibility(Product product, AppleStorePromotionVisibility visible);
    }

    public interface ISamsungAppsExtensions : IStoreExtension { }
    public interface IMoolahExtension : IStoreExtension { }
    public interface IMicrosoftExtensions : IStoreExtension { }
    public interface IUnityChannelExtensions : IStoreExtension { }
    public interface ITransactionHistoryExtensions : IStoreExtension { }
    /// <summary>
    /// Declares no members in this stub, unlike Unity IAP's interface, which has Google Play
    /// methods.
    /// </summary>
    public interface IGooglePlayStoreExtensions : IStoreExtension { }

    public interface IAppleConfiguration : IStoreConfiguration
    {
        string appReceipt { get; }
    }

    public interface IUnityChannelConfiguration : IStoreConfiguration
    {
        bool fetchReceiptPayloadOnPurchase { get; set; }
    }
}
