/*
 * Brings the user's choices in line with the setup's rules, changing them in place.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IUserInputHelper
    {
        void ApplyRestrictions(UserInput userInput);
    }
}
