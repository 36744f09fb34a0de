// Stands in for the game server's side of one client connection: the frames net_manager writes
// (4-byte little-endian length L, 2-byte little-endian packet id, L-2 bytes of protobuf) and the
// answer to each request, computed from the request and the account.
using System.Net.Sockets;
using gateproto;
using opcodes;
using ProtoBuf;

class Session
{
    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly Game game;
    readonly object sendLock = new object();
    public Account Acc;
    public bool InGame;

    public Session(TcpClient client, Game game)
    {
        this.client = client;
        this.game = game;
        stream = client.GetStream();
    }

    public void Run()
    {
        var head = new byte[6];
        try
        {
            while (ReadExact(head))
            {
                uint length = BitConverter.ToUInt32(head, 0);
                var body = new byte[length - 2];
                if (!ReadExact(body)) break;
                lock (game) Handle((Opcodes)BitConverter.ToUInt16(head, 4), new MemoryStream(body));
            }
        }
        catch (IOException)
        {
        }
        lock (game) game.Sessions.Remove(this);
        client.Close();
        Console.WriteLine("tcp closed " + Acc?.Id);
    }

    bool ReadExact(byte[] buf)
    {
        for (int read = 0; read < buf.Length;)
        {
            int n = stream.Read(buf, read, buf.Length - read);
            if (n <= 0) return false;
            read += n;
        }
        return true;
    }

