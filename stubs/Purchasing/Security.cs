// Stand-in for Unity IAP receipt validation (UnityEngine.Purchasing.Security): CrossPlatformValidator and AppleValidator always refuse (no key); GooglePlayTangle/AppleTangle hold no key; the receipt types.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException() { }
        public IAPSecurityException(string message) : base(message) { }
    }

    /// <summary>The obfuscated store keys: none is made.</summary>
    public static class GooglePlayTangle
    {
        /// <summary>
        /// Gives an empty array in this stub, unlike Unity IAP, where this class gives the Google
        /// Play public key data.
        /// </summary>
        public static byte[] Data() { return new byte[0]; }
    }

    public static class AppleTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public enum GooglePurchaseState { Purchased, Cancelled, Refunded }

    public class GooglePlayReceipt : IPurchaseReceipt
    {
        public string productID { get; private set; }
        public DateTime purchaseDate { get; private set; }
        public string transactionID { get; private set; }
        public GooglePurchaseState purchaseState { get; private set; }
        public string purchaseToken { get; private set; }
    }

    public class UnityChannelReceipt : IPurchaseReceipt
    {
        public string productID { get; private set; }
        public DateTime purchaseDate { get; private set; }
        public string transactionID { get; private set; }
    }

    public class AppleInAppPurchaseReceipt : IPurchaseReceipt
    {
        public string productID { get; private set; }
        public DateTime purchaseDate { get; private set; }
        public string transactionID { get; private set; }
        public string originalTransactionIdentifier { get; private set; }
        public DateTime subscriptionExpirationDate { get; private set; }
        public DateTime cancellationDate { get; private set; }
        public int quantity { get; private set; }
    }

    public class AppleReceipt
    {
        public AppleInAppPurchaseReceipt[] inAppPurchaseReceipts { get; private set; }
    }

    /// <summary>Checks store signatures with the given keys; without a key nothing can be verified, so every receipt is refused.</summary>
    public class CrossPlatformValidator
    {
        private readonly bool hasKeys;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            hasKeys = googlePublicKey != null && googlePublicKey.Length > 0 && appleRootCert != null && appleRootCert.Length > 0;
        }

        /// <summary>
        /// Unity IAP returns the parsed purchase receipts when the store signatures check out; this
        /// stub throws IAPSecurityException for any input.
        /// </summary>
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            Debug.Log("[IAP] CrossPlatformValidator: receipt refused");
            if (string.IsNullOrEmpty(unityIAPReceipt)) throw new IAPSecurityException("Invalid receipt: empty");
            if (!hasKeys) throw new IAPSecurityException("Invalid receipt: no store key to verify the signature");
            throw new IAPSecurityException("Invalid receipt: store not supported");
        }
    }

    public class AppleValidator
    {
        public AppleValidator(byte[] appleRootCertificate) { }

        /// <summary>
        /// Always throws here, unlike Unity IAP, which parses a validly signed receipt.
        /// </summary>
        public AppleReceipt Validate(byte[] receiptData)
        {
            Debug.Log("[IAP] AppleValidator: receipt refused");
            throw new IAPSecurityException("Invalid receipt: no Apple root certificate to verify the signature");
        }
    }
}
