using System.Collections.Generic;
using UnityEngine;

namespace ConfigData
{
    /// <summary>
    /// The asset ConfigData/tigerline_list that ConfigDataManager loads.
    /// </summary>
    public class tigerline_list : ScriptableObject
    {
        public List<tigerline> dataList;
    }
}
