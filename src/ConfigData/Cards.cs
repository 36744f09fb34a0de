namespace ConfigData
{
    /// <summary>
    /// One card of the double game and its icon sprite.
    /// </summary>
    [System.Serializable]
    public class Cards
    {
        public string id;
        public string icon;
    }
}
