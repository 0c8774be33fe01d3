/*
 * Writes the ID and the eight setting boxes to the logger and reads them back. It then checks the
 * level the window computes from the raw readings the script's logger returns for --levels. Errors
 * from refused or unparsable values end up in the status bar without stopping later buttons.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace PocketCTL.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SetIdWritesTheIdThatIsReadBack()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.Type("textBoxID", "RIVER7");
                w.Click("buttonSetID");
                Assert.Equal("ID set", w.Status);
                // Connecting again reads the ID back from the logger, so the status shows the
                // write reached it.
                w.Connect();
                Assert.Equal("Connected to RIVER7", w.Status);
            }
        }

        [Fact]
        public void WriteSendsEachChangedBoxButNoEmptyOne()
        {
            using (Window w = new Window())
            {
                w.Connect();
                string[] boxes = { "textBoxUnits", "textBoxMode", "textBoxRefLevel", "textBoxSensitivity", "textBoxInputType", "textBoxScale", "textBoxGradient", "textBoxIntercept" };
                string[] values = { "ft", "", "5", "2", "2", "8", "2.5", "-1" };
                for (int i = 0; i < boxes.Length; i++) w.Type(boxes[i], values[i]);
                w.Click("buttonWrite");
                Assert.Equal("Settings written", w.Status);
                // The empty Mode box is not sent and afterwards shows the logger's existing mAD.
                // Every other box keeps what was typed.
                values[1] = "mAD";
                Assert.Equal(values, Array.ConvertAll(boxes, w.Text));
                // Writing input type 2 raised the full scale from 1000 to 2000.
                Assert.StartsWith("RAM size 16000, FSD 2000", w.Text("labelLogger"));
            }
        }

        [Fact]
        public void ARefusedOrUnreadableValueShowsItsErrorAndTheWindowGoesOn()
        {
            using (Window w = new Window("--levels 1500"))
            {
                w.Connect();
                w.Type("textBoxInputType", "9");
                w.Click("buttonWrite");
                Assert.Equal("error - Setting Inputtype", w.Status);
                w.Type("textBoxInputType", "1");
                w.Type("textBoxUnits", "123456789");
                w.Click("buttonWrite");
                Assert.Equal("error - Setting Units", w.Status);
                w.Type("textBoxUnits", "m");
                w.Type("textBoxGradient", "steep");
                w.Click("buttonWrite");
                // A gradient that does not parse stops the write, and the status shows the parse
                // exception's own message.
                Assert.Equal("Input string was not in a correct format.", w.Status);
                w.Click("buttonReadLevel");
                // Input type 1 has a full scale of 1000, so with the default gradient 1 and
                // intercept 0, raw 1500 gives 1.5 m.
                Assert.Equal("Level 1.5 m (raw 1500)", w.Text("labelLevel"));
            }
        }

        [Fact]
        public void ReadLevelScalesTheRawLevelByTheFullScaleOfTheInputType()
        {
            using (Window w = new Window("--levels 1800"))
            {
                w.Connect();
                w.Type("textBoxInputType", "2");
                w.Type("textBoxGradient", "10");
                w.Type("textBoxIntercept", "2");
                w.Click("buttonWrite");
                w.Click("buttonReadLevel");
                // Raw 1800 over the input type 2 full scale of 2000 gives 0.9; times gradient 10
                // plus intercept 2 gives 11.
                Assert.Equal("Level 11 m (raw 1800)", w.Text("labelLevel"));
            }
        }

        [Fact]
        public void CalibrationSetsTheInterceptFromTheTruncatedAverageOfTenReadings()
        {
            // Ten readings of 1000, 1001, 1001, ... sum to 10006 (then 10007): the average is 1000.
            using (Window w = new Window("--levels 1000,1001,1001"))
            {
                w.Connect();
                w.Type("textBoxRefLevel", "2");
                w.Click("buttonMBGL");
                Assert.Equal("Calibrated to mBGL", w.Status);
                // The average 1000 scales to 1.0, so the intercept becomes the reference level
                // minus gradient times that: 2 - (-101.97 × 1.0) = 103.97.
                Assert.Equal(-101.97, double.Parse(w.Text("textBoxGradient")));
                Assert.Equal(103.97, double.Parse(w.Text("textBoxIntercept")), 6);
                // The level shown afterwards comes from the next reading, raw 1001, through the
                // new gradient and intercept.
                Assert.Equal("Level " + (-101.97 * 1.001 + 2 + 101.97) + " m (raw 1001)", w.Text("labelLevel"));
                w.Click("buttonMAD");
                Assert.Equal(101.97, double.Parse(w.Text("textBoxGradient")));
                // mAD flips the gradient's sign, so the intercept becomes 2 - 101.97 × 1.0 =
                // -99.97.
                Assert.Equal(-99.97, double.Parse(w.Text("textBoxIntercept")), 6);
            }
        }

        [Fact]
        public void KeepAliveRefreshesTheLoggerTimeAndBattery()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.Type("labelLoggerTime", "");
                w.Type("labelBattery", "");
                // Pumps the message loop for 1.5 s, so the keep-alive refresh can refill the two
                // labels emptied above while the test thread waits.
                for (DateTime end = DateTime.Now.AddSeconds(1.5); DateTime.Now < end; ) Application.DoEvents();
                Assert.StartsWith("Logger time 01/01/1970", w.Text("labelLoggerTime"));
                Assert.Equal("Battery left 90.0%", w.Text("labelBattery"));
            }
        }
    }
}
