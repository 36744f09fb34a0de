/*
 * Static holder for server-supplied settings, kept as strings even when numeric so that each user
 * parses them, as FaceBookSharePanel does with int.Parse on FBShareMaxCount, plus the exchange
 * item list and the Facebook share items.
 */
using System.Collections.Generic;


public class SeverConfig
{
    public static string ServerOpenFlag = "1";
    public static string ServerOpenDes = string.Empty;
    public static List<ExchangeItemInfo> exchangeItemList = new List<ExchangeItemInfo>();
    public static string UrlExchangeShop;  // 兑换商城配置
    public static string UrlslotOdds;  // slot 概率
    public static string ServiceMail = string.Empty;
    public static string LoginCheckUrl = string.Empty;
    public static string UrlNotes;//公告配置
    public static string SharedFreeCountPerDay;//当日分享赠送次数
    public static string UrlBuyGolds;//购买金币
    public static string UrlSlotDiamondOddsConfig;//b1，b4钻石模式配置
    public static string highRoomMaxBetCount;//高倍房间最大赌注
    public static string normalRoomMaxBetCount;//金度房间最大赌注
    public static string highRoomMinBetCount;//高金度房间最小赌注
    public static string normalRoomMinBetCount;//金度房间最小赌注
    public static string JackBonusMaxCount;//大奖奖池
	public static string FaceBookReview;//facebook审核期间
	public static string AppleReview;//apple审核期间
	public static string FBShareMaxCount;//facebook分享次数
	public static string FreeGoldsCount;//免费能拿的金币
    public static string diamondRatio;//钻石兑换金币比例

    public static List<FacebookShareItem> listFacebookShareItem = new List<FacebookShareItem>();//facebook分享列表

    /// <summary>
    /// Returns the first item with this Id, or null when none matches.
    /// </summary>
    public static ExchangeItemInfo GetExchangeItemById(int Id) {
        return SeverConfig.exchangeItemList.Find(p => p.Id == Id);
    }

    
}


/// <summary>
/// appLink, and picUrl outside review, are turned into Uri objects by FaceBookSharePanel, so they
/// must parse as absolute URIs.
/// </summary>
public class FacebookShareItem {
    public string title;
    public string picUrl;
    public string appLink;
}
