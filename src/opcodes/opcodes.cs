/*
 * Maps each message kind in the opcodes namespace to a fixed number through protobuf-net contract
 * attributes. The 41 members cover 60001–60030 and 60032–60040, plus 62900 and 62901. The 32
 * members that also appear in opcodesClient.Opcodes have the same names and numbers there, so a
 * shared number means the same member in both enums. Nothing here holds state or depends on call
 * order.
 */
using ProtoBuf;
/// <summary>
/// Game operation codes
/// </summary>
namespace opcodes
{

	[global::ProtoBuf.ProtoContract(Name=@"Opcodes")]
	public enum Opcodes
	{
		
		/// <summary>
		/// No member uses 0, so default(Opcodes) is a value that names no message.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CG_Login_CSQ", Value=60001)]
		CG_Login_CSQ = 60001,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_LoginSucceed_CSRT", Value=60002)]
		CG_LoginSucceed_CSRT = 60002,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_LoginOut_CSQ", Value=60003)]
		CG_LoginOut_CSQ = 60003,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_CreateCharacter_CSQ", Value=60004)]
		CG_CreateCharacter_CSQ = 60004,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_SyncRoleData_CSQ", Value=60005)]
		CG_SyncRoleData_CSQ = 60005,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_CreateRole_CSQ", Value=60006)]
		CG_CreateRole_CSQ = 60006,
		[global::ProtoBuf.ProtoEnum(Name=@"GC_SyncPetData_CSR", Value=60007)]
		GC_SyncPetData_CSR = 60007,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_EnterGame_CSQ", Value=60008)]
		CG_EnterGame_CSQ = 60008,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_PetFunc_CSQ", Value=60009)]
		CG_PetFunc_CSQ = 60009,
		/// <summary>
		/// 62900 and 62901 lie far above the 600xx run even though they are listed between 60009
		/// and 60010. Each member's explicit Value, not its position in the list, decides its
		/// number.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CG_CommonResponse_CSRT", Value=62900)]
		CG_CommonResponse_CSRT = 62900,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_CommonErrorResponse_CSRT", Value=62901)]
		CG_CommonErrorResponse_CSRT = 62901,
		/// <summary>
		/// Numbering resumes at 60010 here, continuing the run broken by the two 629xx entries
		/// above.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"GC_SyncOffLineBonusData_CSR", Value=60010)]
		GC_SyncOffLineBonusData_CSR = 60010,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_OffLineBonusFunc_CSQ", Value=60011)]
		CG_OffLineBonusFunc_CSQ = 60011,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_StartBattle_CSQ", Value=60012)]
		CG_StartBattle_CSQ = 60012,
		[global::ProtoBuf.ProtoEnum(Name=@"GC_SyncBattleResult_CSR", Value=60013)]
		GC_SyncBattleResult_CSR = 60013,
		[global::ProtoBuf.ProtoEnum(Name=@"GC_SyncDaySign_CSR", Value=60014)]
		GC_SyncDaySign_CSR = 60014,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_DaySign_CSQ", Value=60015)]
		CG_DaySign_CSQ = 60015,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_TigerMachine_CSQ", Value=60016)]
		CG_TigerMachine_CSQ = 60016,
		[global::ProtoBuf.ProtoEnum(Name=@"GC_SyncTigerMachineData_CSR", Value=60017)]
		GC_SyncTigerMachineData_CSR = 60017,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_TigerSitDown_CSQ", Value=60018)]
		CG_TigerSitDown_CSQ = 60018,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_TigerSpin_CSQ", Value=60019)]
		CG_TigerSpin_CSQ = 60019,
		[global::ProtoBuf.ProtoEnum(Name=@"GC_SyncSlotInfo_CSR", Value=60020)]
		GC_SyncSlotInfo_CSR = 60020,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_TakeFreeGolds_CSQ", Value=60021)]
		CG_TakeFreeGolds_CSQ = 60021,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_QueryMail_CSQ", Value=60022)]
		CG_QueryMail_CSQ = 60022,
		[global::ProtoBuf.ProtoEnum(Name=@"GC_SyncMail_CSR", Value=60023)]
		GC_SyncMail_CSR = 60023,
		[global::ProtoBuf.ProtoEnum(Name=@"GC_SyncScrollBroadcast_CSR", Value=60024)]
		GC_SyncScrollBroadcast_CSR = 60024,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_ExchangeItem_CSQ", Value=60025)]
		CG_ExchangeItem_CSQ = 60025,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_FeedBack_CSQ", Value=60026)]
		CG_FeedBack_CSQ = 60026,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_TakeMailAttach_CSQ", Value=60027)]
		CG_TakeMailAttach_CSQ = 60027,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_DoubleBet_CSQ", Value=60028)]
		CG_DoubleBet_CSQ = 60028,
		[global::ProtoBuf.ProtoEnum(Name=@"GC_SyncDoubleInfo_CSR", Value=60029)]
		GC_SyncDoubleInfo_CSR = 60029,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_QueryDoubleCardRec_CSQ", Value=60030)]
		CG_QueryDoubleCardRec_CSQ = 60030,
		/// <summary>
		/// No member uses 60031, so the values jump from 60030 to 60032. A cast from 60031 gives a
		/// value that matches no named member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"GC_SynJackPotGolds_CSR", Value=60032)]
		GC_SynJackPotGolds_CSR = 60032,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_JackPotLuckyDraw_CSQ", Value=60033)]
		CG_JackPotLuckyDraw_CSQ = 60033,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_ClientHeart_CSQ", Value=60034)]
		CG_ClientHeart_CSQ = 60034,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_SetNickName_CSQ", Value=60035)]
		CG_SetNickName_CSQ = 60035,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_FBShareGetGolds_CSQ", Value=60036)]
		CG_FBShareGetGolds_CSQ = 60036,
		[global::ProtoBuf.ProtoEnum(Name=@"GC_SyncPaySuc_CSQ", Value=60037)]
		GC_SyncPaySuc_CSQ = 60037,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_LeaveRoom_CSQ", Value=60038)]
		CG_LeaveRoom_CSQ = 60038,
		[global::ProtoBuf.ProtoEnum(Name=@"CG_CommonNotify_CSNTF", Value=60039)]
		CG_CommonNotify_CSNTF = 60039,
		/// <summary>
		/// At 60040 this is the highest value in the 600xx run. Members from 60032 upward exist
		/// only in this enum and not in opcodesClient.Opcodes.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"CG_QueryPlayerData_CSQ", Value=60040)]
		CG_QueryPlayerData_CSQ = 60040
	}
	
}
