// Stand-in for the XLua plug-in (XLua.ObjectTranslator): moves C# values onto and off the stand-in Lua stack (see
// LuaEnv). Values stay C# objects; a nil slot is null.
using System;

namespace XLua
{
    public class ObjectTranslator
    {
        private readonly LuaEnv env;

        public ObjectTranslator(LuaEnv env)
        {
            this.env = env;
        }

        public void PushAny(IntPtr L, object o)
        {
            LuaDLL.Lua.Push(L, o);
        }

        /// <summary>Enums and structs keep their type on the stack.</summary>
        public void Push<T>(IntPtr L, T o)
        {
            LuaDLL.Lua.Push(L, o);
        }

        /// <summary>
        /// The value at index as the given type: null for nil, the value itself when it is of that type, else a
        /// numeric or enum conversion; anything else is an error.
        /// </summary>
        public object GetObject(IntPtr L, int index, Type type)
        {
            object o = LuaDLL.Lua.At(L, index);
            if (o == null || type.IsInstanceOfType(o))
                return o;
            if (type.IsEnum)
                return Enum.ToObject(type, Convert.ToInt64(o));
            if (o is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(o, type);
            throw new LuaException("can't convert " + o.GetType().FullName + " to " + type.FullName);
        }

        public void Get<T>(IntPtr L, int index, out T v)
        {
            object o = GetObject(L, index, typeof(T));
            v = o == null ? default(T) : (T)o;
        }

        /// <summary>A delegate pushed from C# comes back as itself; nil gives null.</summary>
        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            return (T)GetObject(L, index, typeof(T));
        }
    }
}
