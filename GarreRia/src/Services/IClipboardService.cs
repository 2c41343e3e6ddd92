/*
 * Contract for copying a text string to the system clipboard.
 */
namespace GarreRia.Services
{
	public interface IClipboardService
	{
		void CopyToClipboard(string text);
	}
}
