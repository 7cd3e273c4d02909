using System;
using UnityEngine;

namespace CalneLor
{
    /// <summary>One replacing piece: the scene object it goes under, the path there, and the piece.</summary>
    [Serializable]
    public class UpdateData
    {
        public string rootNoteName = string.Empty;
        public string path = string.Empty;
        public GameObject note;
    }
}
