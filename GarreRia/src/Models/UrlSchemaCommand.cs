/*
 * Holds a token and a member name as plain settable strings.
 */
namespace GarreRia.Models
{
	public class UrlSchemaCommand
	{
		public string Token { get; set; }
		public string MemberName { get; set; }
	}
}
