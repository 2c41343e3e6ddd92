/*
 * Declares an empty view model that derives from BaseViewModel and adds only a parameterless
 * constructor of its own.
 */
using GarreRia.Helpers;
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Messages;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace GarreRia.ViewModels
{
    public class BettingResultViewModel : BaseViewModel
    {
              
        public BettingResultViewModel()
        {

        }
    }
}
