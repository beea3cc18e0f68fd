// Stands in for Google.ProtocolBuffers.GeneratedMessage / GeneratedBuilder (protobuf-csharp-port):
// the bases of the generated Master message classes and their builders.
using System;
using System.IO;

namespace Google.ProtocolBuffers
{
    public abstract class GeneratedMessage<TMessage, TBuilder>
        where TMessage : GeneratedMessage<TMessage, TBuilder>
        where TBuilder : GeneratedBuilder<TMessage, TBuilder>, new()
    {
        public TBuilder CreateBuilderForType()
        {
            return new TBuilder();
        }
    }

    public abstract class GeneratedBuilder<TMessage, TBuilder>
        where TMessage : GeneratedMessage<TMessage, TBuilder>
        where TBuilder : GeneratedBuilder<TMessage, TBuilder>, new()
    {
        TMessage result;

        protected GeneratedBuilder(TMessage empty)
        {
            result = empty;
        }

        /// <summary>The message being filled; a builder serves one Build only.</summary>
        protected TMessage MessageBeingBuilt
        {
            get
            {
                if (result == null) throw new InvalidOperationException("Builder already built");
                return result;
            }
        }

        /// <summary>Reads the fields of one message up to the end of the input.</summary>
        public abstract TBuilder MergeFrom(CodedInputStream input, ExtensionRegistry extensionRegistry);

        public TBuilder MergeFrom(Stream input)
        {
            return MergeFrom(CodedInputStream.CreateInstance(input), ExtensionRegistry.Empty);
        }

        /// <summary>Freezes the message being built (its repeated fields) and returns it.</summary>
        public abstract TMessage BuildPartial();

        public TMessage Build()
        {
            var r = BuildPartial();
            result = null;
            return r;
        }
    }
}
