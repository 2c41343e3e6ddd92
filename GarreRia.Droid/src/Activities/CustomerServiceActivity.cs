namespace GarreRia.Droid.Activities
{
	using Android.App;
	using Android.Content.PM;
	using Android.OS;
	using GarreRia.ViewModels;
	using MvvmCross.Binding.BindingContext;

	/// <summary>
	/// Customer service, opened from Home; its button opens the service page in the browser.
	/// </summary>
	[Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class CustomerServiceActivity : BaseActivity<CustomerServiceViewModel>
	{
		protected override int _ResourceId => Resource.Layout.activity_customer_service;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			var bindingSet = this.CreateBindingSet<CustomerServiceActivity, CustomerServiceViewModel>();
			bindingSet.Apply();
		}
	}
}
