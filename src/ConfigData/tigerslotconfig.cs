namespace ConfigData
{
    /// <summary>
    /// One slot element: its icon sprite; slottype 2 marks the scatter.
    /// </summary>
    [System.Serializable]
    public class tigerslotconfig
    {
        public string slot_element_id;
        public string icon;
        public int slottype;
    }
}
