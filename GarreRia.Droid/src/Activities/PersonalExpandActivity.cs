/*
 * Shows the personal expand screen: the base activity inflates activity_personal_expand and tints
 * the status bar. The binding set applied here binds no view to PersonalExpandViewModel.
 */
namespace GarreRia.Droid.Activities
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using GarreRia.ViewModels;
    using MvvmCross.Binding.BindingContext;

    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class PersonalExpandActivity : BaseActivity<PersonalExpandViewModel>
    {
		protected override int _ResourceId => Resource.Layout.activity_personal_expand;
		
		protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var bindingSet = this.CreateBindingSet<PersonalExpandActivity, PersonalExpandViewModel>();
            bindingSet.Apply();
        }
    }
}
