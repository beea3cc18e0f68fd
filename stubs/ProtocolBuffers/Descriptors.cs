// Stands in for Google.ProtocolBuffers (protobuf-csharp-port): the descriptor and accessor-table
// types that the generated holder src/Master/Master.cs declares its static slots with. Nothing
// reads those slots, so the types carry no members.
namespace Google.ProtocolBuffers.Descriptors
{
    public sealed class MessageDescriptor
    {
    }
}

namespace Google.ProtocolBuffers.FieldAccess
{
    public sealed class FieldAccessorTable<TMessage, TBuilder>
        where TMessage : GeneratedMessage<TMessage, TBuilder>
        where TBuilder : GeneratedBuilder<TMessage, TBuilder>, new()
    {
    }
}

namespace Google.ProtocolBuffers
{
    /// <summary>Extensions known while parsing; the Master schema declares none.</summary>
    public sealed class ExtensionRegistry
    {
        public static readonly ExtensionRegistry Empty = new ExtensionRegistry();
    }

    public sealed class InvalidProtocolBufferException : System.IO.IOException
    {
        public InvalidProtocolBufferException(string message) : base(message) { }
    }
}
