/*
 * Holds methods that are never meant to run. Each one reads, writes, subscribes to or constructs
 * framework members, so the Xamarin linker sees them used and keeps them for MvvmCross's
 * reflection-based binding. Every Include overload names one control, interface or framework type,
 * and its body only has to compile.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Reflection;
using Android.App;
using Android.Views;
using Android.Widget;
using MvvmCross.Platform.IoC;
using MvvmCross.Binding.Droid.Target;
 
namespace GarreRia.Droid
{
	/// <summary>
	/// Do not reference this class anywhere in your code!!! It is only to force the compiler to include the 
	/// Assembly it lives in.
	/// </summary>
	public class LinkerPleaseInclude
	{
		public void Include(Button button)
		{
			// Subscribing to Click and both reading and writing Text keeps the event and both
			// property accessors; the same pattern repeats for the other controls.
			button.Click += (s, e) => {
				button.Text = button.Text + "";
			};
		}
	 
		public void Include(CheckBox checkBox)
		{
			checkBox.CheckedChange += (sender, args) => {
				checkBox.Checked = !checkBox.Checked;
			};
		}
	 
		public void Include(Switch @switch)
		{
			@switch.CheckedChange += (sender, args) => {
				@switch.Checked = !@switch.Checked;
			};
		}
		
		public void Include(View view)
		{
			view.Click += (s, e) => {
				view.ContentDescription = view.ContentDescription + "";
			};
		}
	 
		public void Include(TextView text)
		{
			text.AfterTextChanged += (sender, args) => {
				text.Text = text.Text + "";
			};
			// Hint is also touched outside the handler, keeping its getter and setter.
			text.Hint = text.Hint + "";
		}
		
		public void Include(CheckedTextView text)
		{
			text.AfterTextChanged += (sender, args) => {
				text.Text = text.Text + "";
			};
			text.Hint = text.Hint + "";
		}
	 
		public void Include(CompoundButton cb) {
			cb.CheckedChange += (sender, args) => { cb.Checked = !cb.Checked; };
		}
		
		public void Include(SeekBar sb) {
			sb.ProgressChanged += (object sender, SeekBar.ProgressChangedEventArgs args) => {
				sb.Progress = sb.Progress + 1;
			};
		}
	 
		public void Include(RadioGroup radioGroup) {
			radioGroup.CheckedChange += (sender, args) => { radioGroup.Check(args.CheckedId); };
		}
	 
		public void Include(RadioButton radioButton) {
			radioButton.CheckedChange += (sender, args) => { radioButton.Checked = args.IsChecked; };
		}
	 
		public void Include(RatingBar ratingBar) {
			ratingBar.RatingBarChange += (sender, args) => { ratingBar.Rating = 0 + ratingBar.Rating; };
		}
			
		public void Include(Activity act)
		{
			act.Title = act.Title + "";
		}
		
		public void Include(INotifyCollectionChanged changed)
		{
			changed.CollectionChanged += (s, e) => {
	            // Reading every event-args property keeps them for collection-change bindings; the
	            // string is never used.
	            string str = "" + e.Action + e.NewItems
	                + e.NewStartingIndex + e.OldItems + e.OldStartingIndex;
			};
		}
		
		public void Include(ICommand command)
		{
			// Touches CanExecuteChanged, CanExecute and Execute, the members a command binding
			// relies on.
			command.CanExecuteChanged += (s, e) => { if (command.CanExecute(null)) command.Execute(null); };
		}
		
		public void Include(MvxPropertyInjector injector)
		{
			// Assigning to the parameter only serves to reference the parameterless constructor so
			// it is kept.
			injector = new MvxPropertyInjector();
		}
		
		public void Include(INotifyPropertyChanged changed)
		{
			changed.PropertyChanged += (sender, e) => {
	            var test = ""+e.PropertyName;
	        };
		}
		
		public void Include(MvxCompoundButtonCheckedTargetBinding context)
		{
			context.Dispose();
			// Null arguments are acceptable because this code never runs; it only has to reference
			// the constructor and Dispose.
			var c = new MvxCompoundButtonCheckedTargetBinding(null, null);
			c.Dispose();
		}
		
		public void Include(MvvmCross.Binding.BindingContext.MvxTaskBasedBindingContext context)
		{
			context.Dispose();
			var c = new MvvmCross.Binding.BindingContext.MvxTaskBasedBindingContext();
			c.Dispose();
		}
		
		public void Include(MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView context)
		{
			context.Dispose();
			var c = new MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView(null, null);
			c.Dispose();
		}

	    public void Include(MvvmCross.Core.Navigation.MvxNavigationService service, MvvmCross.Core.ViewModels.IMvxViewModelLoader loader)
	    {
	        // References the constructor that takes a loader, so the navigation service can still
	        // be constructed at runtime.
	        service = new MvvmCross.Core.Navigation.MvxNavigationService(null, loader);
	    }

	}
}
