// Stand-in for Plugin.InAppBilling (v1/v2 API; not served by any registry): a store that connects
// and answers unpaid. A purchase returns nothing unless a test has called
// CrossInAppBilling.SetPurchaseForTest(productId) first: then the next purchase of that product is
// paid, returned and owned (listed by GetPurchasesAsync) until it is consumed.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        private static readonly Store store = new Store();

        public static IInAppBilling Current
        {
            get { return store; }
        }

        /// <summary>
        /// For tests only: the player pays for the next purchase of productId.
        /// </summary>
        public static void SetPurchaseForTest(string productId)
        {
            store.paid.Add(productId);
        }

        private sealed class Store : IInAppBilling
        {
            internal readonly List<string> paid = new List<string>();
            private readonly List<InAppBillingPurchase> owned = new List<InAppBillingPurchase>();

            public Task<bool> ConnectAsync(ItemType itemType)
            {
                // Fixed true in this stub; the real plugin reports whether the connection to the
                // store succeeded.
                return Task.FromResult(true);
            }

            public Task DisconnectAsync()
            {
                return Task.CompletedTask;
            }

            public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
            {
                // Lists only purchases made through this stub and not yet consumed, rather than
                // asking the store.
                return Task.FromResult<IEnumerable<InAppBillingPurchase>>(owned.ToArray());
            }

            public Task<InAppBillingPurchase> ConsumePurchaseAsync(string productId, string purchaseToken)
            {
                InAppBillingPurchase purchase = owned.Find(p => p.ProductId == productId && p.PurchaseToken == purchaseToken);
                owned.Remove(purchase);
                return Task.FromResult(purchase);
            }

            public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase = null)
            {
                // The payload and verifyPurchase arguments are ignored here; the real plugin hands
                // the purchase to verifyPurchase to be checked.
                if (!paid.Remove(productId))
                {
                    return Task.FromResult<InAppBillingPurchase>(null);
                }
                InAppBillingPurchase purchase = new InAppBillingPurchase
                {
                    Id = Guid.NewGuid().ToString(),
                    ProductId = productId,
                    PurchaseToken = Guid.NewGuid().ToString(),
                    State = PurchaseState.Purchased
                };
                owned.Add(purchase);
                return Task.FromResult(purchase);
            }
        }
    }
}

namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType
    {
        InAppPurchase
    }

    public enum PurchaseState
    {
        Purchased
    }

    public interface IInAppBillingVerifyPurchase
    {
    }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }

        public string ProductId { get; set; }

        public string PurchaseToken { get; set; }

        public PurchaseState State { get; set; }
    }

    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(ItemType itemType);

        Task DisconnectAsync();

        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);

        Task<InAppBillingPurchase> ConsumePurchaseAsync(string productId, string purchaseToken);

        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase = null);
    }
}
