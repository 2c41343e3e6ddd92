/*
 * Contract for async file operations on named files: checking existence, reading, writing, listing
 * and deleting.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarreRia.Services
{
	public interface IFileService
	{
		Task<bool> ExistsAsync(string filename);
		Task WriteTextAsync(string filename, string text);
		Task<string> ReadTextAsync(string filename);
		Task<IEnumerable<string>> GetFilesAsync();
		Task DeleteAsync(string filename);
	}
}
