/*
 * Shows the about screen: the base activity inflates activity_about and tints the status bar. The
 * binding set applied here binds no view to AboutViewModel.
 */
namespace GarreRia.Droid.Activities
{
	using Android.App;
	using Android.Content.PM;
	using Android.OS;
	using GarreRia.ViewModels;
	using MvvmCross.Binding.BindingContext;

	[Activity(Theme = "@style/MyTheme.Fullscreen", ScreenOrientation = ScreenOrientation.Portrait)]
	public class AboutActivity : BaseActivity<AboutViewModel>
    {
		protected override int _ResourceId => Resource.Layout.activity_about;
		
		protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var bindingSet = this.CreateBindingSet<AboutActivity, AboutViewModel>();
            bindingSet.Apply();
        }
    }
}