    public void Send(Opcodes id, object msg)
    {
        var ms = new MemoryStream();
        Serializer.NonGeneric.Serialize(ms, msg);
        var frame = new byte[ms.Length + 6];
        BitConverter.GetBytes((uint)(ms.Length + 2)).CopyTo(frame, 0);
        BitConverter.GetBytes((ushort)id).CopyTo(frame, 4);
        ms.ToArray().CopyTo(frame, 6);
        try
        {
            lock (sendLock) stream.Write(frame);
        }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException)
        {
        }
    }

    void Ok(int packetType, int param1 = 0, string param2 = "") =>
        Send(Opcodes.CG_CommonResponse_CSRT, new CG_CommonResponse { packetType = packetType, param1 = param1, param2 = param2 });

    void Error(int packetType, int errorCode, string param1 = "") =>
        Send(Opcodes.CG_CommonErrorResponse_CSRT, new CG_CommonErrorResponse { packetType = packetType, errorCode = errorCode, param1 = param1, param2 = "" });

    public void SyncRole()
    {
        Account a = Acc;
        if (a.FbDay != DateTime.Today) a.FbCount = 0;
        Send(Opcodes.CG_SyncRoleData_CSQ, new CG_SyncRoleData
        {
            roleid = a.RoleId, rolename = a.RoleName, golds = (uint)a.Golds, diamond = (uint)a.Diamond, lv = 1, exp = 0,
            takeFreeGoldLeftSecond = (uint)Math.Max(0, Math.Ceiling((a.FreeGoldsAt - DateTime.Now).TotalSeconds)),
            gameId = a.GameId, FbCountDay = a.FbCount, vip = 0,
        });
    }

    public void SyncJackPot() => Send(Opcodes.GC_SynJackPotGolds_CSR, new GC_SynJackPotGolds { golds = game.JackPot });

    static T Read<T>(MemoryStream body) => Serializer.Deserialize<T>(body);

    void Handle(Opcodes id, MemoryStream body)
    {
        Console.WriteLine("tcp " + id + " " + Acc?.Id);
        if (id == Opcodes.CG_Login_CSQ)
        {
            Login(Read<CG_Login>(body));
            return;
        }
        if (Acc == null) return;
        Account a = Acc;
        switch (id)
        {
            case Opcodes.CG_CreateRole_CSQ:
                CG_CreateRole create = Read<CG_CreateRole>(body);
                if (a.RoleId == "")
                {
                    a.RoleId = "role" + a.GameId;
                    a.RoleName = create.rolename ?? "";
                }
                SyncRole();
                break;
            case Opcodes.CG_EnterGame_CSQ:
                InGame = true;
                Ok((int)Opcodes.CG_EnterGame_CSQ);
                SyncJackPot();
                break;
            case Opcodes.CG_QueryMail_CSQ:
                var mails = new GC_SyncMail();
                foreach (Mail m in a.Mails)
                    mails.mailList.Add(new S_SyncMailInfo { mailId = m.Id, MTile = m.Title, MContent = m.Content, MDate = m.Date, Golds = m.Golds, Diamond = m.Diamond, IsTakedAttach = m.Taken ? 1u : 0u });
                Send(Opcodes.GC_SyncMail_CSR, mails);
                break;
            case Opcodes.CG_ClientHeart_CSQ:
                break;
            case Opcodes.CG_TakeFreeGolds_CSQ:
                if (a.FreeGoldsAt > DateTime.Now)
                {
                    Error((int)Opcodes.CG_TakeFreeGolds_CSQ, Game.ER_Failed);
                    break;
                }
                game.AddGolds(a, Game.FreeGolds);
                a.FreeGoldsAt = DateTime.Now.AddSeconds(Game.FreeGoldsCoolDown);
                SyncRole();
                Ok((int)Opcodes.CG_TakeFreeGolds_CSQ, Game.FreeGolds);
                break;
            case Opcodes.CG_TakeMailAttach_CSQ:
                string mailId = Read<CG_TakeMailAttach>(body).mailId;
                Mail mail = a.Mails.Find(m => m.Id == mailId);
                if (mail == null || mail.Taken)
                {
                    Error((int)Opcodes.CG_TakeMailAttach_CSQ, Game.ER_Failed);
                    break;
                }
                mail.Taken = true;
                game.AddGolds(a, mail.Golds);
                a.Diamond += mail.Diamond;
                SyncRole();
                Ok((int)Opcodes.CG_TakeMailAttach_CSQ, (int)mail.Golds);
                break;
            case Opcodes.CG_SetNickName_CSQ:
                string name = Read<CG_SetNickName>(body).NickName ?? "";
                if (name.Length < 1 || name.Length > 20)
                {
                    Error((int)Opcodes.CG_SetNickName_CSQ, Game.ER_Failed);
                    break;
                }
                a.RoleName = name;
                SyncRole();
                Ok((int)Opcodes.CG_SetNickName_CSQ, 0, name);
                break;
            case Opcodes.CG_FeedBack_CSQ:
                CG_FeedBack fb = Read<CG_FeedBack>(body);
                if (string.IsNullOrEmpty(fb.email) || string.IsNullOrEmpty(fb.extraInfo))
                {
                    Error((int)Opcodes.CG_FeedBack_CSQ, Game.ER_Failed);
                    break;
                }
                Console.WriteLine("feedback from " + a.GameId + " <" + fb.email + ">: " + fb.extraInfo);
                Ok((int)Opcodes.CG_FeedBack_CSQ);
                break;
            case Opcodes.CG_ExchangeItem_CSQ:
                Exchange(Read<CG_ExchangeItem>(body));
                break;
            case Opcodes.CG_FBShareGetGolds_CSQ:
                if (a.FbDay != DateTime.Today) a.FbCount = 0;
                if (a.FbCount >= Game.FBShareMaxCount)
                {
                    Error((int)Opcodes.CG_FBShareGetGolds_CSQ, Game.ER_Failed);
                    break;
                }
                a.FbCount++;
                a.FbDay = DateTime.Today;
                game.AddGolds(a, Game.ShareGolds);
                SyncRole();
                Ok((int)Opcodes.CG_FBShareGetGolds_CSQ, Game.ShareGolds);
                break;
            case Opcodes.CG_TigerMachine_CSQ:
                EnterRoom(Read<CG_TigerMachine>(body).mtype);
                break;
            case Opcodes.CG_TigerSpin_CSQ:
                Spin(Read<CG_TigerSpin>(body).mbet);
                break;
            case Opcodes.CG_QueryDoubleCardRec_CSQ:
                SendDouble(1, a.Cards.Take(10));
                break;
            case Opcodes.CG_DoubleBet_CSQ:
                DoubleBet(Read<CG_DoubleBet>(body).btype);
                break;
            case Opcodes.CG_JackPotLuckyDraw_CSQ:
                if (a.Room == 0 || a.JackCount < Game.JackBonusMaxCount + 2)
                {
                    Error((int)Opcodes.CG_JackPotLuckyDraw_CSQ, Game.ER_Failed);
                    break;
                }
                int prize = game.JackPot / 10;
                game.JackPot -= prize;
                a.JackCount = 0;
                // The client adds param1 to its golds itself; the role data after it sets the total.
                game.AddGolds(a, prize);
                game.AddNews(3, Game.Title(a.Golds).ToString(), a.ShownName, prize.ToString());
                Ok((int)Opcodes.CG_JackPotLuckyDraw_CSQ, prize);
                SyncRole();
                foreach (Session s in game.Sessions) if (s.InGame) s.SyncJackPot();
                break;
            case Opcodes.CG_LeaveRoom_CSQ:
                a.Room = 0;
                SyncRole();
                Ok((int)Opcodes.CG_LeaveRoom_CSQ);
                break;
        }
    }

    void Login(CG_Login req)
    {
        if (!game.CheckToken(req.account, req.extParam2))
        {
            // LoginPanel shows errors whose packetType is the error opcode itself.
            Error((int)Opcodes.CG_CommonErrorResponse_CSRT, Game.ER_Failed);
            return;
        }
        Acc = game.GetAccount(req.account);
        if (!game.Sessions.Contains(this)) game.Sessions.Add(this);
        Send(Opcodes.CG_LoginSucceed_CSRT, new CG_LoginSucceed { account = Acc.Id });
        SyncRole();
    }

    void Exchange(CG_ExchangeItem req)
    {
        Account a = Acc;
        ExchangeItem item = Array.Find(Game.ExchangeItems, i => i.Id == req.itemId);
        if (item == null || (item.Golds == 0 && string.IsNullOrEmpty(req.email)))
        {
            Error((int)Opcodes.CG_ExchangeItem_CSQ, Game.ER_Failed);
            return;
        }
        if (a.Diamond < item.Price)
        {
            Error((int)Opcodes.CG_ExchangeItem_CSQ, Game.ER_NoDiamond);
            return;
        }
        a.Diamond -= item.Price;
        game.AddGolds(a, item.Golds);
        if (item.Golds == 0) Console.WriteLine("exchange of " + item.Name + " for " + a.GameId + " <" + req.email + ">: " + req.extraInfo);
        game.AddNews(4, Game.Title(a.Golds).ToString(), a.ShownName, item.Id.ToString());
        SyncRole();
        Ok((int)Opcodes.CG_ExchangeItem_CSQ, item.Golds);
    }

    // Golds room needs the golds room's minimum bet, the high room HighRoomGolds; param1 of the
    // refusal is the golds needed, param1 of the answer the room's free spins left.
    void EnterRoom(int mtype)
    {
        Account a = Acc;
        int need = mtype == 2 ? Game.HighRoomGolds : Game.NormalMinBet;
        if (a.Golds < need)
        {
            Error((int)Opcodes.CG_TigerMachine_CSQ, mtype == 2 ? Game.ER_NotEnoughVipGold : Game.ER_NotEnoughGold, need.ToString());
            return;
        }
        a.Room = mtype == 2 ? 2 : 1;
        a.JackCount++;      // TigerGamePanel's Start adds one to the jackpot bar
        Ok((int)Opcodes.CG_TigerMachine_CSQ, a.FreeSpins[a.Room]);
        SyncJackPot();
    }

    void Spin(int bet)
    {
        Account a = Acc;
        if (a.Room == 0 || bet <= 0)
        {
            Error((int)Opcodes.CG_TigerSpin_CSQ, Game.ER_Failed);
            return;
        }
        bool free = a.FreeSpins[a.Room] > 0;
        if (!free && a.Golds < bet)
        {
            Error((int)Opcodes.CG_TigerSpin_CSQ, Game.ER_NoGolds);
            return;
        }
        if (free)
            a.FreeSpins[a.Room]--;
        else
        {
            game.AddGolds(a, -bet);
            game.JackPot += bet / 20;
        }
        SpinResult res = game.Evaluate(game.DrawGrid(), a.Room, bet);
        a.FreeSpins[a.Room] += Game.FreeSpinsFor(res.Scatters);
        game.AddGolds(a, res.Golds);
        a.Diamond += res.Diamonds;
        a.LastWin = res.Golds;
        a.JackCount += res.Lines.Sum(l => l.bcount);
        if (res.Golds >= 5 * bet) game.AddNews(2, Game.Title(a.Golds).ToString(), a.ShownName, res.Golds.ToString());

        var info = new GC_SyncSlotInfo { winCount = res.Golds, winDiamond = res.Diamonds, leftFreeCount = a.FreeSpins[a.Room], curGoldsCount = (int)a.Golds, curDiamond = (int)a.Diamond };
        List<S_SyncSlotInfo>[] cols = { info.slotcol1, info.slotcol2, info.slotcol3, info.slotcol4, info.slotcol5 };
        for (int c = 0; c < 5; c++)
            for (int r = 0; r < 3; r++)
                cols[c].Add(new S_SyncSlotInfo { elementId = res.Grid[c, r] });
        info.lines.AddRange(res.Lines);
        Send(Opcodes.GC_SyncSlotInfo_CSR, info);
        SyncRole();
    }

    // Draws a card: a right pick doubles the last win (the golds grow by it), a wrong one loses it.
    void DoubleBet(int btype)
    {
        Account a = Acc;
        if (a.Room != 1 || a.LastWin <= 0)
        {
            Error((int)Opcodes.CG_DoubleBet_CSQ, Game.ER_Failed);
            return;
        }
        string card = game.CardIds[game.Rnd.Next(game.CardIds.Count)];
        a.Cards.Insert(0, card);
        if (game.DoubleWins(card, btype))
        {
            game.AddGolds(a, a.LastWin);
            a.LastWin *= 2;
        }
        else
        {
            game.AddGolds(a, -a.LastWin);
            a.LastWin = 0;
        }
        SendDouble(2, new[] { card });
        SyncRole();
    }

    void SendDouble(int otype, IEnumerable<string> cards)
    {
        var info = new GC_SyncDoubleInfo { otype = otype, wincount = Acc.LastWin, curGolds = (uint)Acc.Golds, curDiamond = (uint)Acc.Diamond };
        foreach (string c in cards) info.cardList.Add(new S_DoubleBetCardRecord { cardId = c });
        Send(Opcodes.GC_SyncDoubleInfo_CSR, info);
    }
}
