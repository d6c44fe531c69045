/*
 * Installs the SigREST service with the settings from InitializeComponent, then starts it on the
 * local machine as soon as installation finishes.
 */
using System;
using System.Configuration.Install;
using System.ServiceProcess;

namespace SigWeb
{
    [System.ComponentModel.RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }

        private void serviceInstaller1_AfterInstall(object sender, InstallEventArgs e)
        {
            using (ServiceController sc = new ServiceController(serviceInstaller1.ServiceName, Environment.MachineName))
            {
                // Start only asks the service controller to start the service and does not wait
                // for it to reach the Running state.
                sc.Start();
            }
        }
    }
}
