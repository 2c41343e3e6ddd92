// Working replacement of MvvmCross 5.1's property injector for building GarreRia off-device: only the type and its constructor are used.
namespace MvvmCross.Platform.IoC
{
    /// <summary>
    /// Kept for the linker helper, which constructs it; the container injects by constructor only.
    /// </summary>
    public class MvxPropertyInjector
    {
    }
}
