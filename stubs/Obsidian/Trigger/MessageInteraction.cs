// Stand-in for the taldario.Obsidian package (not served here): a message with a title, shown through IInteractionRequest.
namespace taldario.Obsidian.Trigger
{
    public class MessageInteraction
    {
        public MessageInteraction(string text, string title)
        {
            Text = text;
            Title = title;
        }

        public string Text { get; }
        public string Title { get; }
    }
}
