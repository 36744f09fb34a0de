/*
 * Protobuf-net contract of two strings, rolename at tag 1 and accountid at tag 2, each encoded as
 * a length-delimited field.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    [Serializable, ProtoContract(Name = @"CG_CreateRole")]
    public class CG_CreateRole : ProtoBuf.IExtensible
    {
        private string _rolename;
        private string _accountid;
        private ProtoBuf.IExtension extensionObject;

        public CG_CreateRole() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, IsRequired = true, Name = @"rolename", DataFormat = DataFormat.Default)]
        public string rolename
        {
            get { return _rolename; }
            set { _rolename = value; }
        }
        /// <summary>
        /// Both fields are strings, so even an all-digit id is sent as UTF-8 text rather than as a
        /// number.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"accountid", DataFormat = DataFormat.Default)]
        public string accountid
        {
            get { return _accountid; }
            set { _accountid = value; }
        }
    }
}
