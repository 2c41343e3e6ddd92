/*
 * Extends a bank entry with the member's own account fields and delete commands.
 */
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;

namespace GarreRia.Models
{
	public class MemberBankModel : BankModel
	{
		// Universal properties
		[JsonProperty("bankid")]
		public int BankId { get; set; }

		[JsonProperty("accountname")]
		public string AccountName { get; set; }

		[JsonProperty("accountno")]
		public string AccountNumber { get; set; }

		[JsonProperty("bankaddress")]
		public string BankAddress { get; set; }

		// iOS and WP command

		public IMvxCommand DeleteItemCommand { get; set; }

		// Android command

		ICommand _AndroidDeleteItemCommand;
		/// <summary>
		/// Created once on first read, it forwards to DeleteItemCommand with this item as the
		/// argument, and does nothing while DeleteItemCommand is null.
		/// </summary>
		public ICommand AndroidDeleteItemCommand
		{
			get
			{
				return _AndroidDeleteItemCommand ??
						(_AndroidDeleteItemCommand = new MvxCommand(() => DeleteItemCommand?.Execute(this)));
			}
		}
	}
}
