// Stands in for Google.ProtocolBuffers.CodedInputStream (protobuf-csharp-port): reads the protocol
// buffer wire format (varints, 32/64-bit little-endian values, length-delimited fields) from a
// buffer, with nested limits for embedded messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Google.ProtocolBuffers
{
    public static class WireFormat
    {
        public const int WireTypeVarint = 0;
        public const int WireTypeFixed64 = 1;
        public const int WireTypeLengthDelimited = 2;
        public const int WireTypeStartGroup = 3;
        public const int WireTypeEndGroup = 4;
        public const int WireTypeFixed32 = 5;

        public static int GetTagWireType(uint tag) { return (int)(tag & 7); }
        public static int GetTagFieldNumber(uint tag) { return (int)(tag >> 3); }
    }

    public sealed class CodedInputStream
    {
        readonly byte[] buffer;
        int pos;
        int limit;

        CodedInputStream(byte[] buffer, int offset, int length)
        {
            this.buffer = buffer;
            pos = offset;
            limit = offset + length;
        }

        public static CodedInputStream CreateInstance(byte[] data)
        {
            return new CodedInputStream(data, 0, data.Length);
        }

        public static CodedInputStream CreateInstance(Stream input)
        {
            var ms = new MemoryStream();
            input.CopyTo(ms);
            return CreateInstance(ms.ToArray());
        }

        public bool IsAtEnd { get { return pos >= limit; } }

        /// <summary>Reads the next field tag; false at the end of the current message.</summary>
        public bool ReadTag(out uint tag)
        {
            if (IsAtEnd)
            {
                tag = 0;
                return false;
            }
            tag = ReadRawVarint32();
            if (WireFormat.GetTagFieldNumber(tag) == 0) throw new InvalidProtocolBufferException("Invalid tag 0");
            return true;
        }

        byte ReadRawByte()
        {
            if (pos >= limit) throw new InvalidProtocolBufferException("Truncated message");
            return buffer[pos++];
        }

        public ulong ReadRawVarint64()
        {
            ulong result = 0;
            for (int shift = 0; shift < 64; shift += 7)
            {
                byte b = ReadRawByte();
                result |= (ulong)(b & 0x7f) << shift;
                if ((b & 0x80) == 0) return result;
            }
            throw new InvalidProtocolBufferException("Malformed varint");
        }

        public uint ReadRawVarint32() { return (uint)ReadRawVarint64(); }

        byte[] ReadRawBytes(int size)
        {
            if (size < 0 || pos + size > limit) throw new InvalidProtocolBufferException("Truncated message");
            var r = new byte[size];
            Buffer.BlockCopy(buffer, pos, r, 0, size);
            pos += size;
            return r;
        }

        public int ReadInt32() { return (int)ReadRawVarint64(); }
        public long ReadInt64() { return (long)ReadRawVarint64(); }
        public uint ReadUInt32() { return (uint)ReadRawVarint64(); }
        public bool ReadBool() { return ReadRawVarint64() != 0; }
        public float ReadFloat() { return BitConverter.ToSingle(ReadRawBytes(4), 0); }
        public double ReadDouble() { return BitConverter.ToDouble(ReadRawBytes(8), 0); }
        public string ReadString() { return Encoding.UTF8.GetString(ReadRawBytes(ReadInt32())); }

        /// <summary>Reads a length-delimited embedded message into the builder.</summary>
        public void ReadMessage<TMessage, TBuilder>(GeneratedBuilder<TMessage, TBuilder> builder, ExtensionRegistry extensionRegistry)
            where TMessage : GeneratedMessage<TMessage, TBuilder>
            where TBuilder : GeneratedBuilder<TMessage, TBuilder>, new()
        {
            int length = ReadInt32();
            if (length < 0 || pos + length > limit) throw new InvalidProtocolBufferException("Truncated message");
            int oldLimit = limit;
            limit = pos + length;
            // Nesting has no depth limit here; protobuf-csharp-port throws once messages nest
            // deeper than its recursion limit.
            builder.MergeFrom(this, extensionRegistry);
            pos = limit;
            limit = oldLimit;
        }

        /// <summary>
        /// Reads one element of a repeated numeric field into the list, or all of them when the
        /// field comes packed (length-delimited).
        /// </summary>
        public void ReadRepeated<T>(uint tag, ICollection<T> list, Func<CodedInputStream, T> read)
        {
            if (WireFormat.GetTagWireType(tag) != WireFormat.WireTypeLengthDelimited)
            {
                list.Add(read(this));
                return;
            }
            int length = ReadInt32();
            int end = pos + length;
            if (length < 0 || end > limit) throw new InvalidProtocolBufferException("Truncated message");
            while (pos < end) list.Add(read(this));
        }

        /// <summary>Skips a field the schema doesn't know.</summary>
        public void SkipField(uint tag)
        {
            switch (WireFormat.GetTagWireType(tag))
            {
                case WireFormat.WireTypeVarint: ReadRawVarint64(); break;
                case WireFormat.WireTypeFixed64: ReadRawBytes(8); break;
                case WireFormat.WireTypeLengthDelimited: ReadRawBytes(ReadInt32()); break;
                case WireFormat.WireTypeFixed32: ReadRawBytes(4); break;
                case WireFormat.WireTypeStartGroup:
                    uint t;
                    while (ReadTag(out t) && WireFormat.GetTagWireType(t) != WireFormat.WireTypeEndGroup) SkipField(t);
                    break;
                // An end-group tag lands here and throws; protobuf-csharp-port's SkipField returns
                // false for it instead.
                default: throw new InvalidProtocolBufferException("Invalid wire type");
            }
        }
    }
}
