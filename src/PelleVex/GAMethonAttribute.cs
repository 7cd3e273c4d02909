using System;

namespace PelleVex
{
    /// <summary>
    /// Marks one method that a hot patch may replace. No patch is ever loaded here, so the
    /// marked method runs as written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property, Inherited = false)]
    public class GAMethonAttribute : Attribute
    {
    }
}
