/*
 * Subclasses ServiceConfigViewModel without adding any members, so all of its behavior comes from
 * the base class.
 */
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.Helper.Translations;
using taldario.Obsidian.Trigger;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeServiceConfigViewModel : ServiceConfigViewModel
    {
        /// <summary>
        /// Passes the four services to the base constructor unchanged and in the same order, and
        /// checks or stores nothing itself.
        /// </summary>
        public DesignTimeServiceConfigViewModel(ITranslationUpdater translationUpdater, IDirectoryObjectPicker directoryObjectPicker, IInteractionRequest interactionRequest, IServiceLogonCheckHelper serviceLogonCheckHelper)
            : base(translationUpdater, directoryObjectPicker, interactionRequest, serviceLogonCheckHelper)
        {
        }
    }
}
