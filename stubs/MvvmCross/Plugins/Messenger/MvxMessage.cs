// Working replacement of MvvmCross 5.1's messenger message base for building and running GarreRia off-device.
namespace MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
        }
    }
}
