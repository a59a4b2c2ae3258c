// Stand-in for the Windows Media Player ActiveX control (AxWMPLib), which needs Windows and COM.
// Nothing can be heard here: each change is written to standard output as one line,
// "play <path>", "stop" or "position <seconds>".
namespace AxWMPLib
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Windows.Forms;

    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        public AxWindowsMediaPlayer()
        {
            this.Ctlcontrols = new PlayerControls();
        }

        public AxHost.State OcxState { get; set; }

        public PlayerControls Ctlcontrols { get; private set; }

        /// <summary>
        /// A path starts playing it from 0 s; "" stops.
        /// </summary>
        public string URL
        {
            set
            {
                this.Ctlcontrols.Start(value != "");
                Console.WriteLine(value == "" ? "stop" : "play " + value);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class PlayerControls
    {
        private readonly Stopwatch clock = new Stopwatch();
        private double offset = 0.0;

        /// <summary>
        /// Seconds played since the last play or seek, by the clock; 0 while stopped.
        /// </summary>
        public double currentPosition
        {
            get
            {
                return this.clock.IsRunning ? this.offset + this.clock.Elapsed.TotalSeconds : 0.0;
            }
            set
            {
                this.offset = value;
                if (this.clock.IsRunning)
                {
                    this.clock.Restart();
                }

                Console.WriteLine("position " + value.ToString(CultureInfo.InvariantCulture));
            }
        }

        internal void Start(bool playing)
        {
            this.offset = 0.0;
            this.clock.Reset();
            if (playing)
            {
                this.clock.Start();
            }
        }
    }
}
