using System.Diagnostics;
using DatabaseSetup;
using Microsoft.Win32;

namespace PELVOVANCare.Utilities.VCUtilities
{
    /// <summary>
    /// Common functions for the registry and the Windows task scheduler.
    /// </summary>
    public class VCCommonFunc
    {
        // SOFTWARE followed by the two folder names that follow %ProgramData% in the program's path.
        private static readonly string REGISTRY_KEY = "SOFTWARE"
            + Program.PATH_VAIOCARE.Substring(Program.PATH_VAIOCARE.IndexOf('\\')).TrimEnd('\\');

        private static readonly VCCommonFunc _instance = new VCCommonFunc();

        public static VCCommonFunc Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Reads a value of the program's registry key; "" when the key or value is missing.
        /// </summary>
        public static string GetRegistryValue(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(REGISTRY_KEY))
            {
                object value = key == null ? null : key.GetValue(name);
                return value == null ? string.Empty : value.ToString();
            }
        }

        /// <summary>
        /// Runs schtasks.exe with the given arguments, without a window, and waits for it to end.
        /// </summary>
        public void ExecuteWinSchtasksExe(string args)
        {
            var startInfo = new ProcessStartInfo("schtasks.exe", args)
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
            }
        }
    }
}
