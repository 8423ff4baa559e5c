// Stands in for Xamarin.Essentials.FileSystem: app package files are the files next to the
// app's output (AppContext.BaseDirectory).
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static Task<Stream> OpenAppPackageFileAsync(string filename)
        {
            if (filename == null)
            {
                throw new ArgumentNullException(nameof(filename));
            }

            string path = Path.Combine(AppContext.BaseDirectory, filename.Replace('\\', Path.DirectorySeparatorChar));
            if (!File.Exists(path))
            {
                return Task.FromException<Stream>(new FileNotFoundException(
                    $"App package file not found: {filename}", path));
            }

            return Task.FromResult<Stream>(File.OpenRead(path));
        }
    }
}
