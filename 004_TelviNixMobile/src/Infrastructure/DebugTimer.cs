/*
 * Provides static Start, Log and Stop methods whose bodies are empty, so calling them has no
 * effect.
 */
using System;

namespace TelviNix.Mobile.Infrastructure
{
    public static class DebugTimer
    {
        private static DateTime? lastTime;
        private static DateTime? startTime;

        public static void Start()
        {
        }

        public static void Log(string message)
        {
        }

        public static void Stop()
        {
        }
    }
}
