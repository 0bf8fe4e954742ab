// Stand-in for UnityEngine.Debug: log lines go to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        /// <summary>
        /// Internal here, while Unity's LogError and LogException are public.
        /// </summary>
        internal static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        internal static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }
    }
}
