/*
 * Provides file operations on the app's personal folder and on given paths. GetFiles and
 * DeleteFiles both resolve that folder through GetDocumentPath, which returns an empty string when
 * the folder cannot be listed.
 */
using System;
using System.IO;
using System.Text;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Android.OS;
using Android.App;
using Android.Content.PM;
using SelvaLix.Droid;

[assembly: Dependency(typeof(FileManager))]
namespace SelvaLix.Droid
{
    class FileManager : IFileManager
    {
        public string GetPackageName()
        {
            string package_name = string.Empty;
            if (MainActivity.Instance != null)
            {
                // Looks up the package info for the activity's own package name; with no activity,
                // the empty string is returned.
                PackageInfo info = MainActivity.Instance.PackageManager.GetPackageInfo(MainActivity.Instance.PackageName, 0);
                package_name = info.PackageName;
            }
            return package_name;
        }

        public string GetDocumentPath()
        {
            try
            {
                var appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                // Listing the folder checks that it exists and is readable; any exception makes
                // the method return an empty string.
                System.IO.Directory.GetFiles(appData);
                return appData.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public string[] GetFiles()
        {
            string path = GetDocumentPath();
            return System.IO.Directory.GetFiles(path);
        }

        public void DeleteFiles()
        {
            string path = GetDocumentPath();
            string[] files = System.IO.Directory.GetFiles(path);

            // Only top-level files are deleted; subfolders are left in place.
            foreach (string curFile in files)
                System.IO.File.Delete(curFile);
        }

        public void SaveFile(string path, string msg)
        {
            // FileMode.Create truncates an existing file, so each save replaces the whole content,
            // and WriteLine adds a line terminator after msg.
            FileStream fs = new FileStream(path, FileMode.Create);
            StreamWriter writer = new StreamWriter(fs);
            writer.Flush();
            writer.WriteLine(msg);
            writer.Close();
            fs.Close();
        }

        /// <summary>
        /// Reads the whole file as UTF-8.
        /// </summary>
        public string LoadFile(string path)
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            // Passing false turns off byte-order-mark detection, so the bytes are always decoded
            // as UTF-8.
            StreamReader sr = new StreamReader(fs, Encoding.UTF8, false);
            string msg = sr.ReadToEnd();
            sr.Close();
            fs.Close();
            return msg;
        }

        public void MoveFile(string srcPath, string dstPath)
        {
            // When the destination exists, the move is skipped silently and both files stay as
            // they were; the source is deleted only after the copy completes.
            if (!File.Exists(dstPath))
            {
                File.Copy(srcPath, dstPath);
                File.Delete(srcPath);
            }
        }

        public void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                // 파일 삭제
                System.IO.File.Delete(path);
            }
        }
    }
}
