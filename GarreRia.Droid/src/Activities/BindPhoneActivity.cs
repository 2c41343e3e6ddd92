/*
 * Shows the phone binding screen through the base layout steps. It binds the base activity's
 * progress indicator to the view model's IsBusy flag, so the indicator is visible while the view
 * model is busy.
 */
namespace GarreRia.Droid.Activities
{
	using Android.App;
	using Android.Content.PM;
	using Android.OS;
	using GarreRia.ViewModels;
	using MvvmCross.Binding.BindingContext;

	[Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class BindPhoneActivity : BaseActivity<BindPhoneViewModel>
	{
		protected override int _ResourceId => Resource.Layout.activity_bind_phone;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			var bindingSet = this.CreateBindingSet<BindPhoneActivity, BindPhoneViewModel>();
			bindingSet.Bind(_BindableProgress)
					  .For(x => x.Visible)
					  .To(vm => vm.IsBusy);
			bindingSet.Apply();
		}

	}
}
