// Stand-in for Unity IAP's Product, ProductDefinition, ProductMetadata and ProductCollection
// (UnityEngine.Purchasing). This is a stand-in, not the package: with no store to ask, the
// metadata carries the product id as its title and no price.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; }
        public string localizedDescription { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
        public decimal localizedPrice { get; internal set; }
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata {
                localizedTitle = definition.id,
                localizedDescription = string.Empty,
                isoCurrencyCode = string.Empty,
                localizedPrice = 0m,
                localizedPriceString = string.Empty
            };
            // Every product is marked available to purchase in this stub, while in Unity IAP this
            // flag reflects what the store reports for the product.
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }
    }
}
