// Working replacement of MvvmCross 5.1's data consumer interface for building and running GarreRia off-device.
namespace MvvmCross.Platform.Core
{
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }
}
