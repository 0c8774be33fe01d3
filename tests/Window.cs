/*
 * Opens the real form against a logger process that a shell script runs on a fresh temp path, and
 * gives tests access to its controls by name. Dispose resets the form's static UTC and offset
 * settings, kills the script and deletes the port path. Because those settings are static, the
 * tests run one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PocketCTL.Tests
{
    /// <summary>
    /// The real main window, worked through its own controls, against the logger stand-in that is
    /// started on a port of its own and stopped after.
    /// </summary>
    public class Window : IDisposable
    {
        /// <summary>
        /// Unique for each window, so each test's script gets its own port path.
        /// </summary>
        public readonly string Port = Path.Combine(Path.GetTempPath(), "pocketctl-" + Guid.NewGuid().ToString("N"));
        public readonly FormWindowsCTL Form = new FormWindowsCTL();
        private readonly Process standIn;

        public Window(string standInArgs = "")
        {
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/start-logger.sh");
            standIn = Process.Start(new ProcessStartInfo("bash", script + " " + Port + " " + standInArgs) { UseShellExecute = false });
            // Waits up to five seconds for the script to create the port. If it never appears, the
            // form still opens and the connect fails.
            for (int i = 0; i < 100 && !File.Exists(Port); i++) Thread.Sleep(50);
            Form.Show();
        }
        /// <summary>
        /// Searches child controls recursively and takes the first match; a name with no match
        /// throws.
        /// </summary>
        public T Get<T>(string name) where T : Control => (T)Form.Controls.Find(name, true)[0];
        public string Text(string name) => Get<Control>(name).Text;
        public void Type(string name, string text) => Get<Control>(name).Text = text;
        public void Click(string name) => Get<Button>(name).PerformClick();
        public string Status => Get<StatusStrip>("statusStrip").Items[0].Text;
        /// <summary>
        /// Reads the form's private mylogger field by reflection.
        /// </summary>
        public logger Logger => (logger)typeof(FormWindowsCTL).GetField("mylogger", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        public void Connect()
        {
            Type("comboBoxPort", Port);
            Click("buttonConnect");
        }
        /// <summary>
        /// Writes phases given as reading count and interval pairs, then the start time.
        /// </summary>
        public void Schedule(DateTime start, params int[] countsAndIntervals)
        {
            DataGridView phases = Get<DataGridView>("dataGridViewPhases");
            phases.Rows.Clear();
            // Takes the arguments as count and interval pairs; an odd number of arguments throws
            // at the last pair.
            for (int i = 0; i < countsAndIntervals.Length; i += 2)
                phases.Rows.Add(countsAndIntervals[i], countsAndIntervals[i + 1]);
            // Drops the sub-second ticks so the picker holds whole seconds.
            Get<DateTimePicker>("dateTimePickerStart").Value = start.AddTicks(-(start.Ticks % TimeSpan.TicksPerSecond));
            Click("buttonSchedule");
        }
        public void Dispose()
        {
            // These settings are static on the form and outlive it, so they are reset before the
            // next test's window opens.
            FormWindowsCTL.UseUTC = false;
            FormWindowsCTL.UploadOffset = 0;
            Form.Dispose();
            standIn.Kill();
            File.Delete(Port);
        }
    }
}
