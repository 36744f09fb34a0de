/*
 * Protobuf-net contract for a message of two integers followed by two strings, tagged 1 to 4, with
 * an extension object that keeps any fields the class does not declare.
 */
using System;
using ProtoBuf;
using opcodes;


namespace gateproto
{
    [Serializable, ProtoContract(Name = @"CG_CommonErrorResponse")]
    public class CG_CommonErrorResponse : IExtensible
    {
        private int _packetType;
        private int _errorCode;
        private string _param1;
        private string _param2;

        /// <summary>
        /// Created lazily by Extensible.GetExtensionObject, and only when createIfMissing is true,
        /// so it stays null for messages with no unknown fields.
        /// </summary>
        private IExtension extensionObject;

        public CG_CommonErrorResponse() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// IsRequired makes the serializer write this field even when it is 0. TwosComplement is a
        /// plain varint, so a negative code takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"packetType", DataFormat = DataFormat.TwosComplement)]
        public int packetType
        {
            get { return _packetType; }
            set { _packetType = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"param1", DataFormat = DataFormat.Default)]
        public string param1
        {
            get { return _param1; }
            set { _param1 = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"param2", DataFormat = DataFormat.Default)]
        public string param2
        {
            get { return _param2; }
            set { _param2 = value; }
        }
    }

}
