using System.Diagnostics;
using Microsoft.Win32;

namespace VAIOCare.Utilities.VCUtilities
{
    /// <summary>
    /// Common functions for the registry and the Windows task scheduler.
    /// </summary>
    public class VCCommonFunc
    {
        // The two folder names that follow %ProgramData% in the program's path; the registry key
        // under HKEY_LOCAL_MACHINE\SOFTWARE has the same names.
        internal const string COMPANY_FOLDER = "Sony Corporation";
        internal const string PRODUCT_FOLDER = "VAIO Care";
        private const string REGISTRY_KEY = @"SOFTWARE\" + COMPANY_FOLDER + @"\" + PRODUCT_FOLDER;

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
