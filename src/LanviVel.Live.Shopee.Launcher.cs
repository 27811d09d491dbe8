/*
 * Finds a PowerShell script in the app subfolder beside the executable, shows an error box if it
 * is absent, and otherwise starts it hidden without waiting.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

internal class Program
{
    [STAThread]
    private static void Main()
    {
        string appDir = AppDomain.CurrentDomain.BaseDirectory;
        // BaseDirectory is the executable's folder, so the script is found whatever the current
        // directory is.
        string launch = Path.Combine(appDir, "app", "launch.ps1");

        if (!File.Exists(launch))
        {
            MessageBox.Show("Arquivo launch.ps1 não encontrado em: " + launch,
                "LanviVel Live Shopee",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            return;
        }

        ProcessStartInfo psi = new ProcessStartInfo();
        psi.FileName = "powershell.exe";
        // Quoting the path keeps a folder name with spaces as one argument.
        psi.Arguments = "-NoProfile -ExecutionPolicy Bypass -WindowStyle Hidden -File " + '"' + launch + '"';
        psi.WorkingDirectory = appDir;
        psi.WindowStyle = ProcessWindowStyle.Hidden;
        psi.UseShellExecute = true;

        try
        {
            // Main then returns at once, leaving the script running on its own.
            Process.Start(psi);
        }
        catch (Exception ex)
        {
            MessageBox.Show("Erro ao iniciar aplicativo: " + ex.Message,
                "LanviVel Live Shopee",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
    }
}
