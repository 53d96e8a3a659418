// Stand-in for the CMS host: a logger that writes to the console.
using System;

namespace EPiServer.Logging
{
    public interface ILogger
    {
        void Error(string message);
        void Debug(string message);
    }

    public static class LogManager
    {
        public static ILogger GetLogger()
        {
            return new ConsoleLogger();
        }

        private class ConsoleLogger : ILogger
        {
            public void Error(string message)
            {
                Console.Error.WriteLine("ERROR " + message);
            }

            /// <summary>
            /// Always prints, unlike the CMS logger, which skips disabled levels.
            /// </summary>
            public void Debug(string message)
            {
                Console.WriteLine("DEBUG " + message);
            }
        }
    }
}
