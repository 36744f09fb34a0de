using UnityEngine;

/// <summary>
/// Pay-line row of the help panel: the line's number and its five cells lit on a 5x3 grid.
/// </summary>
public class ItemLineHelp : MonoBehaviour {
    public UILabel txtLineId;
    // Cells are named with their "col_row" after a '-', as the slot screen's frames are.
    public GameObject[] cells;

    public void ShowData(ConfigData.tigerline p_line)
    {
        txtLineId.text = p_line.lineid;
        string[] lineCells = { p_line.line1, p_line.line2, p_line.line3, p_line.line4, p_line.line5 };
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i].SetActive(System.Array.IndexOf(lineCells, cells[i].name.Split('-')[1]) > -1);
        }
    }
}
