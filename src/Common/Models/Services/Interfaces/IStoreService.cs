namespace WindowsWidgets.Standard.Common.Models.Services.Interfaces
{
    /// <summary>
    /// The app store's products: their prices, their licences and their purchase.
    /// </summary>
    public interface IStoreService
    {
        string GetPrice(string productId);
        bool IsLicensedProductID(string productId);
        /// <summary>
        /// True when any of the product ids is licensed.
        /// </summary>
        bool HasLicensedProductIDs(string[] productIds);
        void Purchase(string productId);
    }
}
