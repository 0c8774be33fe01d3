/*
 * Talks to a data logger over a serial port using short text commands. Each query sends a command
 * and then reads reply lines from a cBuffer ring buffer, which OnRxChar fills one byte at a time.
 * Connect wakes the logger and reads every setting into private fields, which the properties then
 * return. Most setters write a value, read it back, and throw IOException if the echo differs.
 * Uploads run as startUpload followed by polling uploadReadingComplete, and raw counts are scaled
 * with gradient, intercept and the full-scale value for the input type. Each send/read pair must
 * stay matched, because all replies share one buffer.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace PocketCTL
{
    #region logger
    public class logger
    {
        /// <summary>
        /// Bit flags combined in the status integer that command '4' returns. For example, status
        /// 0x05 is CLEAR plus LOGGING, so Stopped masks it with 0x06, gets 0x04, and reports false.
        /// </summary>
        private static class STATES
        {
            public const int STOPPED = 0x00;
            public const int CLEAR = 0x01;
            public const int PRIMED = 0x02;
            public const int LOGGING = 0x04;
            public const int SLEEP = 0x08;
            public const int VCCLOST = 0x10;
            public const int WARM = 0x20;
        }
        /// <summary>
        /// Does not open the port. Status starts as SLEEP, so getStrStatus reports "STOPPED" until
        /// the first status read. TimeStart is seeded from the PC clock in UTC or local time,
        /// following FormWindowsCTL.UseUTC.
        /// </summary>
        public logger(ref SerialPort comport)
        {
            m_Status = STATES.SLEEP;
            m_port = comport;
            m_cb = new cBuffer();
            if (FormWindowsCTL.UseUTC)
            {
                m_TimeStart = DateTime.UtcNow;
            }
            else
            {
                m_TimeStart = DateTime.Now;
            }
        }
        /// <summary>
        /// Closes the old port before swapping it. It also clears m_Connected, so SendStr sends
        /// nothing until Connect succeeds on the new port.
        /// </summary>
        public void updateComPort(ref SerialPort comport)
        {
            m_port.Close();
            m_Connected = false;
            m_port = comport;
        }
        #region private
        private string m_Version;
        private string m_ID;
        private int m_Status;
        private TimeSpan m_Batused;
        private DateTime m_TimeLogger;
        private int m_RamSize;
        private TimeSpan m_Batlife;
        private int m_Scale;
        private double m_M;
        private double m_C;
        private string m_Units;
        private string m_Mode;
        private string m_Levelref;
        private string m_Sensitivity;
        private string m_Func;
        private int m_Inputtype = 1;
        /// <summary>
        /// Full-scale counts, one per input type, indexed by m_Inputtype - 1. The default input
        /// type of 1 keeps FSD and readLevel indexing within range before the first connect.
        /// </summary>
        private int[] m_FSD = new int[5];
        private int m_Level;
        private int m_NoReadings;
        private DateTime m_TimeStart;
        private DateTime m_TimeUpload;
        private int m_Fmt = 4;
        private int m_NoReadingsUploaded;
        private int m_NumPhases = 1;
        /// <summary>
        /// Room for 15 phases, although readParams accepts at most 9 from the logger.
        /// </summary>
        private int[] m_PhaseCount = new int[15];
        private TimeSpan[] m_PhaseInterval = new TimeSpan[15];
        private int[] m_Readings = new int[20000];
        private SerialPort m_port;
        private cBuffer m_cb;
        private DateTime m_TimeConnect;
        /// <summary>
        /// Logger clock minus PC clock, measured in readLoggerTime. A positive value means the
        /// logger is ahead.
        /// </summary>
        private TimeSpan m_TimeDelta;
        /// <summary>
        /// Counts writeNudge calls since the last actual send. SendStr resets it to 0.
        /// </summary>
        private int m_nudgeCount;
        private bool m_Connected = false;
        private bool m_UploadInProgress = false;
        #endregion
        #region public
        public string Units
        {
            get { return m_Units; }
            set
            {
                // The value form of a command sets it, and the bare form queries it. readUnits
                // sends "F2\n" and overwrites m_Units with what the logger reports, so a mismatch
                // throws but leaves the logger's own value in the field.
                SendStr("F2" + value + "\n");
                readUnits();
                if (m_Units != value) throw new IOException("error - Setting Units");
            }
        }
        public string Mode
        {
            get { return m_Mode; }
            set
            {
                SendStr("F3" + value + "\n");
                readMode();
                if (m_Mode != value) throw new IOException("error - Setting Mode");
            }
        }
        public string ReferenceLevel
        {
            get { return m_Levelref; }
            set
            {
                SendStr("F4" + value + "\n");
                readReferenceLevel();
                if (m_Levelref != value) throw new IOException("error - Setting RefLevel");
            }
        }
        public string Sensitivity
        {
            get { return m_Sensitivity; }
            set
            {
                SendStr("F5" + value + "\n");
                readSensitivity();
                if (m_Sensitivity != value) throw new IOException("error - Setting Sensitivity");
            }
        }
        public string Func
        {
            set { m_Func = value; }
            get { return m_Func; }
        }

        public int Level
        {
            set	{	m_Level = value;	}
            get { return m_Level; }
        }
        public int NoReadings
        {
            get { return m_NoReadings; }
            set { m_NoReadings = value; }
        }
        public DateTime TimeStart
        {
            set 
            {
                // Converts the time to seconds since 1970-01-01 without any time-zone conversion.
                // For example, 2000-01-01 00:00:00 becomes 946684800 and is sent as
                // "6946684800\n". The read-back is compared as whole seconds.
                TimeSpan ts = value - new DateTime(1970,1,1,0,0,0);
                SendStr("6" + ts.TotalSeconds.ToString("0") + "\n");
                Thread.Sleep(100);
                readTimeStart();
                TimeSpan tsd = m_TimeStart - new DateTime(1970, 1, 1, 0, 0, 0);
                if (tsd.TotalSeconds.ToString("0") != ts.TotalSeconds.ToString("0")) throw new IOException("error - Setting TimeStart");
            }
            get { return m_TimeStart; }
        }
        public int NumPhases 
        {
            get { return m_NumPhases; } 
            set { m_NumPhases = value; } 
        }
        public int[] PhaseCount
        {
            get { return m_PhaseCount; }
            set { m_PhaseCount = value; }
        }
        public TimeSpan[] PhaseInterval
        {
            get { return m_PhaseInterval; }
            set { m_PhaseInterval = value; }
        }
        public DateTime TimeUpload
        {
            set { m_TimeUpload = value; }
            get { return m_TimeUpload; }
        }
        public int NoReadingsUploaded
        {
            set { m_NoReadingsUploaded = value; }
            get { return m_NoReadingsUploaded; }
        }

        public bool Stopped 
        {
            // True only when neither PRIMED nor LOGGING is set. Setting this property to false
            // does nothing.
            get { return ((m_Status & (STATES.PRIMED + STATES.LOGGING)) == STATES.STOPPED); }
            set { if (value == true) writeStop();  }
        }
        public bool Clear 
        {
            get { return ((m_Status & STATES.CLEAR)>0); }
            set { if (value == true) writeClear();  }
        }
        public bool Primed 
        {
            get { return ((m_Status & STATES.PRIMED)>0); }
            set { }
        }

        public string ID
        {
            get { return m_ID; }
            set
            {
                // Sends only when the ID changes. The set command is followed by the query "C\n",
                // and the returned line replaces m_ID without being compared to the requested
                // value.
                if (value != m_ID)
                {
                    SendStr("C" + value + "\n");
                    SendStr("C\n");
                    m_cb.gets(ref m_ID);
                }
            }
        }
        public string RamSize
        {
            get { return m_RamSize.ToString(); }
        }
        public string InputType
        {
            get { return m_Inputtype.ToString(); }
            set
            {
                SendStr("D" + value + "\n");
                readInputtype();
                    if ( m_Inputtype.ToString() != value) throw new IOException("error - Setting Inputtype");
            }
        }
        public int FSD
        {
            // Full-scale value for the currently selected input type.
            get { return m_FSD[ m_Inputtype - 1]; }
            set { }
        }
        public void Connect()
        {
            // Closes an open port first so the handshake and buffer settings can be applied before
            // reopening it.
            if (m_port.IsOpen)
            {
                m_port.Close();
            }
            try
            {
                m_port.Handshake = System.IO.Ports.Handshake.XOnXOff;
                m_port.ReadBufferSize = 10000;
                m_port.WriteTimeout = 100;
                m_port.Open();
            }
            catch
            {
                throw;  /* throw it to the caller.Typically Port Doesn't Exist*/
            }
            
            // Clears stale bytes from the port and the ring buffer, so the byte count below only
            // reflects the logger's reply to the wake-up sequence.
            m_port.DiscardInBuffer();
            m_port.DiscardOutBuffer();
            m_cb.flush();
            m_port.BaseStream.Flush();
            Application.DoEvents();
            Thread.Sleep(100);
            m_port.Write("\x0C");						/*form feed, ctrl-l*/
            Thread.Sleep(100);
            m_port.Write("\x1B");						/*escape, ctrl-[*/
            Thread.Sleep(200);
            // Sends DC1 every 10 ms, up to 75 times, and stops as soon as more than 2 bytes have
            // arrived. If 2 or fewer bytes arrive, the logger is treated as absent.
            for (int i = 0; i < 75; i++)				/*appx 3/4 second*/
            {
                Thread.Sleep(10);
                m_port.Write("\x11");					/*DC1, ctrl-q*/
                Application.DoEvents();
                if (m_cb.Count > 2) break;				/*look for one greater than return code of 0x04+0x0d+0x1a*/
            }
            if (m_cb.Count <= 2)
            {
                throw (new IOException("Logger Not Connected"));
            }
            // The first two reply lines after waking are taken as the version and the ID.
            m_cb.gets(ref m_Version);
            m_cb.gets(ref m_ID);
            // Must be set before the reads below, because SendStr drops every command while
            // disconnected.
            m_Connected = true;
            Thread.Sleep(100);
            // The input type and the full-scale values are read before gradient and intercept, so
            // any later scaling has valid FSD entries. Each call consumes exactly its own reply
            // lines.
            readRamSize();
            readStatus();
            readBatUsed();
            readLoggerTime();
            readBatLife();
            readInputtype();
            readScaleFactor();
            for (int i = 0; i < 5; i++) 
                readFSD( i );
            readGradient();
            readIntercept();
            readUnits();
            readMode();
            readReferenceLevel();
            readSensitivity();
            readTimeStart();
            readParams();
            readNumReadings();
        }
        public void Disconnect()
        {
            // Does nothing when the port is already closed, which also leaves m_Connected
            // unchanged. Otherwise it sends form feed and escape twice with 100 ms gaps, then
            // clears the buffer and closes the port.
            if	(m_port.IsOpen)
	        {
                Thread.Sleep(100);
		        m_port.Write("\x0C");						/*form feed ctrl-L*/
                Thread.Sleep(100);
                m_port.Write("\x1B");						/*escape, ctrl-[*/
                Thread.Sleep(100);
                m_port.Write("\x0C");						/*form feed ctrl-L*/
                Thread.Sleep(100);
                m_port.Write("\x1B");						/*escape, ctrl-[*/
                m_Connected = false;
                m_cb.flush();
                m_port.Close();
	        }
        }
        private void SendChar(char c)
        {
            SendStr(c.ToString());
        }

        /// <summary>
        /// Silently drops the text while disconnected. Every real send restarts the nudge count.
        /// </summary>
        private void SendStr(string s)
        {
            if (m_Connected)
            {
                m_port.Write(s);
                m_nudgeCount = 0;
            }
        }
        public void OnRxChar(byte c)
        {
            m_cb.writeByte(c); //store it character by character in a buffer
        }
        private void readRamSize()
        {
            // Single-character commands such as '0', '2', '4' and '9' are sent without a newline.
            // The reply is read as one integer line.
            SendChar('0');
            m_RamSize = m_cb.getInt32();
        }
        private void readStatus()
        {
            SendChar('4');
            m_Status = m_cb.getInt32();
        }
        /// <summary>
        /// Scales a raw count as m_M * raw / FSD + m_C. For example, M = 10, C = 2, raw 500 and FSD
        /// 1000 give 10 * 0.5 + 2 = 7. Returns 0 without sending anything when disconnected.
        /// </summary>
        public double readLevel()
        {
            if (m_Connected)
            {
                SendChar('2');
                m_Level = m_cb.getInt32();
                return m_M * (Convert.ToDouble(m_Level) / Convert.ToDouble(m_FSD[m_Inputtype-1])) + m_C;
            
            }
            return 0;            
        }
        /// <summary>
        /// Raw count without scaling. Returns 0 when disconnected.
        /// </summary>
        private int readLevelInt()
        {
            if (m_Connected)
            {
                SendChar('2');
                m_Level = m_cb.getInt32();
                return m_Level;
            }
            else
                return 0;
        }
        private void readBatUsed()
        {
            SendStr("5\n");
            m_Batused = m_cb.getTimeSpan();
        }
        private void readBatLife()
        {
            SendStr("H\n");	/*historic life used*/
            m_Batlife = m_cb.getTimeSpan();
        }
        private void readInputtype()
        {
            SendStr("D\n");
            m_Inputtype = m_cb.getInt32();
        }
        private void readScaleFactor()
        {
            SendStr("E\n");
            m_Scale = m_cb.getInt32();
        }
        private void readFSD(int i)
        {
            // Queries the full-scale value for slot i with "I<i>". Connect calls this for slots 0
            // to 4.
            SendStr("I" + i.ToString() + "\n");
            m_FSD[i] = m_cb.getInt32();
        }
        private void readGradient()
        {
            SendStr("F0\n");
            m_M = m_cb.getDouble();
        }
        private void readIntercept()
        {
            SendStr("F1\n");
            m_C = m_cb.getDouble();
        }
        private void readUnits()
        {
            SendStr("F2\n");
            m_cb.gets(ref m_Units);
        }
        private void readMode()
        {
            SendStr("F3\n");
            m_cb.gets(ref m_Mode);
        }
        private void readReferenceLevel()
        {
            SendStr("F4\n");
            m_cb.gets(ref m_Levelref);
        }
        private void readSensitivity()
        {
            SendStr("F5\n");
            m_cb.gets(ref m_Sensitivity);
        }
        private void readTimeStart()
        {
            SendStr("6\n");
            m_TimeStart = m_cb.getDateTime();
        }
        private void readParams()
        {
            SendStr("7\n");
            // The reply is a phase count, followed by a count line and an interval line for each
            // phase. The count is capped at 9 before the pairs are read.
            m_NumPhases = Math.Min(m_cb.getInt32(),9);
            for (int i = 0;i < m_NumPhases ; i++) 
            {
                m_PhaseCount[i] = m_cb.getInt32();
                m_PhaseInterval[i] = m_cb.getTimeSpan();
            }
            //some defaults to start with for a new logger
            if (m_NumPhases == 1)
            {
                // Replaces an empty single phase with 100 readings and raises an interval under 5
                // s to 10 s.
                if (m_PhaseCount[0] < 1) m_PhaseCount[0] = 100;
                if (m_PhaseInterval[0] < new TimeSpan(0,0,5)) m_PhaseInterval[0] = new TimeSpan(0,0,10);
            }
            // Fills slots m_NumPhases through 13 with 100 readings at 10 s, so getTimeOfReading
            // has values past the last phase.
            for (int i = m_NumPhases; i < 15 - 1; i++) 
            {
                m_PhaseCount[i] = 100;
                m_PhaseInterval[i] = new TimeSpan(0,0,10);
            }
        }
        public void readNumReadings()
        {
            SendStr( "3" );
            m_NoReadings = m_cb.getInt32();
        }
        private void readLoggerTime()
        {
            // The PC time is taken before the query so that m_TimeDelta = logger time - PC time.
            // This also restarts the connected time used by getBatLife.
            if (FormWindowsCTL.UseUTC)
            {
                m_TimeConnect = DateTime.UtcNow;
            }
            else
            {
                m_TimeConnect = DateTime.Now;
            }
            SendStr("1\n");
            m_TimeLogger = m_cb.getDateTime();
            m_TimeDelta = m_TimeLogger.Subtract(m_TimeConnect);
        }
        private int readRefLevel()
        {
            /*average of 10 readings*/
            int tot = 0;
            // Averages 10 raw readings with integer division, which truncates. For example, a
            // total of 10005 gives 1000.
            for (int i = 0; i < 10; i++)
            {
                tot += readLevelInt();
            }
            return tot / 10;
        }
        public string getStrStatus()
        {
            if (m_Connected)
                readStatus();	/*can only do this if connected*/
            // Checks flags in priority order: PRIMED, then CLEAR, then LOGGING. When disconnected,
            // it uses the last status read.
            if ((m_Status & STATES.PRIMED) > 0)
                return "PRIMED";
            if ((m_Status & STATES.CLEAR) > 0)
                return "CLEAR";
            if ((m_Status & STATES.LOGGING) > 0)
                return "LOGGING";
            return "STOPPED";
        }
        public DateTime getLoggerTime()
        {
            /*estimate what logger time is now*/

            DateTime ltn;
            if (FormWindowsCTL.UseUTC)
            {
                ltn = DateTime.UtcNow;
            }
            else
            {
                ltn = DateTime.Now;
            }
            /*We saved TimeDelta at last connect, so this should not be very innacurate due
             * to US becoming padded, its worse if you don't keep the window updated.
             */
            return ltn.AddSeconds(m_TimeDelta.TotalSeconds);	
        }
        private TimeSpan getTimeConnected()
        {
            TimeSpan tc;
            if (FormWindowsCTL.UseUTC)
            {
                tc = DateTime.UtcNow - m_TimeConnect;
            }
            else
            {
                tc = DateTime.Now - m_TimeConnect;
            }
            return tc;
        }
        public string getBatLife()
        {
            // Percentage left = 100 - (connected seconds + used seconds) * 100 / life seconds. For
            // example, 0 s connected, 3600 s used and a 36000 s life give "90.0%".
            double blf = 100.0 - ((getTimeConnected().TotalSeconds + m_Batused.TotalSeconds) * 100.0 / m_Batlife.TotalSeconds);
            return blf.ToString("F1") + "%";
        }
        public void setBatUsed(int num)
        {
            // Writes the used-battery value and then reads it back into m_Batused.
            SendStr("5" + num + "\n");
            readBatUsed();
        }
        public DateTime getTimeOfReading(int n)
        {			/* return the time of reading n*/
            // Walks the phases, adding whole phases until reading n falls inside one. With phases
            // of 100 readings at 10 s and 50 at 60 s, n = 120 gives 1000 s + 20 * 60 s = 2200 s. n
            // = 1 gives 10 s. The time is offset from TimeStart plus FormWindowsCTL.UploadOffset.
            int total = 0;
            double elaps = 0.0;
            for (int i = 0; i < 15; i++)
            {
                if (n <= total + m_PhaseCount[i])
                {
                    elaps += ((n - total) * m_PhaseInterval[i].TotalSeconds);	/*phase and n are 1 based*/
                    break;
                }
                else
                {
                    elaps += (m_PhaseInterval[i].TotalSeconds * m_PhaseCount[i]);
                    total += m_PhaseCount[i];
                }
            }
            return m_TimeStart.AddSeconds(FormWindowsCTL.UploadOffset).AddSeconds(elaps); // seconds;
        }
        public void setParams(string newNumPhases, int[] newPhaseCount, TimeSpan[] newPhaseInterval)
        {
            // Sends "8<n>", then a count line and an interval line in seconds for each phase, with
            // 100 ms pauses. It then rereads the parameters so the arrays reflect what the logger
            // stored.
            SendStr("8" + newNumPhases + "\n");	/*set commmand*/
            for (int i = 0; i < Convert.ToInt32(newNumPhases); i++)
            {
                SendStr(newPhaseCount[i].ToString() + "\n");
                Thread.Sleep(100);
                SendStr(newPhaseInterval[i].TotalSeconds.ToString("0") + "\n");
                Thread.Sleep(100);
            }
            readParams();
        }
        public double Gradient
        {
            set
            {
                // Stores the value locally before sending, but readGradient then replaces it with
                // the logger's echo. The two are compared to 6 decimal places.
                m_M = value;
                SendStr("F0" + value.ToString() + "\n");
                readGradient();
                if ((m_M.ToString("0.000000")) != (value.ToString("0.000000"))) throw new IOException("error - setting gradient");
            }
            get { return m_M; }
        }
        public double Intercept
        {
            set
            {
                SendStr("F1" + value.ToString() + "\n");
                readIntercept();
                if (m_C.ToString("0.000000") != value.ToString("0.000000")) throw new IOException("error - setting intercept");
            }
            get { return m_C; }
        }
        public void setMBGL(string newSensitivity, string newReferenceLevel)
        {
            // Sensitivity and reference level are written first. The gradient is -101.97 /
            // (sensitivity * 4 / scale); for example, sensitivity 2 and scale 4 give -50.985. The
            // intercept uses the read-back m_M so that the current averaged raw level maps to the
            // reference level. For example, reference 10, raw 500 and FSD 1000 give C = 10 +
            // 25.4925 = 35.4925.
            Sensitivity = newSensitivity;
            ReferenceLevel = newReferenceLevel;
            Gradient = (-101.97 / (Convert.ToDouble(newSensitivity) * (4.0 / m_Scale)));
            Intercept = Convert.ToDouble(newReferenceLevel) - 
                m_M * (Convert.ToDouble(readRefLevel())/Convert.ToDouble(m_FSD[m_Inputtype-1]));

        }
        public void setMAD(string newSensitivity, string newReferenceLevel)
        {
            // Same steps as setMBGL, but the gradient is positive, so the scaled value rises with
            // the raw count.
            Sensitivity = newSensitivity;
            ReferenceLevel = newReferenceLevel;
            Gradient = (101.97 / (Convert.ToDouble(newSensitivity) * (4.0 / m_Scale)));
            Intercept = Convert.ToDouble(newReferenceLevel) -
                m_M * (Convert.ToDouble(readRefLevel()) / Convert.ToDouble(m_FSD[m_Inputtype-1]));

        }

        public string ScaleFactor
        {
            set
            {
                SendStr("E" + value + "\n");
                readScaleFactor();
                // Compares the integer echo as text, so "04" would not match a reply of 4.
                if (m_Scale.ToString() != value) throw new IOException("error - setting ScaleFactor");
            }
            get { return m_Scale.ToString(); }
        }

        public void syncLoggerTime()
        {
            TimeSpan tsRefreshDifference;
            if (FormWindowsCTL.UseUTC)
            {
                // Sends the PC clock as seconds since 1970, then rereads the logger time so
                // m_TimeDelta is measured again.
                tsRefreshDifference = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0));
            }
            else
            {
                tsRefreshDifference = (DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0));
            }
            SendStr("1" + tsRefreshDifference.TotalSeconds.ToString("0") + "\n");
            readLoggerTime();
        }

        public void writeClear()
        {
            if (m_Connected)
            {
                // 'A' stops logging and 'B' follows it to clear. The status is then reread so
                // Clear and Stopped are up to date.
                SendChar('A');
                SendChar('B');
                readStatus();
            }
        }
        public void writeStop()
        {
            if (m_Connected)
            {
                SendChar('A');
                readStatus();
            }
        }
        public void writeNudge()
        {
            // When connected, this sends a NUL on every 10th call, and that send resets the count.
            // Any other command also resets it.
            if (++m_nudgeCount >= 10)
            {
                SendChar('\0');
            }
        }

        public double getDoubleReading(int n)
        {
            // Same scaling as readLevel, applied to the uploaded reading at zero-based index n.
            return m_M * (Convert.ToDouble(m_Readings[n]) / Convert.ToDouble(m_FSD[m_Inputtype - 1])) + m_C;
        }

        public bool Connected
        {
            get { return m_Connected; }
            set { m_Connected = value; }
        }
        public void startUpload()
        {
            m_UploadInProgress = true;
            SendChar('9');
            // Clears any old end-of-record flag, so a stale 0x1a cannot end the new upload at
            // once.
            m_cb.EndofRec = false;
            m_NoReadingsUploaded = 0;
        }
        public bool uploadReadingComplete()
        {
            // Reads one reply line per call and blocks until it arrives. A line ending in 0x1a
            // sets EndofRec, and getInt32 then returns 0, which is not stored. The upload finishes
            // on that marker or once more than NoReadings + 20 values are stored.
            int rdg = m_cb.getInt32();
            if (!m_cb.EndofRec) m_Readings[m_NoReadingsUploaded++] = rdg;
            if (m_cb.EndofRec || (m_NoReadingsUploaded > (m_NoReadings + 20)))
            {
                if (FormWindowsCTL.UseUTC)
                {
                    m_TimeUpload = DateTime.UtcNow;
                }
                else
                {
                    m_TimeUpload = DateTime.Now;
                }
                m_cb.EndofRec = false;
                m_UploadInProgress = false;
                return true;
            }
            else
                return false;
        }
        public int Format
        {
            set { }
            get { return m_Fmt; }
        }
        public bool WarmUp
        {
            set { }
            get { return ((m_Status & STATES.WARM) > 0); }
        }
        public bool LostPower
        {
            set { }
            get
            {
                // Reports lost power when either battery time is negative or the VCCLOST flag is
                // set.
                return ((m_Batused.TotalSeconds < 0) || (m_Batlife.TotalSeconds < 0) || ((m_Status & STATES.VCCLOST) > 0));
            }
        }
        public bool UploadInProgress
        {
            set {   }
            get { return m_UploadInProgress;    }
        }


        #endregion
    }
    #endregion
    #region cBuffer
    /// <summary>
    /// Byte ring buffer of 65536 entries. The ushort indices wrap from 65535 to 0 on their own,
    /// matching the array size without any modulo. count holds the number of unread bytes.
    /// </summary>
    public class cBuffer
    {
        private byte[] buf = new byte[65536];
        private ushort pIn;
        private ushort pOut;
        private int count;
        /// <summary>
        /// Set by gets when a line ends in 0x1a. It stays set until flush, startUpload or
        /// uploadReadingComplete clears it, and getInt32 returns 0 while it is set.
        /// </summary>
        private bool m_EndofRec;

        public bool EndofRec
        {
            set { m_EndofRec = value; }
            get
            {
                return m_EndofRec;
            }
        }
        public int Count
        {
            get { return count; }
            set { count = value; }
        }
        public virtual void flush()
        {
            pIn = pOut = 0;
            count = 0;
            m_EndofRec = false;
        }
        public virtual void read(byte[] buffer, int length)
        {
            for (int i = 0; i < length; i++)
            {
                buffer[i] = readByte();
            }
        }
        public virtual byte readByte()
        {
            // OnRxChar writes from the port's reading thread while the caller reads, so both
            // sides take the lock to keep count right.
            lock (buf)
            {
                // Returns 0 when empty rather than waiting. gets skips these NULs while it waits
                // for a line.
                if (count > 0)
                {
                    count--;
                    return buf[pOut++];
                }
                else
                    return 0;
            }
        }
        public virtual void write(byte[] buffer, int length)
        {
            for (int i = 0; i < length; i++)
            {
                writeByte(buffer[i]);
            }
        }
        public virtual void writeByte(byte val)
        {
            lock (buf)
            {
                // Throws once 65536 bytes are unread, instead of overwriting them.
                if (count < 65536)
                {
                    buf[pIn++] = val;
                    count++;
                }
                else
                {
                    throw new IOException("Buffer Overrun");
                }
            }
        }

        /// <summary>
        /// Reads up to '\n' or 0x1a, dropping '\r' and NUL, and returns the number of characters
        /// kept. For example, "123\r\n" gives "123" and 3. After 10000 spins with nothing kept, it
        /// throws if more than 10 s have passed since the call began.
        /// </summary>
        public int gets(ref string s)
        {
            char next;
            int ret = 0;
            int timeout_counter = 0;
            DateTime tstart = DateTime.Now;
            s = "";
            while (true)
            {
                if ((next = ((char)readByte())) == '\n' ||
                   next == (char)0x1a) break;			/*\n or EOF */
                if (++timeout_counter > 10000)
                {
                    if ((DateTime.Now - tstart).TotalSeconds > 10.0)
                    {
                        throw new IOException("gets Timeout");
                    }
                }
                if (next != '\r' && next != '\0')			/*Logger sends 0x0a 0x0d ... 0x0d /r  0x1a */
                {
                    s += next;
                    timeout_counter = 0;
                    ret++;
                }
            }
            if (next == (char)0x1a) m_EndofRec = true;		/* EOF seen.Usd in reading uploads*/
            return ret;
        }
        public int getInt32()
        {
            // The placeholder text is overwritten by gets. The reply must be numeric, or
            // Convert.ToInt32 throws.
            string s = new string('x', 20);
            if (gets(ref s) < 0 || m_EndofRec)
                return 0;
            else
                return Convert.ToInt32(s);
        }
        public double getDouble()
        {
            string s = new string('x', 20);
            gets(ref s);
            return Convert.ToDouble(s);
        }
        public DateTime getDateTime()
        {
            string s = new string('x', 20);
            gets(ref s);
            DateTime dt1970 = new DateTime(1970, 1, 1, 0, 0, 0);
            // The reply is whole seconds since 1970-01-01, returned without a time-zone kind.
            return dt1970.AddSeconds(Convert.ToInt32(s));
        }
        public TimeSpan getTimeSpan()
        {
            string s = new string('x', 20);
            gets(ref s);
            // The reply is a whole number of seconds.
            return new TimeSpan(0, 0, Convert.ToInt32(s));
        }
    }
    
    #endregion
}
