/*
 * Registers the service with the .NET installer tooling, which finds this class through
 * RunInstaller(true). InitializeComponent builds a process installer and a service installer, then
 * adds both to Installers. The service runs under LocalSystem and starts automatically with
 * Windows.
 */
namespace rateClickService
{
    using Microsoft.VisualBasic.CompilerServices;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceProcess;
    using System.Runtime.CompilerServices;
    using System.Configuration.Install;

    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            this.components = null;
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

        /// <summary>
        /// Username and Password are null because LocalSystem is a built-in account that needs no
        /// credentials.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.ServiceProcessInstaller1 = new ServiceProcessInstaller();
            this.rateClick = new ServiceInstaller();
            this.ServiceProcessInstaller1.Account = ServiceAccount.LocalSystem;
            this.ServiceProcessInstaller1.Password = null;
            this.ServiceProcessInstaller1.Username = null;
            this.rateClick.Description = "Service for updating currency rate from the central bank automatically, in SAP Business One.";
            this.rateClick.DisplayName = "rateClick Service";
            this.rateClick.ServiceName = "MIVITIX.RATECLICK";
            this.rateClick.StartType = ServiceStartMode.Automatic;
            this.Installers.AddRange(new Installer[] { this.ServiceProcessInstaller1, this.rateClick });
        }

        /// <summary>
        /// Wraps the backing field. The synchronized setter locks on this instance during
        /// assignment.
        /// </summary>
        internal virtual ServiceProcessInstaller ServiceProcessInstaller1
        {
            [DebuggerNonUserCode]
            get
            {
                return this._ServiceProcessInstaller1;
            }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode]
            set
            {
                this._ServiceProcessInstaller1 = value;
            }
        }

        /// <summary>
        /// Holds the service installer that carries the service name, display name, description and
        /// start mode.
        /// </summary>
        internal virtual ServiceInstaller rateClick
        {
            [DebuggerNonUserCode]
            get
            {
                return this._rateClick;
            }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode]
            set
            {
                this._rateClick = value;
            }
        }


        // Fields
        private IContainer components;
        [AccessedThroughProperty("ServiceProcessInstaller1")]
        private ServiceProcessInstaller _ServiceProcessInstaller1;
        [AccessedThroughProperty("rateClick")]
        private ServiceInstaller _rateClick;
    }
}
