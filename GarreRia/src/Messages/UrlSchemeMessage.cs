using MvvmCross.Plugins.Messenger;

namespace GarreRia.Messages
{
    /// <summary>
    /// Deep link into the app carrying the member's token and name for a login from the bet app.
    /// </summary>
    public class UrlSchemeMessage : MvxMessage
    {
        public string Token { get; set; }
        public string MemberName { get; set; }

        public UrlSchemeMessage(object sender) : base(sender)
        {
        }
    }
}
