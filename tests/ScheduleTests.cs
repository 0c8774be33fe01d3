/*
 * Schedules phases, syncs the clock, replaces the battery, and stops and clears the logger through
 * the window's buttons. It then reads the outcome back from the labels, the phases grid and the
 * logger object behind the form. Start times are set relative to now, so the state the logger
 * reports depends on how many phase intervals have already passed.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace PocketCTL.Tests
{
    public class ScheduleTests
    {
        [Fact]
        public void WriteScheduleSetsThePhasesAndPrimesTheLogger()
        {
            using (Window w = new Window())
            {
                w.Connect();
                DateTime start = DateTime.Now.AddHours(1);
                w.Schedule(start, 3, 60, 2, 120);
                Assert.Equal("Schedule written", w.Status);
                DataGridView phases = w.Get<DataGridView>("dataGridViewPhases");
                // The grid's row count includes one row beyond the written phases, so two phases
                // give three rows.
                Assert.Equal(2, phases.Rows.Count - 1);
                Assert.Equal(new[] { "3", "60", "2", "120" }, new[] { phases.Rows[0].Cells[0].Value.ToString(), phases.Rows[0].Cells[1].Value.ToString(),
                    phases.Rows[1].Cells[0].Value.ToString(), phases.Rows[1].Cells[1].Value.ToString() });
                Assert.Equal(start.ToString("yyyy-MM-dd HH:mm:ss"), w.Text("dateTimePickerStart"));
                Assert.EndsWith("PRIMED, 0 readings", w.Text("labelLogger"));
            }
        }

        [Fact]
        public void SyncClockSetsTheLoggerToThePcClock()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.Click("buttonSync");
                Assert.Equal("Clock synchronised", w.Status);
                // Compares only the first 22 characters, the prefix and the date, so seconds
                // passing between the sync and the read cannot fail the check.
                Assert.Equal("Logger time " + DateTime.Now.ToString("d"), w.Text("labelLoggerTime").Substring(0, 22));
            }
        }

        [Fact]
        public void NewBatteryResetsTheBatteryUsed()
        {
            using (Window w = new Window())
            {
                w.Connect();
                Assert.Equal("Battery left 90.0%", w.Text("labelBattery"));
                w.Click("buttonBattery");
                Assert.Equal("Battery left 100.0%", w.Text("labelBattery"));
            }
        }

        [Fact]
        public void StopEndsLoggingAndClearEmptiesTheMemory()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.Click("buttonSync");
                // Started 150 s ago with a reading every 60 s, the logger has passed the 60 s and
                // 120 s marks, hence two of the five readings.
                w.Schedule(DateTime.Now.AddSeconds(-150), 5, 60);
                Assert.EndsWith("LOGGING, 2 readings", w.Text("labelLogger"));
                w.Click("buttonStop");
                Assert.EndsWith("STOPPED, 2 readings", w.Text("labelLogger"));
                w.Click("buttonClear");
                Assert.EndsWith("CLEAR, 0 readings", w.Text("labelLogger"));
            }
        }

        [Fact]
        public void StatusShowsPrimedBeforeClearBeforeLogging()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.Click("buttonSync");
                w.Schedule(DateTime.Now.AddHours(1), 5, 60);
                Assert.EndsWith("PRIMED, 0 readings", w.Text("labelLogger"));
                // A future start gives PRIMED: not stopped, and the memory still clear.
                Assert.Equal(new[] { false, true }, new[] { w.Logger.Stopped, w.Logger.Clear });
                w.Click("buttonStop");
                Assert.Equal(new[] { true, true }, new[] { w.Logger.Stopped, w.Logger.Clear });
                // Only 30 s into a 60 s interval no reading has been taken yet. The state reads
                // CLEAR rather than LOGGING, and Stopped goes back to false after the Stop above.
                w.Schedule(DateTime.Now.AddSeconds(-30), 5, 60);
                Assert.EndsWith("CLEAR, 0 readings", w.Text("labelLogger"));
                Assert.Equal(new[] { false, true }, new[] { w.Logger.Stopped, w.Logger.Clear });
                w.Click("buttonClear");
                // After Clear, a start 90 s ago passes one 60 s mark: one reading, and the memory
                // is no longer clear.
                w.Schedule(DateTime.Now.AddSeconds(-90), 5, 60);
                Assert.EndsWith("LOGGING, 1 readings", w.Text("labelLogger"));
                Assert.Equal(new[] { false, false }, new[] { w.Logger.Stopped, w.Logger.Clear });
            }
        }
    }
}
