/*
 * Adapts a lazily created WixSharp GenericSetup to IWixSharpSetup. InitSetup must run first: it
 * creates the setup and forwards its ActionStarted, ProgressChanged and SetupComplete events with
 * this wrapper as sender. Every property and StartInstall go through GetSetupValue, which throws
 * InvalidOperationException until the setup exists.
 */
using System;
using WixSharp.UI;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class GenericSetupWrapper : IWixSharpSetup
    {
        private Lazy<GenericSetup> _genericSetup;
        public bool IsCurrentlyInstalled {
            get => GetSetupValue().IsCurrentlyInstalled;
            set => GetSetupValue().IsCurrentlyInstalled = value;
        }

        public string CurrentActionName => GetSetupValue().CurrentActionName;

        public event EventHandler ActionStarted;
        public event EventHandler ProgressChanged;
        public event EventHandler SetupComplete;
        
        public GenericSetupWrapper(Lazy<GenericSetup> genericSetup)
        {
            _genericSetup = genericSetup;
        }

        public int ProgressCurrentPosition => GetSetupValue().ProgressCurrentPosition;

        public string ProductVersion => GetSetupValue().ProductVersion;

        public string LogFile => GetSetupValue().LogFile;

        public int MsiErrorCode => GetSetupValue().MsiErrorCode;

        public int ProgressTotal => GetSetupValue().ProgressTotal;

        public void StartInstall(string msiParams)
        {
            GetSetupValue().StartInstall(msiParams);
        }

        private GenericSetup GetSetupValue()
        {
            // Checks IsValueCreated instead of reading Value, so any access before InitSetup fails
            // loudly instead of quietly creating a setup whose events are not forwarded. Calling
            // InitSetup twice would subscribe the forwarders again and raise each event twice.
            if (_genericSetup.IsValueCreated == false)
                throw new InvalidOperationException("Call InitSetup before accessing properties!");
            return _genericSetup.Value;
        }

        public void InitSetup()
        {
            var setup = _genericSetup.Value;
            setup.ActionStarted += (sender, a) => { ActionStarted?.Invoke(this, a); };
            setup.ProgressChanged += (sender, a) => { ProgressChanged?.Invoke(this, a); };
            setup.SetupComplete += () => { SetupComplete?.Invoke(this, EventArgs.Empty); };
        }
    }
}
