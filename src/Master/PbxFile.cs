using System.Collections.Generic;
using System.IO;
using Master;

/// <summary>
/// A .pbx file: an index (a PbxHeader, led by its length as a varint) and after it the stored
/// entries, each found by its int or string key at an offset from the end of the index. Entries
/// are read from the file when asked for.
/// </summary>
public class PbxFile
{
    readonly string path;
    readonly long bodyStart;
    readonly Dictionary<int, PbxHeader.Types.IntIndexEntry> intIndex = new Dictionary<int, PbxHeader.Types.IntIndexEntry>();
    readonly Dictionary<string, PbxHeader.Types.StringIndexEntry> stringIndex = new Dictionary<string, PbxHeader.Types.StringIndexEntry>();

    public PbxFile(string path)
    {
        this.path = path;
        using (var file = File.OpenRead(path))
        {
            int length = 0;
            for (int shift = 0; ; shift += 7)
            {
                int b = file.ReadByte();
                if (b < 0) throw new EndOfStreamException(path);
                length |= (b & 0x7f) << shift;
                if ((b & 0x80) == 0) break;
            }
            var buffer = new byte[length];
            if (file.Read(buffer, 0, length) != length) throw new EndOfStreamException(path);
            bodyStart = file.Position;
            var header = PbxHeader.CreateBuilder().MergeFrom(new MemoryStream(buffer)).Build();
            foreach (var e in header.IntIndexList) intIndex[e.Key] = e;
            foreach (var e in header.StringIndexList) stringIndex[e.Key] = e;
        }
    }

    public IEnumerable<int> Keys()
    {
        return intIndex.Keys;
    }

    public bool Exists(int key)
    {
        return intIndex.ContainsKey(key);
    }

    public bool Exists(string key)
    {
        return stringIndex.ContainsKey(key);
    }

    public Stream GetStream(int key)
    {
        var e = intIndex[key];
        return Read(e.Offset, e.Size);
    }

    public Stream GetStream(string key)
    {
        var e = stringIndex[key];
        return Read(e.Offset, e.Size);
    }

    Stream Read(int offset, int size)
    {
        using (var file = File.OpenRead(path))
        {
            file.Position = bodyStart + offset;
            var buffer = new byte[size];
            if (file.Read(buffer, 0, size) != size) throw new EndOfStreamException(path);
            return new MemoryStream(buffer);
        }
    }
}
