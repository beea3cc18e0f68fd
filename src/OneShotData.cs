using System.IO;
using FileManager;

namespace ConfirmDialog
{
    /// <summary>
    /// Data kept on disk only until the next start of the program: the start deletes it.
    /// </summary>
    public static class OneShotData
    {
        private static string FileName
        {
            get { return FileIOManager.PersistentDataPath + WebApiManager.WEBAPI_ENV + "_oneshot.dat"; }
        }

        public static void DeleteData()
        {
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }
    }
}
