/*
 * Declares session access: string properties read by indexer or method, an upgrade query, logging
 * and installed features.
 */
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.Shared.Interfaces
{
    public interface ISessionWrapper
    {
        string this[string property] { get; set; }
        string Property(string propertyName);

        bool IsUpgrading();
        void Log(string message);

        IList<string> GetInstalledFeatures();
    }
}
