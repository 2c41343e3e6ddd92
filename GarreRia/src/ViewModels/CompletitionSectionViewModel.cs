/*
 * Groups competition entries under a section name for the picker; IsCollapsed and Items notify
 * bindings when they are replaced, but changes made inside the Items list itself raise nothing.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.IoC;
using GarreRia.Models;
using System;
using System.Collections.Generic;
using GarreRia.Methods;
using GarreRia.Services;
using Newtonsoft.Json.Linq;
using MvvmCross.Plugins.Messenger;

namespace GarreRia.ViewModels
{
	public class CompletitionSectionViewModel : MvxNotifyPropertyChanged
	{
		public String Name { get; set; }

		public Boolean IsCollapsed
		{
			get => _IsCollapsed;
			set => SetProperty(ref _IsCollapsed, value);
		}
		/// <summary>
		/// Sections start collapsed.
		/// </summary>
		private Boolean _IsCollapsed = true;

		public List<CompletitionItemViewModel> Items
		{
			get => _Items;
			set => SetProperty(ref _Items, value);
		}
		private List<CompletitionItemViewModel> _Items;

	}
}
