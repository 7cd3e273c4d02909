// Stand-in for the XLua plug-in (XLua.HotfixAttribute): marks a type whose members XLua may hot-patch; no Lua runs here.
using System;

namespace XLua
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public class HotfixAttribute : Attribute
    {
        private readonly string group;

        public HotfixAttribute()
        {
        }

        /// <summary>The hot-patch group the type belongs to.</summary>
        public HotfixAttribute(string group)
        {
            this.group = group;
        }

        public string Group
        {
            get { return group; }
        }
    }
}
