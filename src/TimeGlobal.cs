/*
 * Runs two repeating timers, both starting one second after Start: every second it counts down
 * takeFreeGoldLeftSecond in RoleData, stopping at zero, and every 20 seconds it sends an empty
 * CG_ClientHeart packet as a heartbeat.
 */
using UnityEngine;
using gateproto;
using opcodes;
/// <summary>
/// 心跳封包
/// </summary>
public class TimeGlobal : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("TimerHandler", 1f, 1f);
        InvokeRepeating("HeartPackt", 1f, 20f);
    }

    void TimerHandler()
    {
        if (RoleData.GetInstance().extraData.takeFreeGoldLeftSecond > 0)
        {
            RoleData.GetInstance().extraData.takeFreeGoldLeftSecond--;
            if (RoleData.GetInstance().extraData.takeFreeGoldLeftSecond < 0)
            {
                RoleData.GetInstance().extraData.takeFreeGoldLeftSecond = 0;
            }
        }
    }
    void HeartPackt()
    {
        Packet pkt = new Packet();
        pkt.packageID = Opcodes.CG_ClientHeart_CSQ;
        CG_ClientHeart val = new CG_ClientHeart();
        pkt.content = val;
        net_manager.getInstance().SendPacket(pkt);
    }
}
