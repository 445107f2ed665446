/*
 * File-storage contract covering package and document path lookup, listing, bulk and single
 * deletion, and saving, loading and moving text.
 */
namespace SelvaLix
{
    public interface IFileManager
    {
        string GetPackageName();
        string GetDocumentPath();
        string[] GetFiles();
        void DeleteFiles();
        void SaveFile(string path, string msg);
        string LoadFile(string path);
        void MoveFile(string srcPath, string dstPath);
        void DeleteFile(string path);
    }
}
