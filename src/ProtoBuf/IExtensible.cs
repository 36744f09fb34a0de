using System.IO;

namespace ProtoBuf {
    /// <summary>
    /// createIfMissing chooses whether an extension object is created when there is none.
    /// </summary>
    public interface IExtensible {
        IExtension GetExtensionObject(bool createIfMissing);
    }

    /// <summary>
    /// BeginAppend pairs with EndAppend, and BeginQuery with EndQuery, on the same stream.
    /// </summary>
    public interface IExtension {
        Stream BeginAppend();
        void EndAppend(Stream stream, bool commit);
        Stream BeginQuery();
        void EndQuery(Stream stream);
        int GetLength();
    }
}
