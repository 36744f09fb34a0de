namespace ConfigData
{
    /// <summary>
    /// One pay line: its five cells, one a column, each "col_row" (e.g. "3_2").
    /// </summary>
    [System.Serializable]
    public class tigerline
    {
        public string lineid;
        public string line1;
        public string line2;
        public string line3;
        public string line4;
        public string line5;
    }
}
