/*
 * Runs a single-instance updater: it exits if another copy is running, ends processes matching a
 * resource name, shows the update dialog, and on OK may start a program from a resource path.
 */
using App.Bootstrap;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TALVITOR.Updater
{
	internal static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[STAThread]
		private static void Main(string[] args)
		{
			Process currentProcess;
			bool isUpdate;
			bool restartApplication;
			Process[] processesByName;
			Startup.SetupRunner.Run();
			currentProcess = Process.GetCurrentProcess();
			processesByName = Process.GetProcessesByName(currentProcess.ProcessName);
			// The list includes the current process, so more than one match means another copy is
			// already running.
			if (processesByName.Length > 1)
			{
				return;
			}
			Control.CheckForIllegalCrossThreadCalls = false;
			// Any command-line argument marks the run as an update, and killing a matching process
			// below also sets it.
			isUpdate = args.Length > 0;
			if (args.Length > 0)
			{
				restartApplication = args[0] == ResourceHelper.MessageResources.x18ZyIKtY(1874);
			}
			else
			{
				restartApplication = false;
			}
			Process[] processes = Process.GetProcesses();
			for (int i = 0; i < processes.Length; i++)
			{
				Process process = processes[i];
				// The length check stops an empty resource name from matching anything.
				if (ResourceHelper.MessageResources.x18ZyIKtY(1884).Length > 0 && process.ProcessName.Equals(ResourceHelper.MessageResources.x18ZyIKtY(1884), StringComparison.OrdinalIgnoreCase))
				{
					process.Kill();
					isUpdate = true;
				}
			}
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			WarmUpProbe.WarmUp();
			frmUpdateApp updateApp = new frmUpdateApp(isUpdate);
			if (updateApp.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// The restart happens only after OK, an update run, and a first argument equal to the
			// restart value.
			if (!isUpdate || !restartApplication)
			{
				return;
			}
			if (File.Exists(ResourceHelper.MessageResources.x18ZyIKtY(1904)))
			{
				Process.Start(ResourceHelper.MessageResources.x18ZyIKtY(1904));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Program()
		{
			Program.RunSetup();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RunSetup()
		{
			Startup.SetupRunner.Run();
		}
	}
}
