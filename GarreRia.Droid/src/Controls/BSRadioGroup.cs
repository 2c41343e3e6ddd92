/*
 * Extends radio-group exclusivity to radio buttons nested one level inside LinearLayout children.
 * When such a layout is added, each RadioButton already inside it gets a click handler. The
 * handler checks that button and then walks the group's direct children and their LinearLayout
 * children, unchecking every other RadioButton it finds. A button placed into a layout after the
 * layout joins the group gets no handler.
 */
using Android.Widget;
using Android.Content;
using Android.Util;
using Android.Views;

namespace GarreRia.Droid.Controls
{
    public class BSRadioGroup : RadioGroup
    {
        public BSRadioGroup(Context context) : base(context) { }

        public BSRadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            // The base add runs first, so the layout is already in the group before its buttons
            // are wired.
            base.AddView(child, index, @params);

            if (child is LinearLayout)
            {
                LinearLayout linearLayout = (LinearLayout)child;
                int count = ((LinearLayout)child).ChildCount;
                for (int i = 0; i < count; i++)
                {
                    var view = linearLayout.GetChildAt(i);
                    if (view is RadioButton)
                    {
                        RadioButton radioButton = (RadioButton)view;
                        // Checking is done by hand because RadioGroup only manages RadioButtons
                        // that are its direct children, not ones wrapped in a layout.
                        radioButton.Click += (sender, e) => {
                            radioButton.Checked = true;
                            CheckRadioButton(radioButton);
                        };
                    }
                }
            }
        }

        private void CheckRadioButton(RadioButton radioButton)
        {
            int count = this.ChildCount;
            for (int i = 0; i < count; i++)
            {
                var view = this.GetChildAt(i);
                if (view is RadioButton)
                {
                    if (view != radioButton)
                    {
                        ((RadioButton)view).Checked = false;
                    }
                }
                else if (view is LinearLayout)
                {
                    // Only one level of nesting is searched; buttons deeper inside a nested layout
                    // are left as they are.
                    int _count = ((LinearLayout)view).ChildCount;
                    for (int j = 0; j < _count; j++)
                    {
                        var _view = ((LinearLayout)view).GetChildAt(j);
                        if (_view is RadioButton && _view != radioButton)
                        {
                            ((RadioButton)_view).Checked = false;
                        }
                    }
                }
            }
        }
    }
}
