// Stand-in for the taldario.Obsidian package (not served here): shows an interaction, such as a message, to the user.
namespace taldario.Obsidian.Trigger
{
    public interface IInteractionRequest
    {
        void Show<T>(T interaction);
    }
}
