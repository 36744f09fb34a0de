/*
 * Runs the feedback dialog: it fills its labels from the language table, sends the typed email and
 * extra text as one feedback request, and answers the server's common success and error responses.
 * Start sets up the labels and the buttons. AddEventLisenter and RemoveEventLisenter add
 * handlerPacket to the shared packet handler and take it off again, so replies are seen only
 * between those two calls. A matching success pops the pane and queues a tip. A matching error
 * only queues a tip.
 */
using gateproto;
using opcodes;
using UnityEngine;


public class FeedBackPanel : UIDialog {
    public GameObject btnClose;
    public GameObject btnConfirm;
    public UILabel txtEmail;
    public UILabel txtExtraInfo;

    public UILabel LanguageTxtCustomService;
    public UILabel LanguageTxtOtherInfo;
    public UILabel LanguageTxtFeedBack;
    void Start() {
        ShowLanguageTxt();
        UIEventListener.Get(this.btnClose).onClick = OnClickClose;
        UIEventListener.Get(this.btnConfirm).onClick = OnClickBtnConfirm;
    }
    private void ShowLanguageTxt() {
        LanguageTxtCustomService.text = ConfigDataManager.instance.GetLanguageStrById("ui_1020");
        LanguageTxtOtherInfo.text = ConfigDataManager.instance.GetLanguageStrById("ui_1022");
        LanguageTxtFeedBack.text = ConfigDataManager.instance.GetLanguageStrById("ui_1021");
    }
    /// <summary>
    /// Each override runs the base listener setup first and then registers handlerPacket; the
    /// remove override undoes the same registration.
    /// </summary>
    public override void AddEventLisenter() {
        base.AddEventLisenter();
        common_package_handle.getInstance().addPacketHandle(new FuncHadlePacket(this.handlerPacket));
    }
    public override void RemoveEventLisenter() {
        base.RemoveEventLisenter();
        common_package_handle.getInstance().removePacketHandle(new FuncHadlePacket(this.handlerPacket));
    }

    private void OnClickClose(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        UIManager.instance.PopPane(false);
    }

    private void OnClickBtnConfirm(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        // If either field is empty, nothing is sent and no message appears, so the press only
        // plays the click sound.
        if (string.IsNullOrEmpty(this.txtEmail.text) || string.IsNullOrEmpty(this.txtExtraInfo.text))
        {
            return;
        }


        // The request travels inside a Packet tagged with the feedback opcode. The server echoes
        // that same opcode as packetType in both common responses, which is how handlerPacket
        // matches replies.
        Packet pkt = new Packet();
        pkt.packageID = Opcodes.CG_FeedBack_CSQ;
        CG_FeedBack req = new CG_FeedBack();
        req.email = this.txtEmail.text;
        req.extraInfo = this.txtExtraInfo.text;
        pkt.content = req;
        net_manager.getInstance().SendPacket(pkt);
    }

    /// <summary>
    /// Any common response or common error response returns PACKET_HANDLED, even when its
    /// packetType is about another request. Only other packet ids return ZM_PACKET_UNHANDLED.
    /// </summary>
    private PACKET_HANDLE_STAT handlerPacket(Packet p_pkt)
    {
        if (p_pkt.packageID == Opcodes.CG_CommonResponse_CSRT)
        {
            CG_CommonResponse rsp = p_pkt.content as CG_CommonResponse;
            // Only a response to the feedback request closes this panel and shows the success tip.
            if (rsp != null && rsp.packetType == (int)Opcodes.CG_FeedBack_CSQ)
            {
                UIManager.instance.PopPane(false);
                // packType and errorCode are zeroed, and the tip text comes from the language
                // table.
                TipInfo info = new TipInfo();
                info.packType = 0;
                info.errorCode = 0;
                info.param1 = string.Empty;
                info.str = ConfigDataManager.instance.GetLanguageStrById("ui_1004");
                ScrollTipBarMananger.instance.Enqueue(info);
            }
            return PACKET_HANDLE_STAT.PACKET_HANDLED;
        }

        if (p_pkt.packageID == Opcodes.CG_CommonErrorResponse_CSRT)
        {
            CG_CommonErrorResponse rsp = p_pkt.content as CG_CommonErrorResponse;
            // On an error response to the feedback request the panel stays open so the player can
            // retry.
            if (rsp != null && rsp.packetType == (int)Opcodes.CG_FeedBack_CSQ)
            {
                TipInfo info = new TipInfo();
                info.packType = 0;
                info.errorCode = 0;
                info.param1 = string.Empty;
                info.str = ConfigDataManager.instance.GetLanguageStrById("ui_1009");
                ScrollTipBarMananger.instance.Enqueue(info);
            }
            return PACKET_HANDLE_STAT.PACKET_HANDLED;
        }
        return PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED;
    }
}
