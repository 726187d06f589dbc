// Stand-in for Unity IAP's UnityPurchasing and its store controller (UnityEngine.Purchasing).
// This is a stand-in, not the package, and there is no billing behind it: Initialize succeeds
// with the products the builder was given, and every purchase is answered unpaid
// (OnPurchaseFailed, PaymentDeclined) a frame later, as a store answers after the call returns.
// Only a test may approve purchases, with StandardPurchasingModule.ApprovePurchasesForTest.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new ProductCollection(builder.products.Select(d => new Product(d)).ToArray());
            listener.OnInitialized(new StandInStoreController(listener, products), new StandInExtensions());
        }
    }

    internal class StandInStoreController : IStoreController
    {
        private readonly IStoreListener listener;

        public ProductCollection products { get; private set; }

        internal StandInStoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(Product product)
        {
            bool approve = StandardPurchasingModule.ApprovePurchasesForTest;
            PurchaseAnswer.Send(() => {
                if (approve) {
                    product.transactionID = Guid.NewGuid().ToString("N");
                    product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                } else {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            });
        }
    }

    // Delivers a store answer on the next Update, then goes away.
    internal class PurchaseAnswer : MonoBehaviour
    {
        private Action answer;

        internal static void Send(Action answer)
        {
            var go = new GameObject("UnityPurchasing");
            DontDestroyOnLoad(go);
            go.AddComponent<PurchaseAnswer>().answer = answer;
        }

        void Update()
        {
            Destroy(gameObject);
            answer();
        }
    }
}
