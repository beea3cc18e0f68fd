using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using FileManager;
using Newtonsoft.Json;

namespace Cfs
{
    /// <summary>
    /// The content store: a local folder that mirrors one bucket of the download address.
    /// A bucket is named by its hash (BucketPath). Its index, "{address}{bucket}/index.json", is a
    /// JSON array of entries (Filename, Hash = md5 of the served bytes, Size = served length,
    /// Attr = ContentAttr); each file is served at "{address}{bucket}/{Filename}".
    /// Locally the index and the files are kept under "{path}/{bucket}/" as served.
    /// </summary>
    public partial class Cfs
    {
        /// <summary>
        /// Raised through the download stream when a download is given up before it ends.
        /// </summary>
        public class CancelException : Exception
        {
            public CancelException() : base("Cfs download cancelled") { }
        }

        /// <summary>
        /// Reads of the key's file are served from the value's file instead (set from Lua).
        /// </summary>
        public static Dictionary<string, string> ReplaceTable = new Dictionary<string, string>();

        public const string IndexFilename = "index.json";

        private string rootPath;
        private Uri baseUri;
        public string BucketPath { get; private set; }
        public Bucket bucket { get; private set; }

        /// <summary>
        /// Files for which this answers false are never downloaded.
        /// </summary>
        public Func<string, bool> Filter;

        public Cfs(string path, Uri baseUri, string hash)
        {
            this.rootPath = path;
            this.baseUri = baseUri;
            this.BucketPath = hash ?? string.Empty;
            this.bucket = new Bucket();
            // A bucket downloaded before is usable at once, before its index is fetched again.
            var indexPath = Path.Combine(this.LocalBucketDir, IndexFilename);
            if (File.Exists(indexPath))
            {
                this.bucket = Bucket.Parse(File.ReadAllText(indexPath));
            }
        }

        private string LocalBucketDir
        {
            get { return Path.Combine(this.rootPath, this.BucketPath); }
        }

        private static string Resolve(string filename)
        {
            string replaced;
            return ReplaceTable.TryGetValue(filename, out replaced) ? replaced : filename;
        }

        private FileEntry EntryOf(string filename)
        {
            FileEntry entry;
            if (!this.bucket.Files.TryGetValue(Resolve(filename), out entry))
            {
                throw new FileNotFoundException("Cfs: no such file in bucket " + this.BucketPath, filename);
            }
            return entry;
        }

        private string StoredPath(FileEntry entry)
        {
            return Path.Combine(this.LocalBucketDir, entry.Filename);
        }

        /// <summary>
        /// True when the file is in the bucket and its served bytes are here.
        /// </summary>
        public bool Exists(string filename)
        {
            FileEntry entry;
            return this.bucket.Files.TryGetValue(Resolve(filename), out entry) && IsStored(entry);
        }

        private bool IsStored(FileEntry entry)
        {
            var info = new FileInfo(StoredPath(entry));
            // As Check(fullCheck) tells them: a file changed at the same size differs by its md5.
            return info.Exists && info.Length == entry.Size && FileHash.CalcMD5(File.ReadAllBytes(info.FullName)) == entry.Hash;
        }

        /// <summary>
        /// The file's contents, decompressed.
        /// </summary>
        public Stream GetStream(string filename)
        {
            var entry = EntryOf(filename);
            if (!IsStored(entry))
            {
                throw new FileNotFoundException("Cfs: file not downloaded", filename);
            }
            return Decode(entry, File.OpenRead(StoredPath(entry)));
        }

        public string GetString(string filename)
        {
            using (var reader = new StreamReader(GetStream(filename), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// The local path of the file as served; with plain, the path of a decoded copy beside it
        /// (written once), for readers that open the file themselves.
        /// </summary>
        public string LocalPathFromFile(string filename, bool plain)
        {
            var entry = EntryOf(filename);
            var stored = StoredPath(entry);
            if (!plain || entry.Attr == ContentAttr.None)
            {
                return stored;
            }
            var plainPath = stored + ".plain";
            if (!File.Exists(plainPath) || File.GetLastWriteTimeUtc(plainPath) < File.GetLastWriteTimeUtc(stored))
            {
                using (var input = GetStream(entry.Filename))
                using (var output = File.Create(plainPath))
                {
                    input.CopyTo(output);
                }
            }
            return plainPath;
        }

        private static Stream Decode(FileEntry entry, Stream stored)
        {
            if ((entry.Attr & ContentAttr.Crypted) != 0)
            {
                stored.Dispose();
                // The key of crypted contents is not part of this project.
                throw new NotSupportedException("Cfs: crypted contents are not read here: " + entry.Filename);
            }
            if ((entry.Attr & ContentAttr.Compressed) != 0)
            {
                return new GZipStream(stored, CompressionMode.Decompress);
            }
            return stored;
        }

        /// <summary>
        /// Deletes every downloaded file and index; the bucket must be downloaded again.
        /// </summary>
        public void ClearCache()
        {
            if (Directory.Exists(this.rootPath))
            {
                foreach (var dir in Directory.GetDirectories(this.rootPath))
                {
                    Directory.Delete(dir, true);
                }
                foreach (var file in Directory.GetFiles(this.rootPath))
                {
                    File.Delete(file);
                }
            }
            this.bucket = new Bucket();
        }

        /// <summary>
        /// Looks at every file of the bucket and deletes the ones that are broken (wrong size,
        /// or with fullCheck a wrong md5), so that they are downloaded again.
        /// </summary>
        public CheckResult Check(bool fullCheck)
        {
            var result = new CheckResult();
            foreach (var entry in this.bucket.Files.Values)
            {
                result.Checked++;
                var info = new FileInfo(StoredPath(entry));
                if (!info.Exists)
                {
                    result.Missing++;
                    continue;
                }
                if (info.Length != entry.Size || (fullCheck && FileHash.CalcMD5(File.ReadAllBytes(info.FullName)) != entry.Hash))
                {
                    result.Broken++;
                    info.Delete();
                }
            }
            return result;
        }

        public class CheckResult
        {
            public int Checked;
            public int Missing;
            public int Broken;
        }

        public class FileEntry
        {
            public string Filename;
            public string Hash;
            public long Size;
            public ContentAttr Attr;
        }

        public class Bucket
        {
            public Dictionary<string, FileEntry> Files = new Dictionary<string, FileEntry>();

            public static Bucket Parse(string json)
            {
                var bucket = new Bucket();
                foreach (var entry in JsonConvert.DeserializeObject<List<FileEntry>>(json))
                {
                    bucket.Files[entry.Filename] = entry;
                }
                return bucket;
            }
        }
    }
}
