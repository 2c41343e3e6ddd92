/*
 * Holds the item list and the selection command for a pop-up toolbar menu; it builds neither
 * itself, so both must be set from outside or by a subclass.
 */
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
    public class MenuPopToolbarViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Writing this protected field directly skips the change notification that the
        /// MenuToolItems setter raises.
        /// </summary>
        protected  List<MenuToolItemModel> _MenuToolItems;

        #endregion

        #region Constructor

        public IMvxCommand MenuItemSelectedCommand { get; set; }

        public List<MenuToolItemModel> MenuToolItems
        {
            get { return _MenuToolItems; }
            set { SetProperty(ref _MenuToolItems,value); }
        }
       
        #endregion
    }
}
