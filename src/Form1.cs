/*
 * Runs as a hidden background-music player: on load it plays bgm/bgm.mp3 from the startup folder,
 * and a watcher on that folder pauses, resumes at the saved position or exits when temp/stop.dat,
 * temp/start.dat or temp/exit.dat is created.
 */
namespace bgMusic
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class Form1 : Form
    {
        private IContainer components = null;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        public FileSystemWatcher fileSystemWatcher1;
        /// <summary>
        /// Playback position in seconds, saved on stop and restored on start; it stays 0.0 until
        /// the first stop, so a start before any stop plays from the beginning.
        /// </summary>
        private double time = 0.0;
        private Timer timer1;

        public Form1()
        {
            this.InitializeComponent();
        }

        private void fileSystemWatcher1_Created(object sender, FileSystemEventArgs e)
        {
            // Markers match only by exact full path, and IncludeSubdirectories lets files in the
            // temp subfolder raise events.
            if (e.FullPath == Path.Combine(Application.StartupPath, "temp", "stop.dat"))
            {
                time = axWindowsMediaPlayer1.Ctlcontrols.currentPosition;
                axWindowsMediaPlayer1.URL = "";
            }

            if (e.FullPath == Path.Combine(Application.StartupPath, "temp", "start.dat"))
            {
                axWindowsMediaPlayer1.URL = Path.Combine(Application.StartupPath, "bgm", "bgm.mp3");
                axWindowsMediaPlayer1.Ctlcontrols.currentPosition = time;
            }

            if (e.FullPath == Path.Combine(Application.StartupPath, "temp", "exit.dat"))
            {
                Application.Exit();
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            fileSystemWatcher1.Path = Application.StartupPath;
            axWindowsMediaPlayer1.URL = Path.Combine(Application.StartupPath, "bgm", "bgm.mp3");
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
            this.fileSystemWatcher1 = new FileSystemWatcher();
            this.timer1 = new Timer(this.components);
            ((ISupportInitialize)this.axWindowsMediaPlayer1).BeginInit();
            ((ISupportInitialize)this.fileSystemWatcher1).BeginInit();
            base.SuspendLayout();
            this.axWindowsMediaPlayer1.Enabled = true;
            this.axWindowsMediaPlayer1.Location = new Point(12, 128);
            this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
            this.axWindowsMediaPlayer1.OcxState = (AxHost.State)resources.GetObject("axWindowsMediaPlayer1.OcxState");
            this.axWindowsMediaPlayer1.Size = new Size(471, 49);
            this.axWindowsMediaPlayer1.TabIndex = 0;
            this.fileSystemWatcher1.EnableRaisingEvents = true;
            this.fileSystemWatcher1.IncludeSubdirectories = true;
            this.fileSystemWatcher1.SynchronizingObject = this;
            this.fileSystemWatcher1.Created += new FileSystemEventHandler(this.fileSystemWatcher1_Created);
            this.timer1.Enabled = true;
            this.timer1.Interval = 10;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(495, 189);
            base.Controls.Add(this.axWindowsMediaPlayer1);
            base.Name = "Form1";
            base.ShowInTaskbar = false;
            this.Text = "Form1";
            base.Load += new EventHandler(this.Form1_Load);
            ((ISupportInitialize)this.axWindowsMediaPlayer1).EndInit();
            ((ISupportInitialize)this.fileSystemWatcher1).EndInit();
            base.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hides the form on the first tick, about 10 ms after start, then disables the timer so it
        /// never ticks again.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.Hide();
            this.timer1.Enabled = false;
        }
    }
}
