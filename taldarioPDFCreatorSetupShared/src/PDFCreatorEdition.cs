namespace taldario.PDFCreator.Setup.Shared
{
    public static class PDFCreatorEdition
    {
        /// <summary>
        /// The ProductName of the edition's package.
        /// </summary>
        public static string GetFullEditionName(Edition edition)
        {
            return edition == Edition.Free ? "PDFCreator" : "PDFCreator " + edition;
        }
    }
}
