/*
 * Looks up installed products by upgrade code; only the name lookup takes an argument, a product
 * code.
 */
using System;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IAppSearchWrapper
    {
        Version GetProductVersionFromUpgradeCode();
        string GetProductCodeFromUpgradeCode();
        string[] GetRelatedProducts();
        string GetProductName(string productCode);
    }
}
