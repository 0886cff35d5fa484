using System;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }
}
