/*
 * Runs a Windows service that updates rates through rateClick.ratesUpdater at most once per
 * successful day. OnStart makes one immediate attempt, then a thread-pool timer calls timerTick
 * every ten minutes. Each tick reloads configuration and proceeds only if today has no successful
 * update and the hour equals runHour. The shared fields currentlyRunning and lastSuccessfulUpdate
 * stop overlapping runs and stop repeats within a day. A failure writes an event log entry that
 * names the per-day log file.
 */
namespace rateClickService
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using Microsoft.VisualBasic.Logging;
    using Microsoft.VisualBasic.MyServices;
    using Microsoft.VisualBasic.Devices;
    using rateClick;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.ServiceProcess;
    using System.Threading;
    using System.Timers;

    [DesignerGenerated]
    public class Main : ServiceBase
    {
        public Main()
        {
            this.components = null;
            this.ratesUpdater = new rateClick.ratesUpdater();
            this.currentlyRunning = false;
            // Starting from yesterday means the first timerTick sees a different date and attempts
            // an update.
            this.lastSuccessfulUpdate = DateAndTime.Now.AddDays(-1.0);
            // Ends in a backslash because the log path is later built by plain string
            // concatenation with the file name.
            this.logDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"brameVik\rateClick\Logs\");
            this.InitializeComponent();
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [DebuggerNonUserCode, MTAThread]
        public static void Main_Method()
        {
            ServiceBase[] services = new ServiceBase[] { new Main() };
            ServiceBase.Run(services);
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.ServiceName = "Service1";
        }

        protected override void OnStart(string[] args)
        {
            // A direct call with a null sender skips the run-hour check, so starting the service
            // always triggers an update unless one already succeeded today.
            this.timerTick(null);
            // Due time 0 fires a tick at once. Passing this as state makes every timer tick
            // non-null, so timer ticks honor runHour.
            this.mainTimer = new System.Threading.Timer(new TimerCallback(this.timerTick), this, 0, Time_Interval_in_Miliseconds);
            EventLog.WriteEntry("rateClick service Started.", EventLogEntryType.Information);
        }

        protected override void OnStop()
        {
            this.mainTimer.Dispose();
            EventLog.WriteEntry("rateClick service Stopped.", EventLogEntryType.Information);
        }

        private void timerTick(object sender = null)
        {
            if (this.currentlyRunning)
                return;
            if (this.lastSuccessfulUpdate.Date != DateAndTime.Now.Date)
            {
                if (!Directory.Exists(this.logDirectory))
                    Directory.CreateDirectory(this.logDirectory);
                this.logFileName = string.Format("{0:yyyy-MM-dd}.log", DateAndTime.Now);
                try
                {
                    this.currentlyRunning = true;
                    this.ratesUpdater.loadConfigurations();
                    // Configuration is reloaded before this check, so runHour is current. For
                    // example, with runHour 7 a tick at 06:50 returns here and one at 07:10
                    // proceeds. The finally block still clears currentlyRunning.
                    if ((sender != null) && (DateAndTime.Now.Hour != this.ratesUpdater.runHour))
                        return;
                    this.ratesUpdater.logFileName = this.logDirectory + this.logFileName;
                    this.ratesUpdater.exceptionHandling = 1;
                    this.ratesUpdater.logOption = 1;

                    this.ratesUpdater.updateAllRatesInAllCompanies();

                    // Set only after success, so a failed run is retried by later ticks within the
                    // same hour.
                    this.lastSuccessfulUpdate = DateAndTime.Now;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    EventLog.WriteEntry("rateClick service Error! See log file: " + this.logDirectory + this.logFileName, EventLogEntryType.Error);
                    ProjectData.ClearProjectError();
                }
                finally
                {
                    this.currentlyRunning = false;
                }
            }
        }


        // Fields
        private IContainer components;
        private rateClick.ratesUpdater ratesUpdater;
        /// <summary>
        /// 0x927c0 is 600000 milliseconds, which is ten minutes.
        /// </summary>
        private const int Time_Interval_in_Miliseconds = 0x927c0;
        private bool currentlyRunning;
        private DateTime lastSuccessfulUpdate;
        private System.Threading.Timer mainTimer;
        private string logFileName;
        private string logDirectory;
    }
}
