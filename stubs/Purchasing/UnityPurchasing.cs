// Stand-in for Unity IAP (UnityEngine.Purchasing). No billing service is here: the store holds the
// products it is initialised with and answers unpaid, unless a test's own call sets StandInStore.Pays
// (or, for a restore, puts a product in StandInStore.Owned). Callbacks come at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing;

public enum ProductType { Consumable, NonConsumable }

public enum PurchaseProcessingResult { Complete, Pending }

public enum InitializationFailureReason { PurchasingUnavailable }

public enum PurchaseFailureReason { PaymentDeclined }

public class ProductDefinition(string id)
{
    public string id { get; } = id;

    public string storeSpecificId => id;
}

public class Product(ProductDefinition definition)
{
    public ProductDefinition definition { get; } = definition;

    /// <summary>
    /// This is always true here, unlike Unity IAP, where it depends on what the store reports.
    /// </summary>
    public bool availableToPurchase => true;
}

public class ProductCollection(IEnumerable<Product> products)
{
    internal readonly List<Product> all = products.ToList();
    public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
}

public class PurchaseEventArgs(Product product)
{
    public Product purchasedProduct { get; } = product;
}

public interface IStoreListener
{
    void OnInitialized(IStoreController controller, IExtensionProvider extensions);

    void OnInitializeFailed(InitializationFailureReason error);

    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);

    void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
}

public interface IStoreController
{
    ProductCollection products { get; }

    void InitiatePurchase(Product product);
}

public interface IStoreExtension
{
}

public interface IExtensionProvider
{
    T GetExtension<T>() where T : IStoreExtension;
}

public interface IAppleExtensions : IStoreExtension
{
    void RestoreTransactions(Action<bool> callback);
}

public class StandardPurchasingModule
{
    public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
}

public class ConfigurationBuilder
{
    internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
    public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

    /// <summary>
    /// The product type is ignored, so consumable and non-consumable products behave alike.
    /// </summary>
    public ConfigurationBuilder AddProduct(string id, ProductType type)
    {
        products.Add(new ProductDefinition(id));
        return this;
    }
}

public static class UnityPurchasing
{
    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
    {
        StandInStore store = new StandInStore(listener, builder.products);
        listener.OnInitialized(store, store);
    }
}

/// <summary>
/// Not a Unity IAP class: the store behind the stand-in.
/// </summary>
public class StandInStore(IStoreListener listener, IEnumerable<ProductDefinition> definitions) : IStoreController, IExtensionProvider, IAppleExtensions
{
    public static bool Pays;
    public static readonly HashSet<string> Owned = new HashSet<string>();

    public ProductCollection products { get; } = new ProductCollection(definitions.Select(d => new Product(d)));

    public void InitiatePurchase(Product product)
    {
        if (!Pays)
        {
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            return;
        }
        Owned.Add(product.definition.id);
        // The result of ProcessPurchase is ignored, so Pending has the same effect as Complete
        // here, unlike Unity IAP, which keeps a pending purchase open.
        listener.ProcessPurchase(new PurchaseEventArgs(product));
    }

    public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

    public void RestoreTransactions(Action<bool> callback)
    {
        foreach (Product product in products.all.Where(p => Owned.Contains(p.definition.id)))
        {
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
        callback(true);
    }
}
