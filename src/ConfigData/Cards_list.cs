using System.Collections.Generic;
using UnityEngine;

namespace ConfigData
{
    /// <summary>
    /// The asset ConfigData/Cards_list that ConfigDataManager loads.
    /// </summary>
    public class Cards_list : ScriptableObject
    {
        public List<Cards> dataList;
    }
}
