using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using UniRx;

namespace Cfs
{
    /// <summary>
    /// How far a Download has come, in served bytes.
    /// </summary>
    public class DownloadProgress
    {
        public long AllSize;
        public long LoadedSize;
    }

    public partial class Cfs
    {
        private static readonly HttpClient http = new HttpClient();

        private Uri RemoteUri(string filename)
        {
            // An empty BucketPath puts files straight under baseUri. Otherwise the path gets a
            // trailing slash so the filename resolves inside it: "b1" and "a.txt" give "b1/a.txt".
            var bucketDir = this.BucketPath.Length == 0 ? string.Empty : this.BucketPath + "/";
            return new Uri(this.baseUri, bucketDir + filename);
        }

        private byte[] Fetch(string filename)
        {
            using (var response = http.Send(new HttpRequestMessage(HttpMethod.Get, RemoteUri(filename))))
            {
                // A non-success status throws here. Both callers catch it and pass it to OnError.
                response.EnsureSuccessStatusCode();
                using (var memory = new MemoryStream())
                {
                    response.Content.ReadAsStream().CopyTo(memory);
                    return memory.ToArray();
                }
            }
        }

        /// <summary>
        /// Fetches the bucket's index and keeps it beside the files. Emits once, then completes.
        /// </summary>
        public IObservable<Unit> DownloadIndex()
        {
            // All the work runs synchronously inside Subscribe with the blocking Send, on the
            // subscribing thread.
            return Observable.Create<Unit>(observer =>
            {
                try
                {
                    var bytes = Fetch(IndexFilename);
                    // Parsing comes before anything is written, so an index that does not parse
                    // leaves the stored file and this.bucket as they were.
                    var parsed = Bucket.Parse(System.Text.Encoding.UTF8.GetString(bytes));
                    Directory.CreateDirectory(this.LocalBucketDir);
                    File.WriteAllBytes(Path.Combine(this.LocalBucketDir, IndexFilename), bytes);
                    // The bucket is replaced only after the file is saved. The replacement makes a
                    // running Download stop at its next file.
                    this.bucket = parsed;
                }
                catch (Exception e)
                {
                    observer.OnError(e);
                    return Disposable.Empty;
                }
                observer.OnNext(Unit.Default);
                observer.OnCompleted();
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Downloads the named files that pass Filter and are not here yet, checking each against
        /// its index entry. Emits the progress before the first file and after each one; when the
        /// bucket is cleared or replaced meanwhile, stops with CancelException.
        /// </summary>
        public IObservable<DownloadProgress> Download(IEnumerable<string> files)
        {
            return Observable.Create<DownloadProgress>(observer =>
            {
                // This is the bucket at subscribe time. Any later clear or replacement is seen by
                // the check before each file.
                var downloading = this.bucket;
                // Names are resolved before Distinct, so two names for the same entry count once.
                // Names with no entry and files already stored are dropped.
                var entries = files
                    .Select(f => Resolve(f))
                    .Distinct()
                    .Where(f => this.Filter == null || this.Filter(f))
                    .Select(f =>
                    {
                        FileEntry entry;
                        this.bucket.Files.TryGetValue(f, out entry);
                        return entry;
                    })
                    .Where(e => e != null && !IsStored(e))
                    .ToList();
                // AllSize is the total of the entries still to fetch: sizes 100 and 300 give 400.
                // With no entries it emits 0/0 and completes.
                var progress = new DownloadProgress
                {
                    AllSize = entries.Sum(e => e.Size),
                };
                // The same progress object is emitted every time and changed in place, so a kept
                // reference shows later values.
                observer.OnNext(progress);
                foreach (var entry in entries)
                {
                    // This is checked only between files. A fetch already started runs to the end.
                    if (this.bucket != downloading)
                    {
                        observer.OnError(new CancelException());
                        return Disposable.Empty;
                    }
                    try
                    {
                        var bytes = Fetch(entry.Filename);
                        // Size and MD5 must both match. On a mismatch this file is not written,
                        // but earlier files stay stored.
                        if (bytes.Length != entry.Size || FileManager.FileHash.CalcMD5(bytes) != entry.Hash)
                        {
                            throw new IOException("Cfs: downloaded file does not match the index: " + entry.Filename);
                        }
                        var stored = StoredPath(entry);
                        Directory.CreateDirectory(Path.GetDirectoryName(stored));
                        File.WriteAllBytes(stored, bytes);
                    }
                    catch (Exception e)
                    {
                        observer.OnError(e);
                        return Disposable.Empty;
                    }
                    progress.LoadedSize += entry.Size;
                    observer.OnNext(progress);
                }
                observer.OnCompleted();
                return Disposable.Empty;
            });
        }
    }
}
