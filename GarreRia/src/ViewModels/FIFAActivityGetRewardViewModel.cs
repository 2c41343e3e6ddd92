/*
 * Holds a message string for a view, exposing it as a property whose writes go through the base
 * class's SetProperty.
 */
using MvvmCross.Core.ViewModels;
using System.Net.Http;
using Newtonsoft.Json;

namespace GarreRia.ViewModels
{
    public class FIFAActivityGetRewardViewModel : BaseViewModel
    {
        private string _Message;
        public FIFAActivityGetRewardViewModel(string message)
        {
            // Assigns through the property rather than the field, so the initial value also takes
            // the SetProperty path.
            this.Message = message;
        }

        public string Message
        {
            get
            {
                return _Message;
            }

            set
            {
                SetProperty(ref _Message, value);
            }
        }

    }


}
