namespace ConfigData
{
    /// <summary>
    /// Returned by ConfigDataManager.GetMonsterById; nothing reads a field of it.
    /// </summary>
    [System.Serializable]
    public class monster
    {
    }
}
