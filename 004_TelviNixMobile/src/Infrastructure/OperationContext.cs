/*
 * Record of an operation kept in a file cache. Its text form is the name, the stack trace, a blank
 * line, then one "Key: Value" line per detail, joined with CRLF.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure
{
    public class OperationContext : ICachable
    {
        public string OperationName { get; set; }
        public string StackTrace { get; set; }
        public Dictionary<string, string> Details { get; set; } = new Dictionary<string, string>();
        public override string ToString()
        {
            var detailsString = string.Join("\r\n", Details.Select(d => $"{d.Key}: {d.Value}"));
            return $"{OperationName}\r\n{StackTrace}\r\n\r\n{detailsString}";
        }

        public string StoredPath { get; set; }
    }
}
