using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DorveTo;
using QlmLogging;
using Xunit;

namespace Security.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void LogEventsAreWrittenToTheLogFile()
        {
            string logFile = Path.Combine(Path.GetTempPath(), "qlm-" + Guid.NewGuid().ToString("N") + ".log");
            using (var log = new QlmLogEvent())
            {
                // The instance is disposed twice, here and again by using. The static LogEvent
                // calls below need no live instance.
                log.Dispose();
                // The log file path is static, so every LogEvent call in the process shares it.
                QlmLogEvent.QlmLogFile = logFile;
                QlmLogEvent.LogEvent(EventLogEntryType.Warning, 42, "Stores", "key not found");
                QlmLogEvent.LogEvent(EventLogEntryType.Error, 43, "Stores", "write failed");
            }

            string[] lines = File.ReadAllLines(logFile);
            // Each line ends with "[type] id, source: message". Any prefix in front of that is not
            // checked.
            Assert.Contains(lines, l => l.EndsWith("[Warning] 42, Stores: key not found"));
            Assert.Contains(lines, l => l.EndsWith("[Error] 43, Stores: write failed"));
        }

        [Fact]
        public void ResultMessagesAreCountedAndKeptByKind()
        {
            var results = new ResultDataMgr();
            results.AddMessage("activated", ResultData.EItemType.Information);
            results.AddMessage("expires soon", ResultData.EItemType.Warning);
            // This message is whitespace only.
            results.AddMessage(" ", ResultData.EItemType.Warning);
            Assert.False(results.HasError());

            results.AddMessage("key refused", ResultData.EItemType.Error);

            Assert.True(results.HasError());
            Assert.Equal(new[] { 1, 2, 1 }, new[] { results.NumInfoMessages, results.NumWarningMessages, results.NumErrorMessages });
            // A blank message is counted but not kept.
            Assert.Equal(new[] { "activated", "expires soon", "key refused" }, results.ListItems.Select(i => i.ItemValue));
            // The image index follows the item's kind, so the error item shows the error image.
            Assert.Equal(ResultData.IMG_ERROR, results.ListItems.Last().ImageIndex);
        }
    }
}
