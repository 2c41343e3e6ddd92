// Stand-in namespaces of MvvmCross 5.1's Android layers that GarreRia imports but takes nothing from: one empty type each, so that the `using` compiles.
namespace MvvmCross.Droid.Shared.Attributes
{
    /// <summary>Placeholder: the namespace is imported but nothing is used from it.</summary>
    public static class MvxDroidSharedAttributesNamespacePlaceholder
    {
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    /// <summary>Placeholder: the namespace is imported but nothing is used from it.</summary>
    public static class MvxAppCompatNamespacePlaceholder
    {
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat.Widget
{
    /// <summary>Placeholder: the namespace is imported but nothing is used from it.</summary>
    public static class MvxAppCompatWidgetNamespacePlaceholder
    {
    }
}
