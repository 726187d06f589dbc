// Stand-in for Unity IAP's ConfigurationBuilder, StandardPurchasingModule, IDs and store names
// (UnityEngine.Purchasing). This is a stand-in, not the package: it keeps the products it is
// given for UnityPurchasing.Initialize (see UnityPurchasing.cs).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum AndroidStore
    {
        GooglePlay,
        SamsungApps
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public class StandardPurchasingModule
    {
        private static StandardPurchasingModule instance;

        /// <summary>
        /// Test-only switch, false by default and never set by the game or the example: while
        /// true, InitiatePurchase approves the purchase (ProcessPurchase) instead of answering
        /// unpaid.
        /// </summary>
        public static bool ApprovePurchasesForTest;

        public AndroidStore androidStore
        {
            get { return AndroidStore.GooglePlay; }
        }

        public static StandardPurchasingModule Instance()
        {
            if (instance == null) {
                instance = new StandardPurchasingModule();
            }
            return instance;
        }
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        // store name -> product id on that store
        private readonly Dictionary<string, string> ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) {
                ids[store] = id;
            }
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return ids.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        private readonly StandInGooglePlayConfiguration googlePlayConfiguration = new StandInGooglePlayConfiguration();

        private ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            return (T)(object)googlePlayConfiguration;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }
}
