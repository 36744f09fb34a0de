/*
 * Client-side player state held in one lazily created RoleData instance: account and role
 * identity, gold and other counters, pets, mail and double-bet results, plus ExtraData and
 * OffLineParkData records. Mail read state is kept apart from server mail: mailLocalDataList holds
 * one id/flag entry per known mail and is saved to and loaded from PlayerPrefs as JSON, while
 * GetNewMail merges the server mailList into it and counts unread entries. Gold changes go through
 * AddGolds and SubGolds, and GetLvTitleByGolds maps the total to a title tier.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public class RoleData
{
    private string mRoleId;
    private string mRoleJsonData;
    private string mRoleName;
    private string mAccountId;
    private uint mgolds;
    private uint mdiamond;
    private uint mlv;
    private uint mexp;
    private string mpackJsonData;
    private uint mvip;
    private string mGameId;
    
    public OffLineParkData offLineParkData = new OffLineParkData();
    public ExtraData extraData = new ExtraData();
    public List<gateproto.S_PetInfo> listPets = new List<gateproto.S_PetInfo>();
    public List<gateproto.S_SyncMailInfo> mailList = new List<gateproto.S_SyncMailInfo>();
    public int doubelBetWinCount;
    public List<gateproto.S_DoubleBetCardRecord> curDoubleResult = new List<gateproto.S_DoubleBetCardRecord>();
   
    public List<MailLoackDataInfo> mailLocalDataList = new List<MailLoackDataInfo>();

    /// <summary>
    /// Head id used until another is assigned.
    /// </summary>
    private string mHeadId = "1001";

    #region
    public string RoleId {
    	set { mRoleId = value; }
    	get { return mRoleId; }
    }

    public string RoleJsonData {
    	set { mRoleJsonData = value; }
    	get { return mRoleJsonData; }
    }

    public string RoleName {
    	set { mRoleName = value; }
    	get { return mRoleName; }
    }

    public string AccountId {
    	set { mAccountId = value; }
    	get { return mAccountId; }
    }

    public uint Golds {
        set { mgolds = value; }
        get { return mgolds; }
    }

    public uint Diamond {
        set { mdiamond = value;  }
        get { return mdiamond;  }
    }

    public uint Lv {
    	set { mlv = value; }
    	get { return mlv; }
    }

    public uint Exp {
    	set { mexp = value; }
    	get { return mexp; }
    }

    public string PackJsonData {
    	set { mpackJsonData = value; }
    	get { return mpackJsonData; }
    }

    public uint Vip {
        set { mvip = value;  }
        get { return mvip;  }
    }

    public string GameId {
    	set { mGameId = value; }
    	get { return mGameId; }
    }

    public string HeadId {
        set { mHeadId = value; }
        get { return mHeadId; }
    }
    #endregion

    private static RoleData _instance;

    /// <summary>
    /// Created on the first call and shared by every caller afterwards.
    /// </summary>
    public static RoleData GetInstance() {
        if(_instance == null) {
            _instance = new RoleData();
        }
        return _instance;
    }

    public void AddGolds(uint golds) {
        // No upper clamp; in an unchecked context a total past uint.MaxValue wraps around.
        mgolds += golds;
    }

    public void SubGolds(uint p_golds) {
        // Clamps at zero instead of wrapping: 300 gold minus 500 leaves 0.
        if (p_golds > mgolds) {
            mgolds = 0;
        } else {
            mgolds -= p_golds;
        }
    }

    public void SetMailReadFlag(string mailId) {
        // Marks every entry with this id, duplicates included, and saves even when none matched.
        for (int i = 0; i < mailLocalDataList.Count;i++ ) {
            if (mailLocalDataList[i].mailId == mailId) {
                mailLocalDataList[i].readflag = 1;
            }
        }
        SaveLocalMailData();
    }

    public void SaveLocalMailData() {
        // Both branches store the same string; any serialization or storage exception is
        // swallowed, leaving the previously saved value in place.
        try {
            string str = JsonMapper.ToJson(mailLocalDataList);
            Debug.Log("mailstr" + str);
            if (String.IsNullOrEmpty(PlayerPrefs.GetString("localMail"))) {
                PlayerPrefs.SetString("localMail", str);
            }else {
                PlayerPrefs.SetString("localMail", str);
            }
        }catch(Exception) {

        }
    }

    public void GetLocalMailData() {
        try {
            string str = string.Empty;
            // Keeps the current list when nothing is stored; a parse failure is logged and the
            // list is left as it was.
            if (!String.IsNullOrEmpty(PlayerPrefs.GetString("localMail"))) {
                str = PlayerPrefs.GetString("localMail");
                mailLocalDataList = JsonMapper.ToObject<List<MailLoackDataInfo>>(str);
            }
        }catch(Exception e) {
            Debug.Log(e);
        }
    }

    public int GetNewMail() {
        int count = 0;
        // With no local entries yet, every server mail is seeded as unread.
        if (mailLocalDataList == null||mailLocalDataList.Count <= 0) {
            mailLocalDataList = new List<MailLoackDataInfo>();
           for(int i = 0; i < mailList.Count; i++) {
               MailLoackDataInfo info = new MailLoackDataInfo();
               info.mailId = mailList[i].mailId;
               info.readflag = 0;
               this.mailLocalDataList.Add(info);
           }
        }
        
        int addCount = 0;
        for (int i = 0; i < mailList.Count; i++) {
            addCount = 0;
            // addCount counts local entries with a different id; it equals the list size only when
            // the mail is not yet known, and then the mail is appended as unread.
            for (int p = 0; p < mailLocalDataList.Count; p++) {
               
                if (mailLocalDataList[p].mailId != mailList[i].mailId) {
                    addCount++;
                }
            }

            if (addCount == mailLocalDataList.Count) {
                MailLoackDataInfo info = new MailLoackDataInfo();
                info.mailId = mailList[i].mailId;
                info.readflag = 0;
                mailLocalDataList.Add(info);
            } 
        }

        // Counts unread local entries, including ones whose mail is no longer in mailList; e.g.
        // local [A read, B unread] with server [A, C] adds C and returns 2. The merged list is not
        // saved here.
        for (int i = 0; i < mailLocalDataList.Count; i++) {
            
            if (mailLocalDataList[i].readflag == 0) {
                count++;
            }
        }
        return count;
    }

    public int GetLvTitleByGolds() {
        int title = 1;
        // Tiers: up to 5000 gives 1 (5000 itself stays 1), 5001–9999 gives 2, 10000–49999 gives 3,
        // 50000–149999 gives 4, 150000–699999 gives 5, and 700000 or more gives 6.
        if (this.Golds > 5000 && this.Golds < 10000) {
            title = 2;
        } else if (this.Golds >= 10000 && this.Golds < 50000) {
            title = 3;
        } else if (this.Golds >= 50000 && this.Golds < 150000) {
            title = 4;
        } else if (this.Golds >= 150000 && this.Golds < 700000) {
            title = 5;
        } else if (this.Golds >= 700000) {
            title = 6;
        }
        return title;
    }

}

public class OffLineParkData {
    private string mpid;
    private int mStartTime;
    private int mOffLineTime;
    private int mTotalTime;
    #region
    public string Pid {
        get { return mpid; }
        set { mpid = value; }
    }

    public int StartTime {
        get { return mStartTime; }
        set { mStartTime = value; }
    }

    public int OffLineTime {
        get { return mOffLineTime; }
        set { mOffLineTime = value; }
    }

    public int TotalTime {
        get { return mTotalTime; }
        set { mTotalTime = value; }
    }
    #endregion
}

public class ExtraData {
    public long daySignTime = 0; // 当天签到时间
    public long DaySignFlag = 0;  // 当天签到标示
    public long takedFreeGoldsTime = 0; // 上次领取免费金币时间
    public int takeFreeGoldLeftSecond = 0;    // 领取免费金币剩余时间
    public int spinTotalCount = 0;        // 津度模式时拉杆总数量
    public long betTotalCount = 0;        // 拉杆数
    public long winGoldsCount = 0;    // 中奖金币总数
    public long winDiamondCount = 0;  // 中奖钻石总数
    public int exchangeCount = 0; // 兑换次数
    public int buyRMBCount = 0; // 购买金币总次数
    public int IsWatched = 0; // 是否观看引导
    public int ControlType = 0; //  欧科类型
    public long ControlExpireTime = 0; //  欧科到期时间
    public int vipLv = 0; // vip等级
    public int vipExp = 0; // vip 经验
    public long fbShareTotalCount = 0;  // facebook分享总次数
    public int fbShareCountToday = 0; // facebook当天分享次数
    public int shareTimeDay = 0;  // 当前天
    public int ConNoWinCount = 0;
    public List<gateproto.S_DoubleBetCardRecord> doubleCardList = new List<gateproto.S_DoubleBetCardRecord>();//滚动结果

}

/// <summary>
/// Local read state of one mail: readflag 0 means unread and 1 means read.
/// </summary>
public class MailLoackDataInfo {
    public string mailId;
    public int readflag;
}
