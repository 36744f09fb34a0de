/*
 * Protobuf-net contract of five required fields: an int opcode, two strings and two ints, tagged 1
 * to 5 in declaration order.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    [Serializable, ProtoContract(Name = @"CG_PetFunc")]
    public class CG_PetFunc : ProtoBuf.IExtensible
	{
		private int _opcode;
		private string _param1;
		private string _param2;
		private int _param3;
		private int _param4;
		private ProtoBuf.IExtension extensionObject;

		public CG_PetFunc() {}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) 
            {return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}

		/// <summary>
		/// This int opcode is a field inside the message. It is separate from the Opcodes value the
		/// packet factory uses to pick the class.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"opcode", DataFormat = DataFormat.TwosComplement)]
		public int opcode
		{
			get { return _opcode; }
			set { _opcode = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"param1", DataFormat = DataFormat.Default)]
		public string param1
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
		/// <summary>
		/// param3 and param4 are ints while param1 and param2 are strings. The same-looking names
		/// therefore use different wire types: varint for the ints and length-delimited for the
		/// strings.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = @"param3", DataFormat = DataFormat.TwosComplement)]
		public int param3
		{
			get { return _param3; }
			set { _param3 = value; }
		}
		[ProtoMember(5, IsRequired = true, Name = @"param4", DataFormat = DataFormat.TwosComplement)]
		public int param4
		{
			get { return _param4; }
			set { _param4 = value; }
		}
	}
  
}
