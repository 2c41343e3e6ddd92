/*
 * Hosts the message-writing screen, and its only code binding shows the base class's progress
 * overlay while MessageWriteViewModel reports IsBusy.
 */
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V7.RecyclerView;
using GarreRia.ViewModels;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform;
using Android.OS;
using MvvmCross.Binding.BindingContext;
using SeldeDor.Droid;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.Fragments
{
    /// <summary>
    /// Registers a fixed Java-side class name so Android can refer to the fragment by that name.
    /// </summary>
    [Android.Runtime.Register("seldedor.droid.fragments.MessageWriteFragment")]
    public class MessageWriteFragment : BaseFragment<MessageWriteViewModel>
    {
        #region Override methods

        protected override int _FragmentId
        {
            get
            {
                // This is the layout resource id exposed to the base class, and the view returned
                // below comes from base.OnCreateView.
                return Resource.Layout.MessageWriteFragment;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);


            var set = this.CreateBindingSet<MessageWriteFragment, MessageWriteViewModel>();
            
            set.Bind(_BindableProgress).For(x => x.Visible).To(vm => vm.IsBusy);

            set.Apply();

            return view;
        }



        #endregion Override methods
    }

}
