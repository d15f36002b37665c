/*
 * Wraps WixSharp AppSearch lookups for products related to the project's upgrade code. The code is
 * formatted once in braced GUID form ("B" format) and is reused by every query for version,
 * product codes and names. GetProductCodeFromUpgradeCode returns an empty string when no related
 * product exists, and otherwise returns the first one.
 */
using taldario.PDFCreator.Setup.Shared;
using System;
using WixSharp.CommonTasks;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class AppSearchWrapper : IAppSearchWrapper
    {
        private readonly string _upgradeCode = ProjectConstants.UpgradeCode.ToString("B");

        public Version GetProductVersionFromUpgradeCode()
        {
            return AppSearch.GetProductVersionFromUpgradeCode(_upgradeCode);
        }

        public string GetProductCodeFromUpgradeCode()
        {
            var relatedProducts = AppSearch.GetRelatedProducts(_upgradeCode);
            return relatedProducts.Length == 0 ? "" : relatedProducts[0];
        }

        public string[] GetRelatedProducts()
        {
            return AppSearch.GetRelatedProducts(_upgradeCode);
        }

        public string GetProductName(string productCode)
        {
            return AppSearch.GetProductName(productCode);
        }
    }
}
