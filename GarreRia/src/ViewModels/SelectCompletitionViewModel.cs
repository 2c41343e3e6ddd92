/*
 * Runs the competition picker for an odds page. LoadDataCommand fetches competitions for the
 * page's programme, sports, page type and bet type through the network service, then builds
 * sections of selectable items. It preselects the items whose ids were in the page model's
 * CompetitionIds. The user toggles items or selects all of them. ExitCommand then reports the
 * chosen ids back through the callback given to the constructor, or sends null when the choice
 * amounts to no filter.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.IoC;
using GarreRia.Models;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using GarreRia.Methods;
using GarreRia.Services;
using Newtonsoft.Json.Linq;

namespace GarreRia.ViewModels
{
	public class SelectCompletitionViewModel : BaseViewModelWithStatus
	{
		public IMvxCommand ExitCommand { get; set; }
		public IMvxCommand LoadDataCommand { get; set; }
		public IMvxCommand SelectAllCommand { get; set; }
		public IMvxCommand ItemSelectedCommand { get; set; }

		private OddsUiBetType _UiBetType;
		private PageOddsModel _OddsModel;
		private List<Int32> _CompetitionIds;
		private Action<List<Int32>> _UpdateCompletitionIds;
		private readonly INetworkResetService _ResetService;

		public SelectCompletitionViewModel(OddsUiBetType uiBetType, PageOddsModel oddsModel, INetworkResetService resetService, Action<List<Int32>> updateCompletitionIds)
		{
			_UiBetType = uiBetType;
			_OddsModel = oddsModel;
			_ResetService = resetService;
			_UpdateCompletitionIds = updateCompletitionIds;

			ExitCommand = new MvxCommand(ExecuteExitCommand);
			LoadDataCommand = new MvxAsyncCommand(ExecuteLoadDataCommand);
			SelectAllCommand = new MvxCommand(ExecuteSelectAllCommand);
			ItemSelectedCommand = new MvxCommand<CompletitionItemViewModel>(ExecuteItemSelectedCommand);

			// The page's ids are copied so that changes to this list stay local; when there are
			// none, every item starts unselected.
			if (_OddsModel.CompetitionIds != null)
			{
				_CompetitionIds = new List<Int32>(_OddsModel.CompetitionIds);
			}
		}

		/// <summary>
		/// notCheckedIds gathers the ids of the selected items. Only a partial selection is passed
		/// on: with 3 of 5 selected the callback gets those 3 ids, while 0 or 5 selected both send
		/// null.
		/// </summary>
		private void ExecuteExitCommand()
		{
			var notCheckedIds = new List<Int32>();
			var totalCount = 0;
			foreach (var sectionItem in SectionItems)
			{
				foreach (var item in sectionItem.Items)
				{
					totalCount += 1;
					if (item.IsSelected)
					{ notCheckedIds.Add(item.Id); }
				}
			}

			if (notCheckedIds.Count > 0 && notCheckedIds.Count != totalCount)
			{
				_UpdateCompletitionIds?.Invoke(notCheckedIds);
			}
			else
			{
				_UpdateCompletitionIds?.Invoke(null);
			}
		}

		private void ExecuteSelectAllCommand()
		{
			foreach (var sectionItem in SectionItems)
			{
				foreach (var item in sectionItem.Items)
				{
					item.IsSelected = true;
				}
			}
		}

		private void ExecuteItemSelectedCommand(CompletitionItemViewModel model)
		{
			model.IsSelected = !model.IsSelected;
		}

		private async Task ExecuteLoadDataCommand()
		{
			Status = StatusEnum.Loading;

			var method = new GetSportCompetitionsMethod
			{
				ProgrammeId = (Int32)_OddsModel.ProgrammeId,
				DateIndex = "null",
				SportIds = new List<Int32>(_OddsModel.SportIds),
				PageType = (Int32)_OddsModel.PageType,
				OddsUiBetType = PageOddsViewModel.NameOfUiBetType(_UiBetType),
			};

			IsBusy = true;
			// IsBusy covers only the network call; a null result is treated as a failed request.
			var result = await _ResetService.Execute<JObject>(method);
			IsBusy = false;

			if (result != null)
			{
				var jobject = result;
				// The menu title is the reply's s field followed by a fixed suffix.
				SportMenuTitle = $"{jobject["s"]}•菜单";

				var newCompletitions = new List<CompletitionSectionViewModel>();
				// A missing "gs" field is treated as an empty list of groups.
				foreach (JObject gameItem in jobject["gs"]?.ToObject<JArray>() ?? new JArray())
				{
					var groupName = gameItem["gn"]?.ToObject<String>();
					// A group with this fixed name gets an extra named section inserted just
					// before it, with no items.
					if (groupName == "奥地利")
					{
						var normalSection = new CompletitionSectionViewModel();
						normalSection.Name = "联赛A-Z";
						normalSection.Items = new List<CompletitionItemViewModel>();
						newCompletitions.Add(normalSection);
					}

					var section = new CompletitionSectionViewModel();
					section.Name = groupName;

					var items = new List<CompletitionItemViewModel>();
					var itemGroups = gameItem["fc"]?.ToObject<JArray>();
					// Groups with no fc array, or with an empty one, still appear as sections with
					// no items.
					if (itemGroups != null && itemGroups.Count > 0)
					{
						foreach (JObject itemGroup in itemGroups)
						{
							var item = new CompletitionItemViewModel();
							item.Id = itemGroup["id"].ToObject<Int32>();
							item.Name = itemGroup["nm"]?.ToObject<String>();
							items.Add(item);

							if (_CompetitionIds != null)
							{
								// Selection is restored from the ids the page was opened with;
								// ExecuteItemSelectedCommand and ExecuteSelectAllCommand change it
								// afterwards.
								item.IsSelected = _CompetitionIds.Contains(item.Id);
							}
						}
					}

					section.Items = items;
					newCompletitions.Add(section);
				}
				
				SectionItems = newCompletitions;
				// A reply with no groups gives Empty, not Error.
				Status = SectionItems != null && SectionItems.Count > 0 ? StatusEnum.Normal : StatusEnum.Empty;
			}
			else
			{
				Status = StatusEnum.Error;
			}
		}

		private List<CompletitionSectionViewModel> _SectionItems = new List<CompletitionSectionViewModel>();
		public List<CompletitionSectionViewModel> SectionItems
		{
			get => _SectionItems;
			set => SetProperty(ref _SectionItems, value);
		}

		private String _SportMenuTitle;
		public String SportMenuTitle
		{
			get => _SportMenuTitle;
			set => SetProperty(ref _SportMenuTitle, value);
		}
	}
}
