/*
 * Declares protobuf-net enum contracts for drop item kinds, offline bonus operations, a GM
 * command, pet operations and result codes. Each ProtoEnum attribute ties a member to the name and
 * number it carries in the contract, so the number, not the C# identifier or the declaration
 * order, is what both ends must agree on. The types hold no state and need no call order.
 */
using ProtoBuf;

/// <summary>
/// Message and error code
/// </summary>
namespace errorcode
{
	/// <summary>
	/// None of DropItemType, OffLineBonusOpType, GMCommond and PetOpType has a member for 0. Each
	/// starts at 1, so a value left at its C# default of 0 matches no named member.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"DropItemType")]
	public enum DropItemType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"EDropItemType_Item", Value=1)]
		EDropItemType_Item = 1
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"OffLineBonusOpType")]
	public enum OffLineBonusOpType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"GetBonus", Value=1)]
		GetBonus = 1,
		/// <summary>
		/// A new operation needs an unused Value, because reusing 1 or 2 would give two members the
		/// same number.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"AddSpeed", Value=2)]
		AddSpeed = 2
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"GMCommond")]
	public enum GMCommond
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"EGMCommond_CreateItem", Value=1)]
		EGMCommond_CreateItem = 1
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"PetOpType")]
	public enum PetOpType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"BuyPet", Value=1)]
		BuyPet = 1
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"ErrorCode")]
	public enum ErrorCode
	{
		
		/// <summary>
		/// Zero is the success value, so an ErrorCode left at its C# default already reads as
		/// EErrorCode_NonError.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"EErrorCode_NonError", Value=0)]
		EErrorCode_NonError = 0,
		/// <summary>
		/// The EErrorCode_CommError_ members take consecutive values from 1001 through 1011.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"EErrorCode_CommError_InnerErr", Value=1001)]
		EErrorCode_CommError_InnerErr = 1001,
		[global::ProtoBuf.ProtoEnum(Name=@"EErrorCode_CommError_NoDiamond", Value=1002)]
		EErrorCode_CommError_NoDiamond = 1002,
		[global::ProtoBuf.ProtoEnum(Name=@"EErrorCode_CommError_NoGolds", Value=1003)]
		EErrorCode_CommError_NoGolds = 1003,
		[global::ProtoBuf.ProtoEnum(Name=@"EErrorCode_CommError_NoLv", Value=1004)]
		EErrorCode_CommError_NoLv = 1004,
		[global::ProtoBuf.ProtoEnum(Name=@"EErrorCode_CommError_PetCommonErr", Value=1005)]
		EErrorCode_CommError_PetCommonErr = 1005,
		[global::ProtoBuf.ProtoEnum(Name=@"EErrorCode_CommError_OffLineTimeNoEnoughErr", Value=1006)]
		EErrorCode_CommError_OffLineTimeNoEnoughErr = 1006,
		[global::ProtoBuf.ProtoEnum(Name=@"EErrorCode_CommError_TigerSitDownIsFreeErr", Value=1007)]
		EErrorCode_CommError_TigerSitDownIsFreeErr = 1007,
		[global::ProtoBuf.ProtoEnum(Name=@"EErrorCode_CommError_NeedGolds", Value=1008)]
		EErrorCode_CommError_NeedGolds = 1008,
		[global::ProtoBuf.ProtoEnum(Name=@"EErrorCode_CommError_IpLimit", Value=1009)]
		EErrorCode_CommError_IpLimit = 1009,
		[global::ProtoBuf.ProtoEnum(Name=@"EErrorCode_CommError_VipLimit", Value=1010)]
		EErrorCode_CommError_VipLimit = 1010,
		[global::ProtoBuf.ProtoEnum(Name=@"EErrorCode_CommError_AccountLimit", Value=1011)]
		EErrorCode_CommError_AccountLimit = 1011,
		/// <summary>
		/// EPacketErrorCode_ProtoError sits apart at 2001, outside the 1001–1011 run.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"EPacketErrorCode_ProtoError", Value=2001)]
		EPacketErrorCode_ProtoError = 2001
	}
	
}
