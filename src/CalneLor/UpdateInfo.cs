using System.Collections.Generic;
using UnityEngine;

namespace CalneLor
{
    /// <summary>The pieces that an update view brings to replace pieces of the loaded scene.</summary>
    public class UpdateInfo : MonoBehaviour
    {
        public List<UpdateData> updateDatas = new List<UpdateData>();
    }
}
