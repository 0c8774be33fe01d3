/*
 * Drives the main window through two failed connects and then good ones. A missing port and a
 * device that answers too little each leave their own status. A later connect must still read
 * every logger value into the window.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PocketCTL.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void ConnectShowsTheLoggersValuesAfterFailedConnects()
        {
            using (Window w = new Window("--id CTL42"))
            {
                // A path beside the script's port that is never created, so the open fails and its
                // system message becomes the status.
                w.Type("comboBoxPort", w.Port + "-missing");
                w.Click("buttonConnect");
                Assert.Equal("No such file or directory", w.Status);
                // A device that answers too little to be a logger leaves its bytes behind.
                Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + w.Port + "-short " +
                    "\"SYSTEM:head -c1 >/dev/null; echo x; sleep 3\"") { UseShellExecute = false });
                // Waits up to 100 × 50 ms, five seconds in all, for socat to create the link
                // before the test types it.
                for (int i = 0; i < 100 && !File.Exists(w.Port + "-short"); i++) Thread.Sleep(50);
                w.Type("comboBoxPort", w.Port + "-short");
                w.Click("buttonConnect");
                Assert.Equal("Logger Not Connected", w.Status);
                w.Connect();
                Assert.Equal("Connected to CTL42", w.Status);
                Assert.Equal("CTL42", w.Text("textBoxID"));
                // These are the values the script's logger reports for the --id CTL42 run. The
                // phases grid below gets its first row, 100 readings at 10, from the same read.
                Assert.Equal("RAM size 16000, FSD 1000\nCLEAR, 0 readings", w.Text("labelLogger"));
                Assert.Equal("Battery left 90.0%", w.Text("labelBattery"));
                Assert.StartsWith("Logger time 01/01/1970", w.Text("labelLoggerTime"));
                Assert.Equal(new[] { "m", "mAD", "0", "1", "1", "4", "1", "0" }, new[] { w.Text("textBoxUnits"), w.Text("textBoxMode"),
                    w.Text("textBoxRefLevel"), w.Text("textBoxSensitivity"), w.Text("textBoxInputType"), w.Text("textBoxScale"),
                    w.Text("textBoxGradient"), w.Text("textBoxIntercept") });
                DataGridView phases = w.Get<DataGridView>("dataGridViewPhases");
                Assert.Equal("100", phases.Rows[0].Cells[0].Value.ToString());
                Assert.Equal("10", phases.Rows[0].Cells[1].Value.ToString());
                w.Click("buttonDisconnect");
                Assert.Equal("Disconnected", w.Status);
                // A second connect after Disconnect must succeed, so disconnecting leaves the port
                // usable again.
                w.Connect();
                Assert.Equal("Connected to CTL42", w.Status);
            }
        }
    }
}
