/*
 * Holds the four sport menus (in-play, parlay, today and early), each a list of SportMenuInfoModel
 * deserialised from short JSON keys, together with the menu version.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GarreRia.Models
{
	public class SportMenuModel
	{
		[JsonProperty("im")]
		public List<SportMenuInfoModel> InplaySportInfos { get; set; }

		[JsonProperty("pm")]
		public List<SportMenuInfoModel> ParlaySportInfos { get; set; }

		[JsonProperty("tm")]
		public List<SportMenuInfoModel> TodaySportInfos { get; set; }


		[JsonProperty("em")]
		public List<SportMenuInfoModel> EarlySportInfos { get; set; }
		// 获取菜单数据的时候还能获取菜单的版本号, 以便下次更新
		[JsonProperty("v")]
		public int Version { get; set; }


	}
}
