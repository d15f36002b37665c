/*
 * Builds WPF cursors from byte arrays in the project resources and caches them lazily.
 * WhiteIBeamCursor creates its Cursor on first access only.
 */
using System;
using System.IO;
using System.Windows.Input;
using taldario.PDFCreator.Setup.GUI.Properties;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public static class CustomCursors
    {
        private static Cursor LoadCursorFromResx(byte[] cursorFile)
        {
            // A missing resource entry shows up here as null, and the exception message points to
            // Resources.resx.
            if (cursorFile == null)
                throw new ArgumentNullException(nameof(cursorFile) +
                                                @" can not be null, check if file exists in Resources.resx");

            using (var ms = new MemoryStream(cursorFile))
            {
                return new Cursor(ms);
            }
        }

        private static readonly Lazy<Cursor> _whiteIBeamCursor = new Lazy<Cursor>(() => LoadCursorFromResx(Resources.WhiteBeam));
        public static Cursor WhiteIBeamCursor => _whiteIBeamCursor.Value;
    }
}
