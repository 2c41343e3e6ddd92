/*
 * Shows a mixed list of betting-odds view models, each with its own cell class and layout.
 * GetItemViewType turns a row's view model type, and for some types its Items count, into one of
 * 38 view types. GetView maps the same cases to a template id for the base GetView, which calls
 * CreateBindableView to build a cell by view model type. The first two methods must stay in step,
 * because the list recycles a convert view only into a row of the same view type.
 */
using Android.Content;
using Android.Database;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using GarreRia.ViewModels;
using GarreRia.Droid.ViewCells;

namespace GarreRia.Droid
{
    public class MoreOddsBetListAdapter : MvxAdapter
    {
        public MoreOddsBetListAdapter(Context context) : base(context)
        {
        }

        public MoreOddsBetListAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        /// <summary>
        /// Must cover every value GetItemViewType can return, 0 through 37, with 37 as the
        /// fallback.
        /// </summary>
        public override int ViewTypeCount => 38;

        /// <summary>
        /// The first matching type check wins. Handicap, over/under and proposition rows also split
        /// on Items.Count, since each count has its own layout. Type numbers run in blocks: 0–1
        /// single types, 2–9 handicap, 10–11, 12–19 over/under, 20–21, 22–34 proposition, 35–36
        /// correct score, 37 anything else.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var item = GetRawItem(position);

            if (item is Odds1x2ViewModel)
            {
                return 0;
            }
            else if (item is MoneyLineOddsViewModel)
            {
                return 1;
            }
            else if (item is HandicapOddsViewModel)
            {
                var odd = item as HandicapOddsViewModel ;
                // Handicap with 1 to 8 items maps to 2 to 9; a handicap with 3 items gives 4. Any
                // other count leaves the chain and reaches the fallback 37.
                if(odd.Items.Count == 1)
                {
                    return 2;
                }else if (odd.Items.Count == 2)
                {
                    return 3;
                }
                else if (odd.Items.Count == 3)
                {
                    return 4;
                }else if (odd.Items.Count == 4)
                {
                    return 5;
                }
                else if (odd.Items.Count == 5)
                {
                    return 6;
                }
                else if (odd.Items.Count == 6)
                {
                    return 7;
                }
                else if (odd.Items.Count == 7)
                {
                    return 8;
                }
                else if (odd.Items.Count == 8)
                {
                    return 9;
                }


            }
            else if (item is OddEvenOddsViewModel)
            {
                return 10;
            }
            else if (item is TotalGoalOddsViewModel)
            {
                return 11;
            }
            else if (item is OverUnderOddsViewModel)
            {
                // Over/under with 1 to 8 items maps to 12 to 19; 5 items gives 16. Other counts
                // end at 37.
                var odd = item as OverUnderOddsViewModel;
                if (odd.Items.Count == 1)
                {
                    return 12;
                }
                else if (odd.Items.Count == 2)
                {
                    return 13;
                }
                else if (odd.Items.Count == 3)
                {
                    return 14;
                }
                else if (odd.Items.Count == 4)
                {
                    return 15;
                }
                else if (odd.Items.Count == 5)
                {
                    return 16;
                }
                else if (odd.Items.Count == 6)
                {
                    return 17;
                }
                else if (odd.Items.Count == 7)
                {
                    return 18;
                }
                else if (odd.Items.Count == 8)
                {
                    return 19;
                }
                

            }
            else if (item is HalfAndFullTimeOddsViewModel)
            {
                return 20;
            }
            else if (item is ScoreTeamOddsViewModel)
            {
                return 21;
            }else if(item is PropositionOddsViewModel)
            {
                // Proposition with 1 to 13 items maps to 22 to 34; 13 items gives 34. Other
                // counts, including 0, end at 37.
                var odd = item as PropositionOddsViewModel;
                if (odd.Items.Count == 1)
                {
                    return 22;
                }
                else if (odd.Items.Count == 2)
                {
                    return 23;
                }
                else if (odd.Items.Count == 3)
                {
                    return 24;
                }
                else if (odd.Items.Count == 4)
                {
                    return 25;
                }else if (odd.Items.Count == 5)
                {
                    return 26;
                }
                else if (odd.Items.Count == 6)
                {
                    return 27;
                }
                else if (odd.Items.Count == 7)
                {
                    return 28;
                }
                else if (odd.Items.Count == 8)
                {
                    return 29;
                }
                else if (odd.Items.Count == 9)
                {
                    return 30;
                }
                else if (odd.Items.Count == 10)
                {
                    return 31;
                }
                else if (odd.Items.Count == 11)
                {
                    return 32;
                }
                else if (odd.Items.Count == 12)
                {
                    return 33;
                }
                else if (odd.Items.Count == 13)
                {
                    return 34;
                }
            }else if(item is CorrectScoreOddsViewModel)
            {
                // Correct score has layouts for only two sizes: 6 items gives 35 and 10 items
                // gives 36. Any other size becomes 37.
                var odd = item as CorrectScoreOddsViewModel;
                if(odd.Items.Count == 6)
                {
                    return 35;
                }
                else if (odd.Items.Count == 10)
                {
                    return 36;
                }
            }
            // Shared fallback for unknown view model types and for counts with no layout.
            // GetView's final line sends the same cases to its fallback template.
            return 37;
        }

