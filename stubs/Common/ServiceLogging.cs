// Stands in for the maker's service logger (Rendario.Applications.Perseus.ServiceLogger), which no
// registry serves.
using System;
using System.Collections.Generic;

namespace Rendario.Applications.Perseus.ServiceLogger
{
    /// <summary>
    /// The log that the aligners write their warnings to; each warning also goes to the output.
    /// </summary>
    public static class ServiceLogging
    {
        private static readonly List<string> warnings = new List<string>();

        public static void Warn(string message)
        {
            warnings.Add(message);
            Console.WriteLine("Warning: " + message);
        }

        public static void Reset()
        {
            warnings.Clear();
        }
    }
}
