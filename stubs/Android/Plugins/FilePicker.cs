// Stand-in for Xamarin.Plugin.FilePicker (not served by the registry), called members only: a
// pick waits for the user to name a file; its bytes, name and path are read from disk.
using System.IO;
using System.Threading.Tasks;
using Plugin.FilePicker.Abstractions;
using StandIn;

namespace Plugin.FilePicker.Abstractions
{
    public class FileData
    {
        public byte[] DataArray { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
    }

    public interface IFilePicker
    {
        Task<FileData> PickFile();
    }
}

namespace Plugin.FilePicker
{
    public static class CrossFilePicker
    {
        public static IFilePicker Current { get; } = new FilePickerImplementation();

        class FilePickerImplementation : IFilePicker
        {
            /// <summary>Null when the user cancels (gives no path).</summary>
            public async Task<FileData> PickFile()
            {
                var path = await Screen.Ask("file pick");
                if (string.IsNullOrEmpty(path))
                    return null;
                return new FileData { DataArray = File.ReadAllBytes(path), FileName = Path.GetFileName(path), FilePath = path };
            }
        }
    }
}
