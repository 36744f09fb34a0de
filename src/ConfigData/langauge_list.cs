using System.Collections.Generic;
using UnityEngine;

namespace ConfigData
{
    /// <summary>
    /// The asset ConfigData/langauge_list that ConfigDataManager loads.
    /// </summary>
    public class langauge_list : ScriptableObject
    {
        public List<langauge> dataList;
    }
}
