/*
 * Carries the package, version and description of an available app update, together with its
 * update, download and customer links.
 */
namespace GarreRia.Models
{
	public class UpdateVersionModel
	{
		public string PackageName { get; set; }
		public string VersionName { get; set; }
		public string VersionCode { get; set; }
		public string Description { get; set; }
		public string UpdateURL { get; set; }
		public string DowloadURL { get; set; }
		public string CustomerURL { get; set; }
	}
}
