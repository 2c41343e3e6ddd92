/*
 * Shows the pick-by-pick details of a parlay statement. Initialize stores the navigation
 * parameter, a list of StatementBetViewModel rows, in Items, and SetProperty raises the change for
 * bindings. The title is fixed in the constructor.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GarreRia.Methods;
using Newtonsoft.Json.Linq;
using MvvmCross.Platform;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
    public class ParlayStatementDetailViewModel : BaseViewModel<List<StatementBetViewModel>>
    {
        public ParlayStatementDetailViewModel()
        {
            this.Title = "串关详情";
        }

        /// <summary>
        /// Sets Items on a thread-pool thread, so the property change is raised off the main
        /// thread.
        /// </summary>
        public override Task Initialize(List<StatementBetViewModel> parameter)
        {
            return Task.Run(() => 
            {
                 this.Items = parameter;
            });
        }

        private List<StatementBetViewModel> _Items;
        public List<StatementBetViewModel> Items
        {
            get { return this._Items; }
            set
            {
                this.SetProperty(ref this._Items, value);
            }
        }
    }
}
