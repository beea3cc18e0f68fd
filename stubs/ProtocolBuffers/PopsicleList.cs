// Stands in for Google.ProtocolBuffers.Collections.PopsicleList (protobuf-csharp-port): the list
// behind a repeated field, writable while its builder fills it and frozen once the message is built.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Google.ProtocolBuffers.Collections
{
    public sealed class PopsicleList<T> : Collection<T>
    {
        bool readOnly;

        public void MakeReadOnly()
        {
            readOnly = true;
        }

        public void Add(IEnumerable<T> values)
        {
            foreach (var v in values) Add(v);
        }

        void CheckWritable()
        {
            if (readOnly) throw new NotSupportedException("List is read-only");
        }

        protected override void InsertItem(int index, T item) { CheckWritable(); base.InsertItem(index, item); }
        protected override void SetItem(int index, T item) { CheckWritable(); base.SetItem(index, item); }
        protected override void RemoveItem(int index) { CheckWritable(); base.RemoveItem(index); }
        protected override void ClearItems() { CheckWritable(); base.ClearItems(); }
    }
}
