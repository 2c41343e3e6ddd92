// Stand-in namespaces of MvvmCross 5.1 that GarreRia imports but takes nothing from: one empty type each, so that the `using` compiles.
namespace MvvmCross.Platform.Trace
{
    /// <summary>Placeholder: the namespace is imported (Tools.cs) but nothing is used from it.</summary>
    public static class MvxTraceNamespacePlaceholder
    {
    }
}

namespace MvvmCross.Platform.UI
{
    /// <summary>Placeholder: the namespace is imported but nothing is used from it.</summary>
    public static class MvxUINamespacePlaceholder
    {
    }
}

namespace MvvmCross.Platform.WeakSubscription
{
    /// <summary>Placeholder: the namespace is imported but nothing is used from it.</summary>
    public static class MvxWeakSubscriptionNamespacePlaceholder
    {
    }
}
