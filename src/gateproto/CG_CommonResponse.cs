/*
 * Protobuf-net contract carrying an int packetType, an int param1 and a string param2 under tags 1
 * to 3.
 */
using System;
using ProtoBuf;
using opcodes;


namespace gateproto
{
    [Serializable, ProtoContract(Name = @"CG_CommonResponse")]
    public class CG_CommonResponse : IExtensible
    {
        private int _packetType;
        private int _param1;
        private string _param2;
        private IExtension extensionObject;

        public CG_CommonResponse() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, IsRequired = true, Name = @"packetType", DataFormat = DataFormat.TwosComplement)]
        public int packetType
        {
            get { return _packetType; }
            set { _packetType = value; }
        }
        /// <summary>
        /// In the error response, tag 3 is param1 as a string. Here tag 2 is an int and the string
        /// sits at tag 3, so each opcode has to be read with its own class.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"param1", DataFormat = DataFormat.TwosComplement)]
        public int param1
        {
            get { return _param1; }
            set { _param1 = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"param2", DataFormat = DataFormat.Default)]
        public string param2
        {
            get { return _param2; }
            set { _param2 = value; }
        }
    }

}