        /// <summary>
        /// Mirrors GetItemViewType case by case, with the same checks in the same order. Each view
        /// type thus always gets the same template id, and recycled views keep matching their
        /// layout.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var source = GetRawItem(position);
            if (source is Odds1x2ViewModel)
            {
                // The four-argument GetView overload comes from MvxAdapter and takes the chosen
                // template id as its last argument.
                return GetView(position, convertView, parent, 2130903189);
            }
            else if (source is MoneyLineOddsViewModel)
            {
                return GetView(position, convertView, parent, 2130903167);
            }
            else if (source is HandicapOddsViewModel)
            {
                // One handicap template id per item count 1 to 8, lining up with view types 2 to
                // 9. A count outside that range drops to the fallback below.
                var odd = source as HandicapOddsViewModel;
                if (odd.Items.Count == 1)
                {
                    return GetView(position, convertView, parent, 2130903118);
                }
                else if (odd.Items.Count == 2)
                {
                    return GetView(position, convertView, parent, 2130903119);
                }
                else if (odd.Items.Count == 3)
                {
                    return GetView(position, convertView, parent, 2130903120);
                }
                else if (odd.Items.Count == 4)
                {
                    return GetView(position, convertView, parent, 2130903121);
                }
                else if (odd.Items.Count == 5)
                {
                    return GetView(position, convertView, parent, 2130903122);
                }
                else if (odd.Items.Count == 6)
                {
                    return GetView(position, convertView, parent, 2130903123);
                }
                else if (odd.Items.Count == 7)
                {
                    return GetView(position, convertView, parent, 2130903124);
                }
                else if (odd.Items.Count == 8)
                {
                    return GetView(position, convertView, parent, 2130903125);
                }
                

            }
            else if (source is OddEvenOddsViewModel)
            {

                return GetView(position, convertView, parent, 2130903188);

            }
            else if (source is TotalGoalOddsViewModel)
            {
                return GetView(position, convertView, parent, 2130903251);

            }
            else if (source is OverUnderOddsViewModel)
            {
                // One over/under template per item count 1 to 8, lining up with view types 12 to
                // 19.
                var odd = source as OverUnderOddsViewModel;
                if (odd.Items.Count == 1)
                {
                    return GetView(position, convertView, parent, 2130903194);
                }
                else if (odd.Items.Count == 2)
                {
                    return GetView(position, convertView, parent, 2130903195);
                }
                else if (odd.Items.Count == 3)
                {
                    return GetView(position, convertView, parent, 2130903196);
                }
                else if (odd.Items.Count == 4)
                {
                    return GetView(position, convertView, parent, 2130903197);
                }
                else if (odd.Items.Count == 5)
                {
                    return GetView(position, convertView, parent, 2130903198);
                }
                else if (odd.Items.Count == 6)
                {
                    return GetView(position, convertView, parent, 2130903199);
                }
                else if (odd.Items.Count == 7)
                {
                    return GetView(position, convertView, parent, 2130903200);
                }
                else if (odd.Items.Count == 8)
                {
                    return GetView(position, convertView, parent, 2130903201);
                }
                

            }
            else if (source is HalfAndFullTimeOddsViewModel)
            {
                return GetView(position, convertView, parent, 2130903117);
            }
            else if (source is ScoreTeamOddsViewModel)
            {
                return GetView(position, convertView, parent, 2130903110);
            }
            else if (source is PropositionOddsViewModel)
            {
                // One proposition template per item count 1 to 13, lining up with view types 22 to
                // 34; the ids are not in count order, so each branch must be matched on its own.
                var odd = source as PropositionOddsViewModel;
                if (odd.Items.Count == 1)
                {
                    return GetView(position, convertView, parent, 2130903215);
                }
                else if (odd.Items.Count == 2)
                {
                    return GetView(position, convertView, parent, 2130903216);
                }
                else if (odd.Items.Count == 3)
                {
                    return GetView(position, convertView, parent, 2130903220);
                }
                else if (odd.Items.Count == 4)
                {
                    return GetView(position, convertView, parent, 2130903221);
                }
                else if (odd.Items.Count == 5)
                {
                    return GetView(position, convertView, parent, 2130903222);
                }
                else if (odd.Items.Count == 6)
                {
                    return GetView(position, convertView, parent, 2130903223);
                }
                else if (odd.Items.Count == 7)
                {
                    return GetView(position, convertView, parent, 2130903224);
                }
                else if (odd.Items.Count == 8)
                {
                    return GetView(position, convertView, parent, 2130903225);
                }
                else if (odd.Items.Count == 9)
                {
                    return GetView(position, convertView, parent, 2130903226);
                }
                else if (odd.Items.Count == 10)
                {
                    return GetView(position, convertView, parent, 2130903227);
                }
                else if (odd.Items.Count == 11)
                {
                    return GetView(position, convertView, parent, 2130903217);
                }
                else if (odd.Items.Count == 12)
                {
                    return GetView(position, convertView, parent, 2130903218);
                }
                else if (odd.Items.Count == 13)
                {
                    return GetView(position, convertView, parent, 2130903219);
                }
            }
            else if (source is CorrectScoreOddsViewModel)
            {
                // Correct score uses one template for 6 items and one for 10, the same split as
                // view types 35 and 36.
                var odd = source as CorrectScoreOddsViewModel;
                if (odd.Items.Count == 6)
                {
                    return GetView(position, convertView, parent, 2130903087);
                }else if (odd.Items.Count == 10)
                {
                    return GetView(position, convertView, parent, 2130903088);
                }
            }
            // Fallback template for view type 37. It is rendered by the base cell from
            // CreateBindableView unless the data context still matches one of the known types
            // there.
            return GetView(position, convertView, parent, 2130903138);
        }

        /// <summary>
        /// Picks the cell class by data context type only. Handicap, over/under and proposition
        /// rows share one cell class across all item counts, and the template id passed in carries
        /// the layout difference.
        /// </summary>
        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            if (dataContext is Odds1x2ViewModel)
            {
                return new Odds1x2ListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            }
            else if (dataContext is MoneyLineOddsViewModel)
            {
                return new MoneyLineOddsListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            }
            else if (dataContext is HandicapOddsViewModel)
            {
                return new HandicapOddsListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            }
            else if (dataContext is OddEvenOddsViewModel)
            {

                return new OddEvenOddsListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);

            }
            else if (dataContext is TotalGoalOddsViewModel)
            {
                return new TotalGoalOddsListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);

            }
            else if (dataContext is OverUnderOddsViewModel)
            {
                return new OverUnderOddsListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);

            }
            else if (dataContext is HalfAndFullTimeOddsViewModel)
            {
                // The class name below is spelled as it is declared in the cell code and must stay
                // as is.
                return new HalfAndFullTimeOddsLisItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            }
            else if (dataContext is ScoreTeamOddsViewModel)
            {
                return new FirstOrLastScoreTeamOddsListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            }else if (dataContext is PropositionOddsViewModel)
            {
                return new PropositionOddsListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            }else if (dataContext is CorrectScoreOddsViewModel)
            {
                return new CorrectScoreOddsListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            }


            // Types not matched above, such as the fallback rows, get the default MvxAdapter cell.
            return base.CreateBindableView(dataContext, parent, templateId);
        }
    }
}
