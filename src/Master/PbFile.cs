using System.Collections.Generic;
using System.IO;
using System.Linq;
using Google.ProtocolBuffers;

/// <summary>
/// A .pb table of the content store: its messages one after another, each led by its length as
/// a varint. A table may ship as one file ("item.pb") or split into parts ("01-item.pb"), read in
/// name order.
/// </summary>
public static class PbFile
{
    public static IEnumerable<TMessage> ReadPbList<TMessage, TBuilder>(GeneratedMessage<TMessage, TBuilder> prototype, Stream stream, ExtensionRegistry registry = null)
        where TMessage : GeneratedMessage<TMessage, TBuilder>
        where TBuilder : GeneratedBuilder<TMessage, TBuilder>, new()
    {
        var list = new List<TMessage>();
        using (stream)
        {
            var input = CodedInputStream.CreateInstance(stream);
            while (!input.IsAtEnd)
            {
                var builder = prototype.CreateBuilderForType();
                input.ReadMessage(builder, registry ?? ExtensionRegistry.Empty);
                list.Add(builder.Build());
            }
        }
        return list;
    }

    /// <summary>Every row of the named table; throws FileNotFoundException when no file holds it.</summary>
    public static IEnumerable<TMessage> ReadPbListFiles<TMessage, TBuilder>(GeneratedMessage<TMessage, TBuilder> prototype, string name, ExtensionRegistry registry = null)
        where TMessage : GeneratedMessage<TMessage, TBuilder>
        where TBuilder : GeneratedBuilder<TMessage, TBuilder>, new()
    {
        var files = _G.Cfs.bucket.Files.Values
            .Select(f => f.Filename)
            .Where(f => f == name + ".pb" || f.EndsWith("-" + name + ".pb"))
            .OrderBy(f => f, System.StringComparer.Ordinal)
            .ToList();
        if (files.Count == 0) throw new FileNotFoundException("master table '" + name + "' not found");
        return files.SelectMany(f => ReadPbList(prototype, _G.Cfs.GetStream(f), registry)).ToList();
    }
}
