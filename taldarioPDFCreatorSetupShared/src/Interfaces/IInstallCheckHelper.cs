/*
 * Declares one check that maps install check properties to a result.
 */
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.Shared.Interfaces
{
    public interface IInstallCheckHelper
    {
        InstallCheckResult RunInstallCheck(InstallCheckProperties installCheckProperties);
    }
}
