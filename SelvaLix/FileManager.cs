/*
 * Maps bare file names to ".txt" paths in the platform document folder, always prefixed with
 * HEADER, and forwards save, load, move and delete to a platform IFileManager. GetSavePath builds
 * every path, while GetFiles and DeleteFiles skip it and delegate directly.
 */
using System;
using Xamarin.Forms;

namespace SelvaLix
{
    public static class SFileManager
    {
        /// <summary>
        /// Overwritten by each GetSavePath call, so it holds only the most recently built path.
        /// </summary>
        static string _savePath;
        public const string HEADER = "md@$";

        public static string GetSavePath(string filename)
        {
            _savePath = Common.GetDocumentPath();
            // Adds a slash only when one is missing, so "/docs" and "/docs/" both become "/docs/".
            if (!_savePath.EndsWith("/"))
            {
                _savePath += "/";
            }
            _savePath += filename + ".txt";
            return _savePath;
        }

        public static string[] GetFiles()
        {
            return Common.FileManager.GetFiles();
        }
        public static void DeleteFiles()
        {
            Common.FileManager.DeleteFiles();
        }

        public static void SaveTxt(string filename, string msg)
        {
            Common.FileManager.SaveFile(GetSavePath(HEADER + filename), msg);
        }

        public static string LoadTxt(string filename)
        {
            return Common.FileManager.LoadFile(GetSavePath(HEADER + filename));
        }

        public static void MoveTxt(string src, string dst)
        {
            // Both names get the same prefix and extension, so moving "a" to "b" moves md@$a.txt
            // to md@$b.txt.
            string szSource = GetSavePath(HEADER + src);
            string szDestination = GetSavePath(HEADER + dst);
            Common.FileManager.MoveFile(szSource, szDestination);
        }

        public static void DeleteTxt(string filename)
        {
            Common.FileManager.DeleteFile(GetSavePath(HEADER + filename));
        }
    }

    public static class Common
    {
        /// <summary>
        /// Resolved once when the type initializes; every call in both classes uses this single
        /// instance.
        /// </summary>
        public static IFileManager FileManager = DependencyService.Get<IFileManager>();

        public static string GetDocumentPath()
        {
            return FileManager.GetDocumentPath();
        }
    }
}
