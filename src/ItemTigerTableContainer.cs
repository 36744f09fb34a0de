using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Row of the machine lobby holding up to 18 tables; a table is shown for each machine given.
/// </summary>
public class ItemTigerTableContainer : MonoBehaviour {
    public GameObject[] tables;

    public void ShowData(List<gateproto.S_TigerMachineInfo> p_machines)
    {
        for (int i = 0; i < tables.Length; i++)
        {
            tables[i].SetActive(i < p_machines.Count);
        }
    }
}
