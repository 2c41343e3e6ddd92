/*
 * Groups a user's name, password and gesture password with on/off preferences and a string list
 * named CollectionList, all as plain settable properties.
 */
using System.Collections.Generic;

namespace GarreRia.Models
{
	public class UserInformation
	{
		public string UserName { get; set; }
		public string Password { get; set; }
		public string GesturePassword { get; set; }
		public bool IsFingerPrintEnable { get; set; }
		public bool IsLiveVideoEnable { get; set; }
		public bool IsSavePassword { get; set; }
		public bool IsSportProxyEnable { get; set; }
		public List<string> CollectionList { get; set; }
	}
}
