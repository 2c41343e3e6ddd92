using MvvmCross.Plugins.Messenger;

namespace GarreRia.Messages
{
    /// <summary>
    /// App-wide event; subscribers act on MessageType.
    /// </summary>
    public class LocationMessage : MvxMessage
    {
        public MessageEnum MessageType { get; set; }

        public LocationMessage(object sender) : base(sender)
        {
        }
    }
}
