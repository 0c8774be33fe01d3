/*
 * Drives one logger over one serial port from a single window. A background thread polls the port
 * and hands each received byte to the logger's OnRxChar, while the buttons call the logger's
 * getters and setters on the UI thread. Most buttons go through run, which catches any exception,
 * shows it in the status line and then refreshes every field through showLogger. A one-second
 * timer nudges the logger while it is connected and not uploading. UseUTC and UploadOffset are
 * static so that other classes can read the choices made in the window.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using PocketCTL.Properties;

namespace PocketCTL
{
    /// <summary>
    /// The main window: one serial port and one logger over it. Every job shows its error in the
    /// status line and leaves the window usable.
    /// </summary>
    public partial class FormWindowsCTL : Form
    {
        /// <summary>
        /// The clock the logger's times follow: UTC when set, else the PC's local time.
        /// </summary>
        public static bool UseUTC = false;
        /// <summary>
        /// Seconds added to every reading's time in getTimeOfReading.
        /// </summary>
        public static int UploadOffset = 0;
        /// <summary>
        /// Replaced by buttonConnect_Click when another port name is chosen; readPort reads this
        /// field on every pass, so it follows the swap.
        /// </summary>
        private SerialPort port = new SerialPort();
        /// <summary>
        /// Built once in the constructor. Later ports reach it through updateComPort rather than
        /// through a new logger.
        /// </summary>
        private logger mylogger;

        public FormWindowsCTL()
        {
            InitializeComponent();
            // Built before the reader thread starts, so readPort never finds mylogger null.
            mylogger = new logger(ref port);
            comboBoxPort.Items.AddRange(SerialPort.GetPortNames());
            // Restores the colour that buttonColour_Click saved as an HTML colour string.
            labelLevel.ForeColor = ColorTranslator.FromHtml(Settings.Default.color);
            // Mono never raises SerialPort.DataReceived, so this thread hands each byte on.
            Thread reader = new Thread(readPort);
            // A background thread does not keep the process running once the window has closed.
            reader.IsBackground = true;
            reader.Start();
        }
        private void readPort()
        {
            // The loop stops once the form is disposed. Until then it runs whether or not a port
            // is open.
            while (!IsDisposed)
            {
                try
                {
                    // The port is read afresh each time, since Connect may swap or close it.
                    SerialPort p = port;
                    // ReadByte is called only when a byte is already waiting, so it returns at
                    // once instead of blocking. OnRxChar therefore runs on this thread, not on the
                    // UI thread.
                    if (p.IsOpen && p.BytesToRead > 0)
                        mylogger.OnRxChar((byte)p.ReadByte());
                    else
                        Thread.Sleep(5);
                }
                catch
                {
                    // Any exception, for example a port closed between the checks and the read, is
                    // swallowed. The loop retries after 5 ms, so the thread survives a disconnect
                    // or a port swap.
                    Thread.Sleep(5);
                }
            }
        }
        private void status(string s)
        {
            toolStripStatusLabel.Text = s;
        }
        /// <summary>
        /// Shows what the logger last read back; the status and the number of readings are read
        /// afresh.
        /// </summary>
        private void showLogger()
        {
            string state = mylogger.getStrStatus();
            // The flag words are appended after the status text, for example "... WARM UP LOST
            // POWER".
            if (mylogger.WarmUp) state += " WARM UP";
            if (mylogger.LostPower) state += " LOST POWER";
            // Refreshes the count before NoReadings is read on the next line.
            mylogger.readNumReadings();
            labelLogger.Text = "RAM size " + mylogger.RamSize + ", FSD " + mylogger.FSD + "\n" +
                state + ", " + mylogger.NoReadings + " readings";
            textBoxID.Text = mylogger.ID;
            textBoxUnits.Text = mylogger.Units;
            textBoxMode.Text = mylogger.Mode;
            textBoxRefLevel.Text = mylogger.ReferenceLevel;
            textBoxSensitivity.Text = mylogger.Sensitivity;
            textBoxInputType.Text = mylogger.InputType;
            textBoxScale.Text = mylogger.ScaleFactor;
            textBoxGradient.Text = mylogger.Gradient.ToString();
            textBoxIntercept.Text = mylogger.Intercept.ToString();
            dateTimePickerStart.Value = mylogger.TimeStart;
            dataGridViewPhases.Rows.Clear();
            // Each row holds a reading count and the interval in seconds, the same two columns
            // that buttonSchedule_Click reads back.
            for (int i = 0; i < mylogger.NumPhases; i++)
                dataGridViewPhases.Rows.Add(mylogger.PhaseCount[i], mylogger.PhaseInterval[i].TotalSeconds);
            showTime();
        }
        private void showTime()
        {
            labelLoggerTime.Text = "Logger time " + mylogger.getLoggerTime();
            labelBattery.Text = "Battery left " + mylogger.getBatLife();
        }
        private void showLevel()
        {
            double level = mylogger.readLevel();
            // Shows the scaled value from readLevel together with the raw Level.
            labelLevel.Text = "Level " + level + " " + mylogger.Units + " (raw " + mylogger.Level + ")";
        }
        /// <summary>
        /// An empty box is never sent: a setter given "" would send a bare read.
        /// </summary>
        private static bool changed(TextBox box, string value)
        {
            // For example, a box holding "m" against a logger value of "m" gives false, "" gives
            // false, and "mm" gives true.
            return box.Text != "" && box.Text != value;
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // A new SerialPort is made only when the chosen name differs; otherwise Connect
                // reuses the current port.
                if (comboBoxPort.Text != port.PortName)
                {
                    SerialPort newport = new SerialPort(comboBoxPort.Text);
                    // The logger is given the new port before the field is replaced.
                    mylogger.updateComPort(ref newport);
                    port = newport;
                }
                // A failure in Connect or in showLogger reaches the catch, and the status line
                // shows its message.
                mylogger.Connect();
                showLogger();
                status("Connected to " + mylogger.ID);
            }
            catch (Exception ex)
            {
                status(ex.Message);
            }
        }
        private void buttonDisconnect_Click(object sender, EventArgs e)
        {
            mylogger.Disconnect();
            status("Disconnected");
        }
        /// <summary>
        /// Runs a job on the connected logger, then shows what it read back.
        /// </summary>
        private void run(Action job, string done)
        {
            // If the job throws, showLogger is skipped, so the fields keep their old values and
            // only the error is shown.
            try
            {
                job();
                showLogger();
                status(done);
            }
            catch (Exception ex)
            {
                status(ex.Message);
            }
        }
        private void buttonSetID_Click(object sender, EventArgs e)
        {
            run(delegate { if (textBoxID.Text != "") mylogger.ID = textBoxID.Text; }, "ID set");
        }
        private void buttonWrite_Click(object sender, EventArgs e)
        {
            run(delegate
            {
                if (changed(textBoxUnits, mylogger.Units)) mylogger.Units = textBoxUnits.Text;
                if (changed(textBoxMode, mylogger.Mode)) mylogger.Mode = textBoxMode.Text;
                if (changed(textBoxRefLevel, mylogger.ReferenceLevel)) mylogger.ReferenceLevel = textBoxRefLevel.Text;
                if (changed(textBoxSensitivity, mylogger.Sensitivity)) mylogger.Sensitivity = textBoxSensitivity.Text;
                if (changed(textBoxInputType, mylogger.InputType)) mylogger.InputType = textBoxInputType.Text;
                if (changed(textBoxScale, mylogger.ScaleFactor)) mylogger.ScaleFactor = textBoxScale.Text;
                // Gradient and Intercept are compared as the text of ToString, so "1.0" against a
                // value of 1 counts as changed and is sent.
                if (changed(textBoxGradient, mylogger.Gradient.ToString())) mylogger.Gradient = Convert.ToDouble(textBoxGradient.Text);
                if (changed(textBoxIntercept, mylogger.Intercept.ToString())) mylogger.Intercept = Convert.ToDouble(textBoxIntercept.Text);
            }, "Settings written");
        }
        private void buttonMBGL_Click(object sender, EventArgs e)
        {
            // Sends the sensitivity and reference level as typed, even if Write has not stored
            // them. showLevel then reads the level afresh.
            run(delegate { mylogger.setMBGL(textBoxSensitivity.Text, textBoxRefLevel.Text); showLevel(); }, "Calibrated to mBGL");
        }
        private void buttonMAD_Click(object sender, EventArgs e)
        {
            run(delegate { mylogger.setMAD(textBoxSensitivity.Text, textBoxRefLevel.Text); showLevel(); }, "Calibrated to mAD");
        }
        private void buttonReadLevel_Click(object sender, EventArgs e)
        {
            run(showLevel, "Level read");
        }
        private void buttonSchedule_Click(object sender, EventArgs e)
        {
            run(delegate
            {
                // When users can add rows, the grid keeps one blank placeholder row that must not
                // count as a phase. For example, three grid rows give two phases.
                int phases = dataGridViewPhases.Rows.Count - (dataGridViewPhases.AllowUserToAddRows ? 1 : 0);
                int[] counts = new int[phases];
                TimeSpan[] intervals = new TimeSpan[phases];
                for (int i = 0; i < phases; i++)
                {
                    // The cells hold whatever was typed. Text that is not a number makes Convert
                    // throw, and the schedule is then not written.
                    counts[i] = Convert.ToInt32(dataGridViewPhases.Rows[i].Cells[0].Value);
                    intervals[i] = TimeSpan.FromSeconds(Convert.ToDouble(dataGridViewPhases.Rows[i].Cells[1].Value));
                }
                // The schedule is written before the start time, and the phase count is passed as
                // text.
                mylogger.setParams(phases.ToString(), counts, intervals);
                mylogger.TimeStart = dateTimePickerStart.Value;
            }, "Schedule written");
        }
        private void buttonSync_Click(object sender, EventArgs e)
        {
            run(mylogger.syncLoggerTime, "Clock synchronised");
        }
        private void buttonBattery_Click(object sender, EventArgs e)
        {
            run(delegate { mylogger.setBatUsed(0); }, "Battery reset");
        }
        private void buttonStop_Click(object sender, EventArgs e)
        {
            run(delegate { mylogger.Stopped = true; }, "Stopped");
        }
        private void buttonClear_Click(object sender, EventArgs e)
        {
            run(delegate { mylogger.Clear = true; }, "Cleared");
        }
        /// <summary>
        /// Uploads every reading into a new file in DataDir: a header line (ID, units), then a
        /// line a reading with its time and its scaled value.
        /// </summary>
        private void buttonUpload_Click(object sender, EventArgs e)
        {
            try
            {
                mylogger.readNumReadings();
                mylogger.startUpload();
                // Polls until the logger reports that the upload is complete. DoEvents lets the
                // status line repaint, and timerNudge_Tick skips its nudge while UploadInProgress
                // is set.
                while (!mylogger.uploadReadingComplete())
                {
                    status("Uploading " + mylogger.NoReadingsUploaded + " of " + mylogger.NoReadings + " readings");
                    Application.DoEvents();
                }
                // DataDir may hold %VAR% references. CreateDirectory does nothing if the folder
                // already exists.
                string dir = Environment.ExpandEnvironmentVariables(Settings.Default.DataDir);
                Directory.CreateDirectory(dir);
                // The name is the ID, then the upload time as _yyyyMMdd_HHmmss, then .csv. A
                // second upload in the same second overwrites the first file, since
                // StreamWriter(string) replaces an existing file.
                string file = Path.Combine(dir, mylogger.ID + mylogger.TimeUpload.ToString("_yyyyMMdd_HHmmss") + ".csv");
                using (StreamWriter sw = new StreamWriter(file))
                {
                    sw.WriteLine(mylogger.ID + "," + mylogger.Units);
                    for (int i = 0; i < mylogger.NoReadingsUploaded; i++)
                        sw.WriteLine(mylogger.getTimeOfReading(i + 1).ToString("yyyy-MM-dd HH:mm:ss") + "," + mylogger.getDoubleReading(i));
                }
                status(mylogger.NoReadingsUploaded + " readings uploaded " + mylogger.TimeUpload + " into " + file);
            }
            catch (Exception ex)
            {
                status(ex.Message);
            }
        }
        private void checkBoxUTC_CheckedChanged(object sender, EventArgs e)
        {
            UseUTC = checkBoxUTC.Checked;
        }
        private void numericUpDownOffset_ValueChanged(object sender, EventArgs e)
        {
            // The designer limits the value to between -86400 and 86400 seconds, a day either way,
            // so the cast to int cannot overflow.
            UploadOffset = (int)numericUpDownOffset.Value;
        }
        private void buttonColour_Click(object sender, EventArgs e)
        {
            colorDialog.Color = labelLevel.ForeColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                labelLevel.ForeColor = colorDialog.Color;
                // Saved as an HTML colour string, which the constructor reads back at the next
                // start.
                Settings.Default.color = ColorTranslator.ToHtml(colorDialog.Color);
                Settings.Default.Save();
            }
        }
        /// <summary>
        /// Keeps the link alive and the shown clock and battery current, but never during an
        /// upload, whose replies would be mixed with the nudge.
        /// </summary>
        private void timerNudge_Tick(object sender, EventArgs e)
        {
            // Called every 1000 ms, the timer interval set in the designer.
            if (mylogger.Connected && !mylogger.UploadInProgress)
            {
                mylogger.writeNudge();
                showTime();
            }
        }
    }
}
