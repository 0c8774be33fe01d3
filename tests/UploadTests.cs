/*
 * Uploads a two-phase schedule with UTC times and a 30 s offset. It then checks that the file
 * named in the status line holds the ID and units header, plus each reading's shifted time and
 * scaled level.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PocketCTL.Tests
{
    public class UploadTests
    {
        [Fact]
        public void UploadWritesEachReadingAtItsTimeWithTheOffsetAndItsScaledValue()
        {
            using (Window w = new Window("--id CTL7 --levels 1800,1900,2050"))
            {
                w.Get<CheckBox>("checkBoxUTC").Checked = true;
                w.Get<NumericUpDown>("numericUpDownOffset").Value = 30;
                w.Connect();
                w.Click("buttonSync");
                // After Sync in UTC mode, the logger time read after its 12-character prefix must
                // lie within 5 s of UTC now.
                Assert.InRange((DateTime.Parse(w.Text("labelLoggerTime").Substring(12)) - DateTime.UtcNow).TotalSeconds, -5, 5);
                DateTime start = DateTime.UtcNow.AddHours(-1);
                w.Schedule(start, 3, 60, 2, 120);
                // Every expected time carries the 30 s offset. Readings fall at 60, 120 and 180 s,
                // then at 300 and 420 s in the 120 s phase. Levels repeat from 1800 once the list
                // of three is used up.
                start = start.AddSeconds(30);
                // DataDir lies under systemdrive, here a new folder.
                Environment.SetEnvironmentVariable("systemdrive", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
                w.Click("buttonUpload");
                Assert.StartsWith("5 readings uploaded ", w.Status);
                Assert.Equal(new[] { "CTL7,m",
                    start.AddSeconds(60).ToString("yyyy-MM-dd HH:mm:ss") + ",1.8",
                    start.AddSeconds(120).ToString("yyyy-MM-dd HH:mm:ss") + ",1.9",
                    start.AddSeconds(180).ToString("yyyy-MM-dd HH:mm:ss") + ",2.05",
                    start.AddSeconds(300).ToString("yyyy-MM-dd HH:mm:ss") + ",1.8",
                    start.AddSeconds(420).ToString("yyyy-MM-dd HH:mm:ss") + ",1.9" }, File.ReadAllLines(w.Status.Substring(w.Status.IndexOf(" into ") + 6)));
            }
        }
    }
}
