/*
 * Downloader mode and state enums; each starts at zero, so the default is Normal or None.
 */
using ProtocolBuffers;
using SLua;
using System.Collections.Concurrent;
using RenriRia.CS;
using UnityEngine;
using Debug = FileManager.CustomDebug;
namespace FileManager {
    public enum FileDownloaderMode
    {
        Normal = 0,
        Mini,
    }
    public enum FileDownloaderState
    {
        None = 0,
        Downloading,
    }
}
