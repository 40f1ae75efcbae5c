/*
 * One share request as four settable strings, which IShare takes whole.
 */
namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public class ShareTextRequest
    {
        public string Title { get; set; }

        public string Subject { get; set; }

        public string Text { get; set; }

        public string Uri { get; set; }
    }
}
