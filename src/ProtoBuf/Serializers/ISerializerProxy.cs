namespace ProtoBuf.Serializers
{
    /// <summary>
    /// Exposes the serializer that a wrapping component delegates to.
    /// </summary>
    internal interface ISerializerProxy
    {
        IProtoSerializer Serializer { get; }
    }
}
