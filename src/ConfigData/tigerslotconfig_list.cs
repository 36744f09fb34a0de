using System.Collections.Generic;
using UnityEngine;

namespace ConfigData
{
    /// <summary>
    /// The asset ConfigData/tigerslotconfig_list that ConfigDataManager loads.
    /// </summary>
    public class tigerslotconfig_list : ScriptableObject
    {
        public List<tigerslotconfig> dataList;
    }
}
