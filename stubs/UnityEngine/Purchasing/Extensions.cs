// Stand-in for Unity IAP's store extensions and configurations (UnityEngine.Purchasing). This
// is a stand-in, not the package: off Apple's store the Apple extension is there but never
// reports a deferred purchase, as the package does on other platforms.
using System;

namespace UnityEngine.Purchasing
{
    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public interface ISamsungAppsExtensions : IStoreExtension { }

    public interface IStoreConfiguration { }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    internal class StandInExtensions : IExtensionProvider, IAppleExtensions, ISamsungAppsExtensions
    {
        private Action<Product> deferredListener;

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RegisterPurchaseDeferredListener(Action<Product> callback)
        {
            deferredListener = callback;
        }
    }

    internal class StandInGooglePlayConfiguration : IGooglePlayConfiguration
    {
        internal string publicKey;

        public void SetPublicKey(string key)
        {
            publicKey = key;
        }
    }
}
