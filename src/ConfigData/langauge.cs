namespace ConfigData
{
    /// <summary>
    /// One text in the four languages: 1 English, 2 Simplified Chinese, 3 Traditional Chinese, 4 Russian.
    /// </summary>
    [System.Serializable]
    public class langauge
    {
        public string id;
        public string lan1;
        public string lan2;
        public string lan3;
        public string lan4;
    }
}
