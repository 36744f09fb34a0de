/*
 * Facebook share dialog that rewards gold: it picks one configured share item, shares its link
 * through the Facebook SDK and, when the share returns a result, asks the server for the reward.
 * The server's answer arrives through the registered packet handler, which refreshes today's count
 * label and queues a tip with the amount or the error. Shares stop once today's count in RoleData
 * reaches the configured maximum.
 */
using UnityEngine;
using gateproto;
using opcodes;
using Facebook.Unity;
using System;

public class FaceBookSharePanel : UIDialog {
	public GameObject btnConfirm;
    public GameObject btnClose;
    public UILabel txtShareCount;
    public UILabel LanguageTxtTodayShareCount;
    public UILabel LanguageTxtShare;
    private FacebookShareItem item;

    void Start() {
        ShowLanguageTxt();
        UIEventListener.Get(btnConfirm).onClick = OnClickShare;
        UIEventListener.Get(btnClose).onClick = OnClickclose;
        SetShareTxtCount();
        ShowContent();
    }

    private void  ShowLanguageTxt() {
        LanguageTxtTodayShareCount.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1016") + ":";
        LanguageTxtShare.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1017");
    }

    public override void AddEventLisenter() {
        base.AddEventLisenter();
        common_package_handle.getInstance().addPacketHandle(handlerPacket);
    }

    public override void RemoveEventLisenter() {
        base.RemoveEventLisenter();
        common_package_handle.getInstance().removePacketHandle(handlerPacket);
    }

    private void OnClickShare(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        // int.Parse needs FBShareMaxCount to be a numeric string; at or above the cap the click
        // does nothing.
        if(RoleData.GetInstance().extraData.fbShareCountToday >= int.Parse(SeverConfig.FBShareMaxCount)) {
            return;
        }
        // item stays null unless ShowContent found exactly three share items.
        if(item != null) {
			// With FaceBookReview "0" the title gets the current date appended and no picture is
			// sent; any other value sends the plain title with the configured picture URL.
			if(SeverConfig.FaceBookReview == "0") {
				FB.ShareLink(new Uri (item.appLink),item.title+"_"+DateTime.Now.ToShortDateString(),string.Empty,null, HandleResult);
			} else {
				FB.ShareLink(new Uri (item.appLink),item.title,string.Empty,new Uri (item.picUrl), HandleResult);
			}

            }
    }

    private void ShowContent() {
        // NGUITools.RandomRange includes both bounds, so the index is 0, 1 or 2, matching the
        // three-item check below.
        int index = NGUITools.RandomRange(0, 2);
        if(SeverConfig.listFacebookShareItem.Count == 3) {
            FacebookShareItem vo = SeverConfig.listFacebookShareItem[index];
            item = vo;
        }
    }

    private void HandleResult(IResult result) {
        if (result == null)
        {
            return;
        }

        // Some platforms return the empty string instead of null.
        if (!string.IsNullOrEmpty(result.Error))
        {
            // An error is only logged and no reward is requested.
            NGUIDebug.Log(result.Error);
        }
        else if (result.Cancelled)
        {
            return;
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            // Reached only for a non-empty raw result with no error and no cancel, which triggers
            // the reward request.
            TakeShareGolds();
        }
        else
        {
            return;
        }
    }

    private void SetShareTxtCount() {
        // Shows e.g. "2/5" for two shares today with a cap of 5.
        txtShareCount.text = RoleData.GetInstance().extraData.fbShareCountToday.ToString() + "/" + SeverConfig.FBShareMaxCount;
    }

    private void TakeShareGolds() {
        Packet p = new Packet();
        // The request carries no fields; the reply decides the reward, which the handler reads
        // from param1.
        p.packageID = Opcodes.CG_FBShareGetGolds_CSQ;
        CG_FBShareGetGolds data = new CG_FBShareGetGolds();
        p.content = data;
        net_manager.getInstance().SendPacket(p);
    }

   private void loadFinish(System.Object p_param) {
    }

    private void OnClickclose(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        MonoSingleton<UIManager>.instance.PopPane(false);
    }

    private PACKET_HANDLE_STAT handlerPacket(Packet p_pkt) {
        if (p_pkt.packageID == Opcodes.CG_CommonResponse_CSRT) {
            gateproto.CG_CommonResponse rsp = p_pkt.content as gateproto.CG_CommonResponse;
            if (rsp != null) {
                if (rsp.packetType == (int)EPacketType.PacketType_FBShareGetGolds) {
                    SetShareTxtCount();
                    SoundKit.instance.playOneShot(Resources.Load("sound/mainuifreegoldsTake") as AudioClip);
                    TipInfo tipInfo = new TipInfo();
                    tipInfo.packType = rsp.packetType;
                    tipInfo.errorCode = 0;
                    // Fills ui_1002's {0} with the amount the server granted.
                    tipInfo.str = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1002").Replace("{0}", rsp.param1.ToString());
                    MonoSingleton<ScrollTipBarMananger>.instance.Enqueue(tipInfo);
                   
                }
            }

            return PACKET_HANDLE_STAT.PACKET_HANDLED;
        }
        // Error replies queue a tip but then fall through and report the packet as unhandled,
        // unlike success replies.
        if (p_pkt.packageID == Opcodes.CG_CommonErrorResponse_CSRT) {
            gateproto.CG_CommonErrorResponse rsp = p_pkt.content as gateproto.CG_CommonErrorResponse;
            if (rsp != null) {
                if (rsp.packetType == (int)EPacketType.PacketType_FBShareGetGolds) {
                    TipInfo tipInfo = new TipInfo();
                    tipInfo.packType = rsp.packetType;
                    tipInfo.errorCode = rsp.errorCode;
                    MonoSingleton<ScrollTipBarMananger>.instance.Enqueue(tipInfo);
                }
            }

        }
        return PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED;
    }
}
