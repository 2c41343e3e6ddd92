/*
 * Flashes an odds display when its value moves. A list item view tints the text with an up or down
 * colour, blinks either the text or an arrow image beside it with a repeating fade, and on the
 * animation's end restores the normal colour and hides the arrow. The arrow bitmaps are decoded
 * once, on demand, from the current top activity's resources and shared by every item.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

using GarreRia.Models;
using GarreRia.ViewModels;

namespace GarreRia.Droid.ViewCells
{
	public class BaseListItemView : MvxListItemView
	{
		protected static Android.Graphics.Color _OddsNormalColor = Android.Graphics.Color.Rgb(0, 255, 255);
		protected static Android.Graphics.Color _OddsUpColor = Android.Graphics.Color.Rgb(255, 74, 74);
		protected static Android.Graphics.Color _OddsDownColor = Android.Graphics.Color.Rgb(44, 169, 87);

		protected static Android.Graphics.Bitmap _OddsUpImage;

		public static Android.Graphics.Bitmap OddsUpImage
		{
			get
			{
				// The bitmap is decoded only on first access, so that first access needs a current
				// top activity to be resolvable; later calls return the same static bitmap to all
				// instances.
				if (_OddsUpImage == null)
				{
					var current = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
					_OddsUpImage = Android.Graphics.BitmapFactory.DecodeResource(current.Activity.Resources, Resource.Drawable.MarQuotaUp);
				}
				return _OddsUpImage;
			}
		}

		private static Android.Graphics.Bitmap _OddsDownImage;

		public static Android.Graphics.Bitmap OddsDownImage
		{
			get
			{
				if (_OddsDownImage == null)
				{
					var current = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
					_OddsDownImage = Android.Graphics.BitmapFactory.DecodeResource(current.Activity.Resources, Resource.Drawable.MarQuotaDown);
				}
				return _OddsDownImage;
			}
		}

		public BaseListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
			: base(context, layoutInflaterHolder, dataContext, parent, templateId)
		{
		}

		public void UpdateOddsState(TextView oddsButton, OddsFloatState oddsState)
		{
			// None means the odds did not move, so the text keeps its present colour and nothing
			// blinks.
			if (oddsState == OddsFloatState.None)
				return;

			// Clearing any running blink first (its end handler fires on clear) keeps only the new
			// animation's end handler in charge of restoring the normal colour.
			oddsButton.ClearAnimation();
			oddsButton.SetTextColor(oddsState == OddsFloatState.Up ? _OddsUpColor : _OddsDownColor);
			var animation = CreateOpacityAnimation(5);
			animation.AnimationEnd += (sender, e) =>
			{
				oddsButton.SetTextColor(_OddsNormalColor);
			};
			oddsButton.StartAnimation(animation);
		}

		public void UpdateOddsState(TextView oddsButton, ImageView imgOddsState, OddsFloatState oddsState)
		{
			if (oddsState == OddsFloatState.None)
				return;

			// In this overload the arrow image blinks rather than the text, and the text keeps its
			// tint until the end handler resets it.
			imgOddsState.ClearAnimation();
			imgOddsState.Visibility = ViewStates.Visible;
			oddsButton.SetTextColor(oddsState == OddsFloatState.Up ? _OddsUpColor : _OddsDownColor);
			imgOddsState.SetImageBitmap(oddsState == OddsFloatState.Up ? OddsUpImage : OddsDownImage);
			var animation = CreateOpacityAnimation(5);
			animation.AnimationEnd += (sender, e) =>
			{
				oddsButton.SetTextColor(_OddsNormalColor);
				imgOddsState.Visibility = ViewStates.Gone;
			};
			imgOddsState.StartAnimation(animation);
		}

		/// <summary>
		/// The fade goes from opaque to transparent and reverses on each repeat. With time 5 the
		/// duration is 5 / 5 * 1000 = 1000 ms per pass, and RepeatCount 5 adds five passes to the
		/// first, so a blink lasts about six seconds.
		/// </summary>
		private Android.Views.Animations.AlphaAnimation CreateOpacityAnimation(float time)
		{
			var animation = new Android.Views.Animations.AlphaAnimation(1.0f, 0.0f);
			animation.Duration = (long)(time / 5 * 1000);
			animation.RepeatCount = 5;
			animation.RepeatMode = Android.Views.Animations.RepeatMode.Reverse;

			return animation;
		}
	}
}
