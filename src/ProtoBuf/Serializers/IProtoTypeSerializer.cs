using ProtoBuf.Meta;

namespace ProtoBuf.Serializers {
    /// <summary>
    /// Type serializer that can also create instances and run callbacks of a given CallbackType.
    /// </summary>
    internal interface IProtoTypeSerializer : IProtoSerializer {
        bool HasCallbacks(TypeModel.CallbackType callbackType);
        bool CanCreateInstance();
        object CreateInstance(ProtoReader source);
        void Callback(object value, TypeModel.CallbackType callbackType, SerializationContext context);
    }
}
