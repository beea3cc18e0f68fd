/*
 * Queues file names, runs index and batch downloads through the cfs property as observables, and
 * shows their progress on two panels. State keeps downloads from overlapping: DownloadIndex and
 * DownloadAll set it to Downloading as soon as they are called, and only the returned stream's
 * callbacks set it back to None, so the caller must subscribe. Mode decides which panels Redraw
 * shows while a download runs. Any failure other than a cancel leads to ShowErrorAndReboot.
 */
using System.Collections.Generic;
using Cfs;
using UnityEngine;
using System;
using UniRx;

namespace FileManager
{
    public class FileDownloader : MonoImortalSingleton<FileDownloader>
    {
        public Camera cameraDownloader;
        public UILabel progressLabel;
        public UILabel progressLabel2;
        public GameObject mainPanel;
        public GameObject miniPanel;
        public UISlider slider;
        public UILabel text;
        public string PlatformPrefix;

        /// <summary>
        /// Latest progress from DownloadAll. It is null when no batch is running, which stops
        /// Redraw from touching the bar.
        /// </summary>
        private DownloadProgress progress;
        /// <summary>
        /// Pending names in download order. DownloadAll takes the whole list and leaves a new empty
        /// one.
        /// </summary>
        private List<string> targetFiles = new List<string>();

        public FileDownloaderState State { get; private set; }
        public FileDownloaderMode Mode { get; private set; }

        private Cfs.Cfs cfs
        {
            get { return _G.Cfs; }
        }

        private void Start()
        {
            this.State = FileDownloaderState.None;
            this.mainPanel.SetActive(false);
            this.miniPanel.SetActive(false);
            // The prefix FilenameFilter uses to let through only this platform's .ab files.
            this.PlatformPrefix = ResourceCache.PlatformDir() + "/";
            this.slider.value = 0f;
        }

        public void SetMode(FileDownloaderMode mode)
        {
            // Redraw runs only when the mode actually changes.
            if (this.Mode == mode)
            {
                return;
            }
            this.Mode = mode;
            this.Redraw();
        }

        public void PrependFile(string filename)
        {
            // Files that cfs already has are never queued.
            if (cfs.Exists(filename))
            {
                return;
            }
            // Removing the name first means each name appears at most once, and a name already
            // queued moves to the front.
            this.targetFiles.Remove(filename);
            this.targetFiles.Insert(0, filename);
        }

        public void AppendFile(string filename)
        {
            if (cfs.Exists(filename))
            {
                return;
            }
            this.targetFiles.Remove(filename);
            this.targetFiles.Add(filename);
        }

        public void AppendFiles(IEnumerable<string> filenames)
        {
            foreach (string filename in filenames)
            {
                this.AppendFile(filename);
            }
        }

        public bool FilenameFilter(string filename)
        {
            if (filename.EndsWith(".ab"))
            {
                // Files ending in .ab pass only when they start with PlatformPrefix; every other
                // file passes.
                return filename.StartsWith(this.PlatformPrefix);
            }
            return true;
        }

        public void Check(bool fullCheck)
        {
            var result = cfs.Check(fullCheck);
            UnityEngine.Debug.Log("downloader check " + JsonUtility.ToJson(result));
        }

        public IObservable<Unit> DownloadIndex()
        {
            // While another download is running, this returns a single Unit at once and downloads
            // nothing.
            if (this.State != FileDownloaderState.None)
            {
                return Observable.Return(Unit.Default);
            }
            this.State = FileDownloaderState.Downloading;
            // Do still passes the error on to the subscriber after ShowErrorAndReboot has run.
            return cfs.DownloadIndex().Do(_ =>
            {
                this.State = FileDownloaderState.None;
                this.Redraw();
            }, err =>
            {
                this.ShowErrorAndReboot();
            });
        }

        public IObservable<Unit> DownloadAll()
        {
            if (this.State != FileDownloaderState.None)
            {
                return Observable.Return(Unit.Default);
            }
            this.State = FileDownloaderState.Downloading;
            // A fresh list is swapped in, so files added during this batch wait for the next
            // DownloadAll.
            var files = this.targetFiles;
            this.targetFiles = new List<string>();
            // Each progress report is stored and redrawn. Last lets only the final one through, so
            // subscribers see one Unit when the batch ends.
            return cfs.Download(files).Select(_progress =>
            {
                this.progress = _progress;
                this.Redraw();
                return Unit.Default;
            }).Last().Do(_ =>
            {
                this.progress = null;
                this.State = FileDownloaderState.None;
                this.Redraw();
            }, err =>
            {
                this.progress = null;
                this.State = FileDownloaderState.None;
                this.Redraw();
                // A cancel only resets the panels and still reaches the subscriber as an error.
                // Any other error also opens the reboot dialog.
                if (err is Cfs.Cfs.CancelException)
                {
                    return;
                }
                this.ShowErrorAndReboot();
            });
        }

        public void ShowErrorAndReboot()
        {
            this.State = FileDownloaderState.None;
            // State is already None here, so the Redraw that this call may trigger hides both
            // panels.
            this.SetMode(FileDownloaderMode.Mini);

            CommonDialog.Instance.Open(
                I2.Loc.LocalizationManager.GetTranslation("Error_Filedownloader_Title"),
                    I2.Loc.LocalizationManager.GetTranslation("Error_Filedownloader_Message"),
                (n) =>
                {
                    // Closing the dialog reboots through SceneChanger, whatever value n has.
                    MonoImortalSingleton<SceneChanger>.instance.Reboot();
                }, "DEFAULT_CLOSE");
        }

        public void Redraw()
        {
            if (this.State == FileDownloaderState.None)
            {
                this.mainPanel.SetActive(false);
                this.miniPanel.SetActive(false);
                return;
            }
            switch (this.Mode)
            {
                case FileDownloaderMode.Normal:
                    this.mainPanel.SetActive(true);
                    this.miniPanel.SetActive(true);
                    break;
                case FileDownloaderMode.Mini:
                    this.mainPanel.SetActive(false);
                    this.miniPanel.SetActive(true);
                    // Viewport (0, 1) is the camera's top-left corner. The mini panel is placed
                    // there, then moved 20 units right and 20 down in local space.
                    var v = this.cameraDownloader.ViewportToWorldPoint(new Vector3(0, 1));
                    this.miniPanel.transform.position = v;
                    this.miniPanel.transform.localPosition += new Vector3(20, -20);
                    break;
                default:
                    break;
            }

            if (this.progress != null && this.progress.AllSize > 0)
            {
                this.slider.value = (float)this.progress.LoadedSize / this.progress.AllSize;
                // This label shows the share still to load: with 250 of 1000 loaded the slider is
                // 0.25, this label reads " 75%" and the second label reads "250/1000".
                this.progressLabel.text = " " + Mathf.Floor(100f - 100f * this.progress.LoadedSize / this.progress.AllSize) + "%";
                this.progressLabel2.text = string.Empty + this.progress.LoadedSize + "/" + this.progress.AllSize;
            }
        }
    }
}
