//* @file                   StoreProduct.cs
//* @brief                  A product sold in the store.
//* @date                   13-Dec-2026

/// <summary>
/// A product sold in the store.
/// </summary>
[System.Serializable]
public class StoreProduct
{
    /// <summary>
    /// Product id in the store.
    /// </summary>
    public string id;

    /// <summary>
    /// True once the store has been found to sell it.
    /// </summary>
    public bool verified;

    /// <summary>
    /// What buying it gives; a product with a reward is consumed once given.
    /// </summary>
    public int reward_int;
}
