/*
 * Gives Unity's persistent data path with a trailing directory separator, ready to have file names
 * appended.
 */
using System.IO;
using UnityEngine;

namespace FileManager
{
    public class FileIOManager
    {
        public static string PersistentDataPath
        {
            get { return Application.persistentDataPath + Path.DirectorySeparatorChar; }
        }
    }
}
