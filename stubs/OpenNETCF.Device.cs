// Stands in for the device parts of OpenNETCF (Smart Device Framework) that ceTwit2 and
// alertPlayer use: the notification LED, the WAV player and the LargeIntervalTimer. There is no
// device here, so the LED and the player print one line saying what they were asked.
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace OpenNETCF.WindowsCE.Notification
{
    public class Led
    {
        public enum LedState { Off = 0, On = 1 }

        public void SetLedStatus(int led, LedState state)
        {
            Console.WriteLine("Led: LED {0} {1}", led, state);
        }
    }
}

namespace OpenNETCF.Media
{
    // Reads the RIFF/WAVE file, prints what it plays and waits as long as the sound lasts.
    public class SoundPlayer : IDisposable
    {
        private readonly string path;

        public SoundPlayer(string path)
        {
            this.path = path;
        }

        public void PlaySync()
        {
            if (!File.Exists(path)) throw new FileNotFoundException("Sound file not found: " + path, path);
            byte[] b = File.ReadAllBytes(path);
            if (b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE")
                throw new InvalidOperationException("The file located at " + path + " is not a valid wave file.");
            long byteRate = 0, dataLength = -1;
            for (long p = 12; p + 8 <= b.Length; )
            {
                string id = Encoding.ASCII.GetString(b, (int)p, 4);
                long length = BitConverter.ToUInt32(b, (int)p + 4);
                if (id == "fmt " && p + 20 <= b.Length) byteRate = BitConverter.ToUInt32(b, (int)p + 16);
                if (id == "data") dataLength = Math.Min(length, b.Length - p - 8);
                p += 8 + length + (length & 1);
            }
            if (byteRate == 0 || dataLength < 0)
                throw new InvalidOperationException("The file located at " + path + " is not a valid wave file.");
            double seconds = (double)dataLength / byteRate;
            Console.WriteLine("SoundPlayer: playing {0} ({1:0.000} s)", path, seconds);
            Thread.Sleep(TimeSpan.FromSeconds(seconds));
        }

        public void Dispose() { }
    }
}

namespace OpenNETCF_Test.WindowsCE
{
    // Ticks on a thread-pool thread first at FirstEventTime (at once if that has passed), then
    // every Interval unless OneShot.
    public class LargeIntervalTimer : IDisposable
    {
        private Timer timer;

        public event EventHandler Tick;
        public DateTime FirstEventTime { get; set; }
        public TimeSpan Interval { get; set; }
        public bool OneShot { get; set; }

        public bool Enabled
        {
            get { return timer != null; }
            set
            {
                if (value == (timer != null)) return;
                if (!value)
                {
                    timer.Dispose();
                    timer = null;
                    return;
                }
                TimeSpan due = FirstEventTime - DateTime.Now;
                if (due < TimeSpan.Zero) due = TimeSpan.Zero;
                timer = new Timer(OnTimer, null, due, OneShot ? Timeout.InfiniteTimeSpan : Interval);
            }
        }

        private void OnTimer(object state)
        {
            if (OneShot) Enabled = false;
            EventHandler tick = Tick;
            if (tick != null) tick(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            Enabled = false;
        }
    }
}
