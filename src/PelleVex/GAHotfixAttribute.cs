using System;

namespace PelleVex
{
    /// <summary>
    /// Marks a class whose methods may be replaced by a hot patch (as XLua's Hotfix does). No
    /// patch is ever loaded here, so the marked code runs as written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public class GAHotfixAttribute : Attribute
    {
    }
}
