// Stand-in for the pocket water-level logger: a simulated device, not the real one. It reads the
// logger's command bytes on standard input and writes each reply, one line ending "\r\n", on
// standard output; stubs/start-logger.sh puts it behind the pseudo-terminal that PocketCTL opens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PocketLoggerSim
{
    class Program
    {
        const int CLEAR = 1, PRIMED = 2, LOGGING = 4;
        static Stream input = Console.OpenStandardInput();
        static Stream output = Console.OpenStandardOutput();
        static DateTime epoch = new DateTime(1970, 1, 1);
        static int[] levels = { 2000 };
        static int nextLevel;
        static int ramSize = 16000;
        static int status = CLEAR;
        static List<int> readings = new List<int>();
        static int[] phaseCount = { 100 };
        static long[] phaseInterval = { 10 };
        // The clock starts at 1970 until it is set; the logger's clock is the PC's plus this.
        static long clockOffset = -seconds();
        // Every value read or written by a line command; '1' (clock) and '7'/'8' (phases) aside.
        static Dictionary<string, string> values = new Dictionary<string, string>
        {
            { "5", "3153600" }, { "6", "0" }, { "C", "SIM0001" }, { "D", "1" }, { "E", "4" },
            { "F0", "1" }, { "F1", "0" }, { "F2", "m" }, { "F3", "mAD" }, { "F4", "0" }, { "F5", "1" },
            { "H", "31536000" }, { "I0", "1000" }, { "I1", "2000" }, { "I2", "3000" }, { "I3", "4000" }, { "I4", "5000" }
        };

        static void Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--id") values["C"] = args[i + 1];
                if (args[i] == "--levels") levels = Array.ConvertAll(args[i + 1].Split(','), int.Parse);
            }
            bool awake = false, escaped = false;
            int b;
            while ((b = input.ReadByte()) >= 0)
            {
                char c = (char)b;
                if (c == '\x0C') awake = escaped = false;
                else if (c == '\x1B') escaped = true;
                else if (c == '\x11')
                {
                    // Only the first DC1 after an escape wakes it; it then says its version and ID.
                    if (escaped)
                    {
                        reply("PocketLoggerSim 1.0");
                        reply(values["C"]);
                        escaped = false;
                        awake = true;
                    }
                }
                else if (awake) command(c);
            }
        }

        static void command(char c)
        {
            switch (c)
            {
                case '0': reply(ramSize); break;
                case '2': reply(takeLevel()); break;
                case '3': update(); reply(readings.Count); break;
                case '4': update(); reply(status); break;
                case '9':
                    update();
                    foreach (int r in readings) reply(r);
                    write("\x1A");
                    break;
                case 'A': status &= ~(PRIMED | LOGGING); break;
                case 'B': readings.Clear(); status = CLEAR; break;
                case '1': case '5': case '6': case '7': case '8': case 'C': case 'D': case 'E': case 'F': case 'H': case 'I':
                    lineCommand(c);
                    break;
            }
        }

        static void lineCommand(char c)
        {
            string key = c.ToString(), value = readLine();
            if ((c == 'F' || c == 'I') && value.Length > 0)
            {
                key += value[0];
                value = value.Substring(1);
            }
            if (key == "7")
            {
                reply(phaseCount.Length);
                for (int i = 0; i < phaseCount.Length; i++)
                {
                    reply(phaseCount[i]);
                    reply(phaseInterval[i]);
                }
            }
            else if (key == "8")
            {
                int n = int.Parse(value);
                phaseCount = new int[n];
                phaseInterval = new long[n];
                for (int i = 0; i < n; i++)
                {
                    phaseCount[i] = int.Parse(readLine());
                    phaseInterval[i] = long.Parse(readLine());
                }
            }
            else if (key == "1" && value == "") reply(seconds() + clockOffset);
            else if (key == "1") clockOffset = long.Parse(value) - seconds();
            else if (!values.ContainsKey(key)) return;
            else if (value == "") reply(values[key]);
            else if (key != "H" && key[0] != 'I' && valid(key, value))
            {
                values[key] = key[0] == 'F' && key[1] >= '2' && value.Length > 8 ? value.Substring(0, 8) : value;
                if (key == "6" && (status & CLEAR) > 0) status |= PRIMED;
            }
        }

        static bool valid(string key, string value)
        {
            int i;
            double d;
            long l;
            switch (key)
            {
                case "D": return int.TryParse(value, out i) && i >= 1 && i <= 5;
                case "E": return int.TryParse(value, out i) && i > 0;
                case "F0": case "F1": return double.TryParse(value, out d);
                case "5": case "6": return long.TryParse(value, out l);
                default: return true;
            }
        }

        /// <summary>
        /// Takes every reading that has fallen due by the logger's clock: reading k of a phase is
        /// due k intervals after that phase began.
        /// </summary>
        static void update()
        {
            long now = seconds() + clockOffset, start = long.Parse(values["6"]);
            if ((status & PRIMED) > 0 && now >= start) status = (status & ~PRIMED) | LOGGING;
            while ((status & LOGGING) > 0)
            {
                long due = start;
                int n = readings.Count + 1, total = 0, i = 0;
                for (; i < phaseCount.Length && n > total + phaseCount[i]; i++)
                {
                    due += phaseCount[i] * phaseInterval[i];
                    total += phaseCount[i];
                }
                if (i == phaseCount.Length || readings.Count >= ramSize) status &= ~LOGGING;
                else if (due + (n - total) * phaseInterval[i] > now) return;
                else
                {
                    readings.Add(takeLevel());
                    status &= ~CLEAR;
                }
            }
        }

        static int takeLevel()
        {
            return levels[nextLevel++ % levels.Length];
        }

        static long seconds()
        {
            return (long)(DateTime.UtcNow - epoch).TotalSeconds;
        }

        static string readLine()
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = input.ReadByte()) >= 0 && b != '\n') line.Append((char)b);
            return line.ToString();
        }

        static void reply(object value)
        {
            write(value + "\r\n");
        }

        static void write(string s)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(s);
            output.Write(bytes, 0, bytes.Length);
            output.Flush();
        }
    }
}
