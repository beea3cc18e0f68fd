using System;
using System.IO;
using RenriRia.CS;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class PrefsTests
    {
        public PrefsTests()
        {
            string root = Path.Combine(Path.GetTempPath(), "prefs-tests-" + Guid.NewGuid().ToString("N"));
            EngineLoop.SetFolders(TestData.Dir, Path.Combine(root, "Persistent"));
        }

        // A new run loads the prefs again: the class's static state starts over from its file.
        private static void NewRun(Type prefs)
        {
            prefs.TypeInitializer.Invoke(null, null);
        }

        // The download table written through FileCrypt is read back by the next run.
        [Fact]
        public void DataPrefsReadsBackTheTableItWrote()
        {
            NewRun(typeof(DataPrefs));
            DataPrefs.SetNext("MASTER", 10, "abc");
            DataPrefs.SetNext("MASTER", 12, "def");
            NewRun(typeof(DataPrefs));

            DataPrefs.DataFAT now = DataPrefs.GetNow("MASTER");
            Assert.Equal(2, now.no);
            Assert.Equal(12, now.size);
            Assert.Equal("def", now.md5);
            Assert.True(DataPrefs.MovePrev("MASTER"));
            Assert.Equal("abc", DataPrefs.GetNow("MASTER").md5);
        }

        // The device id is kept encrypted, not as plain text, and read back by the next run.
        [Fact]
        public void SystemPrefsReadsBackTheDeviceIdItWrote()
        {
            SystemPrefs.DeviceId = "device-123";
            NewRun(typeof(SystemPrefs));

            Assert.Equal("device-123", SystemPrefs.DeviceId);
            string file = Path.Combine(Application.persistentDataPath, WebApiManager.WEBAPI_ENV + "_system.dat");
            Assert.DoesNotContain("device-123", System.Text.Encoding.UTF8.GetString(File.ReadAllBytes(file)));
        }
    }
}
