/*
 * Spinner that re-declares ItemsSource only so it can carry MvvmCross's MvxSetToNullAfterBinding
 * attribute. Reads and writes go straight to the base property.
 */
using Android.Content;
using Android.Util;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.Droid.Views;
using System.Collections;

namespace GarreRia.Droid.Controls
{
	public class CustomMvxSpinner : MvxSpinner
	{
		public CustomMvxSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		[MvxSetToNullAfterBinding]
		public new IEnumerable ItemsSource
		{
            get
            {
				return base.ItemsSource;
			}
            set
            {
				base.ItemsSource = value;
			}
		}
	}
}
