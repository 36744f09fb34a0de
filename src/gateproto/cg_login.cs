/*
 * Protobuf-net contract for a message of three required strings: account at tag 1, and extParam1
 * and extParam2 at tags 2 and 3.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    [Serializable, ProtoContract(Name = @"CG_Login")]
    public class CG_Login : ProtoBuf.IExtensible
    {
        private string _account;
        private string _extParam1;
        private string _extParam2;
        private ProtoBuf.IExtension extensionObject;

        public CG_Login() {}

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) 
            {return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}

        [ProtoMember(1, IsRequired = true, Name = @"account", DataFormat = DataFormat.Default)]
        public string account
        {
            get { return _account; }
            set { _account = value; }
        }
        /// <summary>
        /// The two ext params are plain strings with no structure imposed here. Whatever text the
        /// caller sets is sent as UTF-8 under tags 2 and 3.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"extParam1", DataFormat = DataFormat.Default)]
        public string extParam1
        {
            get { return _extParam1; }
            set { _extParam1 = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"extParam2", DataFormat = DataFormat.Default)]
        public string extParam2
        {
            get { return _extParam2; }
            set { _extParam2 = value; }
        }
    }
}
