// Stand-in for Read.dll, the device-side reader of the PC's recovery data, which can't be had
// here. It reads SMDF.xml and IDF.xml from the folder READ_DATA_DIR names (unset: the current
// directory).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace VAIOREAD
{
    public enum GotAppDriverList
    {
        Success,
        ActiveException
    }

    /// <summary>
    /// One part of the IDF's software bill of materials.
    /// </summary>
    public class AppDriverInfo
    {
        public string Name { get; set; }
        public string ReleaseID { get; set; }
    }

    public class AppsDriversRecovery
    {
        private const string SMDF_FILE = "SMDF.xml";
        private const string IDF_FILE = "IDF.xml";

        private readonly string _caller;

        public AppsDriversRecovery(string caller)
        {
            _caller = caller;
            Applications = new List<AppDriverInfo>();
            Drivers = new List<AppDriverInfo>();
        }

        public List<AppDriverInfo> Applications { get; private set; }
        public List<AppDriverInfo> Drivers { get; private set; }

        /// <summary>
        /// Sorts the parts of IDF.xml into drivers (moduleType containing "Driver") and applications.
        /// </summary>
        public GotAppDriverList GetAppDriverList()
        {
            Applications.Clear();
            Drivers.Clear();
            GotAppDriverList result = GotAppDriverList.Success;
            try
            {
                var idf = new XmlDocument();
                idf.LoadXml(File.ReadAllText(DataFile(IDF_FILE)));
                foreach (XmlNode part in idf.GetElementsByTagName("SeriesSoftwareBom")[0].ChildNodes)
                {
                    if (part.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                    var entry = new AppDriverInfo { Name = Text(part, "partName"), ReleaseID = Text(part, "releaseID") };
                    bool driver = Text(part, "moduleType").IndexOf("Driver", StringComparison.OrdinalIgnoreCase) >= 0;
                    (driver ? Drivers : Applications).Add(entry);
                }
            }
            catch (Exception)
            {
                result = GotAppDriverList.ActiveException;
            }
            Utility.Log(_caller, string.Format("GetAppDriverList from {0}: {1}, {2} applications, {3} drivers",
                DataFile(IDF_FILE), result, Applications.Count, Drivers.Count));
            return result;
        }

        /// <summary>
        /// Reads each file on its own; true only when both were read.
        /// </summary>
        public bool GetSMDFAndIDFData(ref string smdf, ref string idf)
        {
            bool smdfRead = ReadData(SMDF_FILE, ref smdf);
            bool idfRead = ReadData(IDF_FILE, ref idf);
            return smdfRead && idfRead;
        }

        private bool ReadData(string name, ref string data)
        {
            bool read = false;
            try
            {
                data = File.ReadAllText(DataFile(name));
                read = true;
            }
            catch (Exception)
            {
            }
            Utility.Log(_caller, string.Format("GetSMDFAndIDFData read {0}: {1}", DataFile(name), read));
            return read;
        }

        private static string DataFile(string name)
        {
            string folder = Environment.GetEnvironmentVariable("READ_DATA_DIR");
            return Path.Combine(string.IsNullOrEmpty(folder) ? Directory.GetCurrentDirectory() : folder, name);
        }

        private static string Text(XmlNode part, string name)
        {
            XmlNode node = part[name];
            return node == null ? string.Empty : node.InnerText;
        }
    }
}
