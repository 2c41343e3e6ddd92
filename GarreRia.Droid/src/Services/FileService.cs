/*
 * Implements IFileService over plain files in the platform's Personal special folder. Each method
 * joins the given name to that folder with Path.Combine. Existence checks, listing and deletion
 * run synchronously and return already-completed tasks, while writing and reading use the stream
 * async APIs. GetFilesAsync returns only file names, and these can be passed back to the other
 * methods.
 */
using System.IO;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using GarreRia.Services;

namespace GarreRia.Droid.Services
{
    public class FileService : IFileService
    {
        #region IFileService implementation

        public Task<bool> ExistsAsync(string filename)
        {
            var filePath = GetFilePath(filename);

            var exists = File.Exists(filePath);

            return Task.FromResult(exists);
            
        }

        public async Task WriteTextAsync(string filename, string text)
        {
            var filePath = GetFilePath(filename);

            // File.CreateText creates the file or overwrites an existing one; the text is never
            // appended.
            using (var writer = File.CreateText(filePath))
            {
                await writer.WriteAsync(text);
            }
        }

        public async Task<string> ReadTextAsync(string filename)
        {
            var filePath = GetFilePath(filename);

            // File.OpenText throws FileNotFoundException when the file does not exist, so call
            // ExistsAsync first if it may be missing.
            using (var reader = File.OpenText(filePath))
            {
                return await reader.ReadToEndAsync();
            }
        }

        public Task<IEnumerable<string>> GetFilesAsync()
        {
            // The LINQ query is deferred, so the folder is actually read when the caller
            // enumerates the result, not when the task completes.
            var files = Directory
                .EnumerateFiles(GetDocsFolder())
                .Select(filepath => Path.GetFileName(filepath));

            return Task.FromResult(files);
        }

        public Task DeleteAsync(string filename)
        {
            // File.Delete does not throw when the file is already missing.
            File.Delete(GetFilePath(filename));
            return Task.FromResult(true);
        }

        #endregion

        #region Helpers

        private string GetDocsFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        private string GetFilePath(string filename)
        {
            return Path.Combine(GetDocsFolder(), filename);
        }

        #endregion
    }
}
