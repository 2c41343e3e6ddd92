/*
 * Holds one selectable competition entry for the picker: an Id and Name that are set once, plus
 * IsSelected, which raises change notifications through SetProperty so bound checkmarks update.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.IoC;
using GarreRia.Models;
using System;
using GarreRia.Methods;
using GarreRia.Services;
using Newtonsoft.Json.Linq;
using MvvmCross.Plugins.Messenger;

namespace GarreRia.ViewModels
{
	public class CompletitionItemViewModel : MvxNotifyPropertyChanged
	{
		public Int32 Id { get; set; }
		public String Name { get; set; }
		private Boolean _IsSelected;
		public Boolean IsSelected
		{
			get => _IsSelected;
			set => SetProperty(ref _IsSelected, value);
		}
	}
}
