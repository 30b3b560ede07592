// Stand-in for the app store's billing: it lists the products that the app names, each with a
// price, and answers unpaid. No product is licensed and Purchase grants nothing; only a test's own
// call to SetLicensedForTest marks a product licensed.
using System;
using System.Collections.Generic;
using System.Linq;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Services
{
    public class StoreService : IStoreService
    {
        private readonly Dictionary<string, string> prices = new Dictionary<string, string>
        {
            { "DonateTwo", "$2.00" }, { "DonateFive", "$5.00" }, { "DonateTen", "$10.00" }, { "DonateTwenty", "$20.00" },
            { "DonateTwoMonthly", "$2.00" }, { "DonateFiveMonthly", "$5.00" },
            { "FeaturePack1", "$1.99" }, { "ProVersion", "$4.99" }, { "Stocks", "$0.99" },
        };

        private readonly HashSet<string> licensedProductIds = new HashSet<string>();

        public string LastPurchase { get; private set; }

        public string GetPrice(string productId) => prices.TryGetValue(productId, out var price) ? price : null;

        public bool IsLicensedProductID(string productId) => licensedProductIds.Contains(productId);

        public bool HasLicensedProductIDs(string[] productIds) => productIds.Any(IsLicensedProductID);

        public void Purchase(string productId)
        {
            LastPurchase = productId;
            Console.WriteLine($"Store: purchase of {productId} not completed, the store answers unpaid");
        }

        public void SetLicensedForTest(string productId) => licensedProductIds.Add(productId);
    }
}
