namespace taldario.PDFCreator.Setup.GUI.Helper
{
    /// <summary>
    /// Windows' own account picker, handed in by whoever builds the page.
    /// </summary>
    public interface IDirectoryObjectPicker
    {
        /// <summary>
        /// The chosen account as DOMAIN\name, or null when the pick was cancelled.
        /// </summary>
        string SelectUser();
    }
}
