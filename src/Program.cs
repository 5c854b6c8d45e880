using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VAIOREAD;
using PELVOVANCare.Utilities.VCUtilities;

namespace DatabaseSetup
{
    /// <summary>
    /// Provides entry point to  the VAIOCare.DatabaseSetup application.
    /// This class contains all the necessary methods to access VAIOCare database.
    /// Implementation of this class ensures that minimum VCI framework functionalities are
    /// functional when database is created. If any of the VAIOCare specific method name 
    /// changes, it is the responsiblity of the VAIOCare.DatabaseSetup developer to ensure
    /// that only is this class is impacted and minimum impact is felt by VAIOCare.DatabaseSetup developer.
    /// </summary>
    class Program
    {
        #region Private Constants

        private const string DATABASE_SETUP = "DatabaseSetup";
        
        //VAIO Care Registry
        internal const string PATH_VAIOCARE = @"%ProgramData%\Sony Corporation\VAIO Care\";

        internal const string DATABASE_FILE = "SoftwareInformation.db";
        //VAIO learn package update
        private const string LEARN_TABLE_UPDATED = "fdbcee3d-932c-4eeb-b8e3-80854827113b.dat";
        public const string P1STATUS = "49D3A515-1B3E-448F-AD36-FE007A2E30B2.dat";

        // Registry for Logging Level
        private const string LOGGING_LEVEL = "LoggingLevel";
        private const string LOGGING_DEBUG = "Debug";
        private const string LOGGING_WARNING = "Warning";
        private const string LOGGING_INFO = "Info";
        private const string LOGGING_ERROR = "Error";

        #endregion

        #region Private Data
        //Singleton instance of the Apps Drivers Recovery class
        private static AppsDriversRecovery appsDriversRecovery = null;

        //Singleton instance of the SoftwareInformationFactory
        static SoftwareInformationFactory softwareFactory = new SoftwareInformationFactory();
        #endregion

        #region Main

        /// <summary>
        /// As a command line interface CLI, we need to specify argument when running this application from CMD
        /// Default: Nothing
        /// /Install: this command help to install VAIOCare database
        /// /CheckP1: this command help to check whether P1 setting SMDF is exist or not
        /// /Deploy: this command help to check whether IDF is exist or not
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        static int Main(string[] args)
        {
            int resutlt = -1;
            if (args.Length != 0)
            {
                // Matching is case-insensitive, so "/INSTALL" and "/Install" both select this
                // branch. Only the first argument is read; any others are ignored.
                if (args[0].ToLowerInvariant().Equals("/install"))
                {
                    string vaioCarePath = Environment.ExpandEnvironmentVariables(PATH_VAIOCARE);
                    // Delete the old one regardless whether software information database is 
                    // available on system or not. There is a scenario where taskscheduler is created
                    // but database is malfunctioning. We need to certain the task schduler is deleted
                    // before we proceed with our normal checks
                    DeleteCheckIconTaskScheduler();
                    // If this delete fails, the exception is swallowed and the file remains. The
                    // existence check further down then skips the whole rebuild, and Main returns
                    // -1.
                    if (System.IO.File.Exists(vaioCarePath + DATABASE_FILE))
                    {
                        try
                        {
                            System.IO.File.Delete(vaioCarePath + DATABASE_FILE);
                        }
                        catch (Exception)
                        {
                            //do nothing
                        }

                    }
                    // Enable Logging if requried
                    string loggingLevelString = VCCommonFunc.GetRegistryValue(LOGGING_LEVEL);
                    if (!String.IsNullOrEmpty(loggingLevelString))
                    {
                        VCIEnableLog(loggingLevelString);
                    }
                    // This runs after the delete attempt. It is true only when the old database is
                    // gone, so a database that could not be removed is never rebuilt over.
                    if (!System.IO.File.Exists(vaioCarePath + DATABASE_FILE))
                    {
                    try
                    {
                        // A failing constructor is treated the same as having no recovery data.
                        // The install path then ends with -1 and no task is rescheduled.
                        appsDriversRecovery = new AppsDriversRecovery(DATABASE_SETUP);

                    }
                    catch
                    {
                        appsDriversRecovery = null;
                    }
                    if (appsDriversRecovery != null)
                    {
                        //first we get SMDF(packages information), IDF(Installation Information) from the Read.dll
                        

                        // SMDF XML string data
                        string SMDFStringData = String.Empty;
                        // IDF XML string data
                        string IDFStringData = String.Empty;
                        bool GetDataResult = false;

                        try
                        {

                            List<string> strDriverListID = new List<string>();
                            List<string> strAppListID = new List<string>();
                            GotAppDriverList list = GotAppDriverList.ActiveException;

                            // Any result other than ActiveException or Success causes a second
                            // call. Only a Success result from that call lets the build continue.
                            list = appsDriversRecovery.GetAppDriverList();
                            switch (list)
                            {

                                default:
                                    {
                                        // If this is pre delivery then we will still need to load Application list and driver list
                                        list = appsDriversRecovery.GetAppDriverList();
                                        break;
                                    }

                                case GotAppDriverList.ActiveException:
                                    {
                                        // Do nothing as exception is found with read.dll. Use SMID list
                                        break;
                                    }
                                case GotAppDriverList.Success:
                                    {
                                        // Do nothing as read.dll call and is successful
                                        break;
                                    }

                            }
                            if (list == GotAppDriverList.Success)
                            {
                                foreach (var context in appsDriversRecovery.Applications)
                                {
                                    // To avoid same item with Vaio-Care (AUTO) to be save in Application list
                                    if (!context.Name.ToLowerInvariant().Equals("vaio care"))
                                       strAppListID.Add(context.ReleaseID);
                                }

                                foreach (var context in appsDriversRecovery.Drivers)
                                {
                                    strDriverListID.Add(context.ReleaseID);
                                }
                            }
                            else
                            {
                                // This early exit returns -1 without calling CreateTaskscheduler.
                                // A failed list read therefore does not schedule another attempt.
                                return -1;
                            }



                            ParseCategoryLocalizedData parseCategoryLocalizedData = new ParseCategoryLocalizedData();
                            SoftwareLocationInfo[] softwareLocationInfos = parseCategoryLocalizedData.ParseCategoryLocalizedInfo();

                            // If this returns false, nothing is written and validation is skipped.
                            // Main returns -1 and no retry task is created.
                            GetDataResult = appsDriversRecovery.GetSMDFAndIDFData(ref SMDFStringData, ref IDFStringData);

                            if (GetDataResult)
                            {
                                VersionSMDFFileInformation verSMDF = new VersionSMDFFileInformation();
                                ParseSMDF parseSMDF = new ParseSMDF();
                                SoftwareNameSummary[] nameAndSummaryApp = null;
                                SoftwareNameSummary[] nameAndSummaryDriver = null;

                                // parse Driver Required READ
                                SoftwareInformationSMDF[] softwareAppSMDF = parseSMDF.ParseSMDFXML(SMDFStringData, strAppListID, ref verSMDF, ref nameAndSummaryApp);
                                // The same verSMDF is passed to both parses. The driver parse runs
                                // last, so whatever it leaves in verSMDF is what
                                // InsertVersionTable stores.
                                SoftwareInformationSMDF[] softwareDriverSMDF = parseSMDF.ParseSMDFXML(SMDFStringData, strDriverListID, ref verSMDF, ref nameAndSummaryDriver);

                                // Class SoftwareFactory is created to store data into database
                                SoftwareInformationFactory softwareFactory = new SoftwareInformationFactory();
                                // Software for Factory method to use during insert into Database
                                List<SoftwareInformation> strSoftwareAppListSMDF = new List<SoftwareInformation>();
                                List<SoftwareInformation> strSoftwareDriverListSMDF = new List<SoftwareInformation>();

                                ParseCategoryInfo parseCategoryInfo = new ParseCategoryInfo();
                                SoftwareCategory[] softwareCategories = parseCategoryInfo.ParseCategory(SMDFStringData);

                                ParseLearnInstallerLog parseLearnInstallerLog = new ParseLearnInstallerLog();
                                SoftwareLearnFile[] softwareLearnFiles = parseLearnInstallerLog.GetSoftwareLearnFileInfo();

                                //Get list of software
                                strSoftwareAppListSMDF = GetSoftwareListBySMDF(strAppListID, IDFStringData, softwareAppSMDF, false);
                                // The last argument marks these entries as drivers, which forces
                                // their PartType and ModuleType. Entries are kept only if their
                                // ReleaseID is in the list passed in.
                                strSoftwareDriverListSMDF = GetSoftwareListBySMDF(strDriverListID, IDFStringData, softwareDriverSMDF, true);

                                // Drivers are appended after applications so that both are written
                                // in a single InsertTable call, with applications first.
                                foreach (SoftwareInformation driverinfo in strSoftwareDriverListSMDF)
                                {
                                    strSoftwareAppListSMDF.Add(driverinfo);
                                }

                                // With no matching software, no tables are created. ValidDatabase
                                // still runs, and if it fails a retry task is scheduled.
                                if (strSoftwareAppListSMDF.Count > 0)
                                {
                                    //create all the table before inserting data
                                    softwareFactory.CreateAllTables();
                                    // The tables must exist before any insert, so CreateAllTables
                                    // has to come first.
                                    softwareFactory.InsertTable(strSoftwareAppListSMDF.ToArray());
                                    // Two of these columns are always written as empty strings
                                    // here.
                                    softwareFactory.InsertVersionTable(verSMDF.SmdfFormatVersion, verSMDF.Timestamp, "", verSMDF.LangRegion, "", verSMDF.EngineeringOrganization);


                                    if (nameAndSummaryApp != null)
                                    {
                                        foreach (SoftwareNameSummary sns in nameAndSummaryApp)
                                        {
                                            softwareFactory.InsertLocalization(sns);
                                        }
                                    }

                                    if (nameAndSummaryDriver != null)
                                    {
                                        foreach (SoftwareNameSummary sns in nameAndSummaryDriver)
                                        {
                                            softwareFactory.InsertLocalization(sns);
                                        }
                                    }

                                    if (softwareCategories != null)
                                    {
                                        foreach (SoftwareCategory sc in softwareCategories)
                                        {
                                            softwareFactory.InsertCategoryInfo(sc);
                                        }
                                    }

                                    if (softwareLocationInfos != null)
                                    {
                                        foreach (SoftwareLocationInfo sc in softwareLocationInfos)
                                        {
                                            softwareFactory.InsertLocalizedCategory(sc);
                                        }
                                    }

                                    //Insert VAIO Learn files information into database
                                    if (softwareLearnFiles != null && softwareLearnFiles.Length > 0)
                                    {
                                        // The marker file below is written only when at least one
                                        // learn file was inserted. Its existence signals that the
                                        // learn table has already been filled.
                                        foreach (SoftwareLearnFile sc in softwareLearnFiles)
                                        {
                                            softwareFactory.InsertSoftwareLearnFileInfo(sc);
                                        }
                                        //Create a New File to Identify the Database already update for Learn
                                        System.IO.File.Create(vaioCarePath + LEARN_TABLE_UPDATED).Close();
                                    }

                                }

                                // On success Main returns 0. On failure the CreateDatabase task is
                                // recreated so that a later run can try again, and Main keeps -1.
                                if (softwareFactory.ValidDatabase())
                                {
                                    resutlt = 0;
                                }
                                else
                                {
                                    // Recreate the taskscheduler for another create database attempt
                                    CreateTaskscheduler();
                                }

                            }
                        }
                        catch
                        {
                            //do nothing
                        }
                    }
                    }
                }
                else if (args[0].ToLowerInvariant().Equals("/checkp1"))
                {
                    //check SMDF
                    if (IsSMDFFileExist())
                    {
                        resutlt = 0;
                    }
                }
                else if (args[0].ToLowerInvariant().Equals("/deploy"))
                {
                    //check IDF for deploy
                    if (IsIDFFileExist())
                    {
                        resutlt = 0;
                    }
                }


            }

            // Returns 0 only on a successful build, check or deploy. It returns -1 for no
            // arguments, an unknown switch, or any failure.
            return resutlt;
        }

        #endregion

        #region private functions
        /// <summary>
        /// the function is used to read SMDF and IDN data
        /// </summary>
        /// <param name="strReadList"></param>
        /// <param name="idfData"></param>
        /// <param name="softwareAppOrDiverSMDF"></param>
        private static List<SoftwareInformation> GetSoftwareListBySMDF(List<String> strREADList, String idfData, SoftwareInformationSMDF[] softwareAppOrDiverSMDF, bool bDriver)
        {
            // Builds the rows to insert for one group, applications or drivers. The list is empty
            // when the IDF text is null or empty, or when there are no SMDF entries. A null SMDF
            // array is not guarded against.
            List<SoftwareInformation> strSoftwareInforList = new List<SoftwareInformation>();

            if (!string.IsNullOrEmpty(idfData) && softwareAppOrDiverSMDF.Length > 0)
            {
                SoftwareInformationIDF phaseInformationIDF = new SoftwareInformationIDF();
                ParseIDF parseIDF = new ParseIDF();
                List<SoftwareCategory> strSoftwareCategoryList = new List<SoftwareCategory>();
                char[] charsToTrim = { '\r', '\n' };

                foreach (SoftwareInformationSMDF smdf_XML in softwareAppOrDiverSMDF)
                {
                    // The IDF text is parsed again for every SMDF entry, looked up by that entry's
                    // ReleaseId.
                    phaseInformationIDF = parseIDF.ParseIDFXML(idfData, smdf_XML.ReleaseId);
                    // VerificationPath takes the SMDF value when it is set. Otherwise it uses the
                    // IDF value with trailing CR and LF removed, so "C:\x\r\n" becomes "C:\x".
                    // InstallOn is today's date as MM/DD/YYYY, zero-padded. CategoryInfo is always
                    // an empty array here.
                    SoftwareInformation softwareInfor = new SoftwareInformation()
                    {
                        SMID = smdf_XML.SMID,
                        ReleaseID = smdf_XML.ReleaseId,
                        Name = smdf_XML.Name,
                        Vendor = smdf_XML.Vendor,
                        Recoverable = phaseInformationIDF.Recoverable,// boolean value
                        Uninstallable = smdf_XML.Uninstallable, // boolean value
                        InstalledSize = smdf_XML.InstalledSize,//long value
                        UninstallRebootShutdown = smdf_XML.UninstallRebootShutdown,
                        RebootSetting = phaseInformationIDF.Rebootsetting,
                        PathToApplication = smdf_XML.PathToApplication,
                        PathToRelease = phaseInformationIDF.PathToRelease,
                        CommandLineArguments = phaseInformationIDF.CommandLineArguments,
                        UninstallAppCommand = smdf_XML.UnistallCommand,
                        VersionCheckAfterInstallation = phaseInformationIDF.VersionCheckAfterInstallation,
                        TotalSize = phaseInformationIDF.Totalsize,//long value
                        VerificationPath = String.IsNullOrEmpty(smdf_XML.VerificationPath) ? phaseInformationIDF.VerificationPath.TrimEnd(charsToTrim) : smdf_XML.VerificationPath,
                        SetupFile = phaseInformationIDF.SetupFile,
                        BasePlus = phaseInformationIDF.Baseplus,
                        InstallerType = phaseInformationIDF.InstallerType,
                        InstallOrderIndex = phaseInformationIDF.InstallOrderIndex,
                        ModuleType = phaseInformationIDF.ModuleType,
                        Os = phaseInformationIDF.Os,
                        PartId = phaseInformationIDF.PartID,
                        PartType = phaseInformationIDF.PartType,
                        Temporary = phaseInformationIDF.Temporary,
                        Summary = smdf_XML.Summary,
                        Version = smdf_XML.Version,
                        OriginalVersion = phaseInformationIDF.VersionCheckAfterInstallation,
                        UpdateVersion = string.Empty,
                        NewVersion = string.Empty,
                        InstallOn = string.Format("{0:D2}/{1:D2}/{2:D4}", DateTime.Today.Month, DateTime.Today.Day, DateTime.Today.Year),// string data
                        CustomerLabel = phaseInformationIDF.CustomerLable,
                        CategoryInfo = strSoftwareCategoryList.ToArray(),
                        Reboot = phaseInformationIDF.Reboot,
                        HideForManageList = smdf_XML.HideFromManageList,
                        UpdateFlag =true,
                        OriginalReleaseID = smdf_XML.ReleaseId,
                        GUIDx64 = smdf_XML.GUIDX64,
                        GUIDx86 = smdf_XML.GUIDX86
                    };

                    // Setting module to distinguish whether a package is an 
                    // Application or PartType
                    if (bDriver)
                    {
                        // For drivers these values override whatever the IDF supplied for PartType
                        // and ModuleType.
                        softwareInfor.PartType = "Module";
                        softwareInfor.ModuleType = "Driver Module";
                    }

                    // The lookup uses List.Contains, so ReleaseIDs must match exactly, including
                    // case. Entries that do not match are dropped rather than flagged false.
                    if (strREADList.Contains(softwareInfor.ReleaseID) ==true)
                    {
                        softwareInfor.READFlag = true;
                        strSoftwareInforList.Add(softwareInfor);
                    }
                }
            }
            return strSoftwareInforList;
        }

        /// <summary>
        /// Check file SMDF is exist or not
        /// </summary>
        private static bool IsSMDFFileExist()
        {
            // Reports true when the recovery data yields non-empty SMDF text. The boolean returned
            // by GetSMDFAndIDFData is not consulted.
            bool result = false;

            // Enable Logging if requried
            string loggingLevelString = VCCommonFunc.GetRegistryValue(LOGGING_LEVEL);
            if (!String.IsNullOrEmpty(loggingLevelString))
            {
                VCIEnableLog(loggingLevelString);
            }

            try
            {
                appsDriversRecovery = new AppsDriversRecovery(DATABASE_SETUP);
                // Any exception from construction or the read ends in false, and the shared field
                // is reset to null.
                if (appsDriversRecovery != null)
                {
                    //first we get SMDF(packages information), IDF(Installation Information) from the Read.dll


                    // SMDF XML string data
                    string SMDFStringData = String.Empty;
                    // IDF XML string data
                    string IDFStringData = String.Empty;

                    appsDriversRecovery.GetSMDFAndIDFData(ref SMDFStringData, ref IDFStringData);

                    if (!string.IsNullOrEmpty(SMDFStringData))
                    {
                        result = true;
                    }
                }

            }
            catch
            {
                appsDriversRecovery = null;
            }
            return result;
        }

        /// <summary>
        /// Check file IDF is exist or not, we could use the file to deploy VAIO Care installer.
        /// </summary>
        private static bool IsIDFFileExist()
        {
            // Same as the SMDF check, but only the IDF text decides the result.
            bool result = false;

            // Enable Logging if requried
            string loggingLevelString = VCCommonFunc.GetRegistryValue(LOGGING_LEVEL);
            if (!String.IsNullOrEmpty(loggingLevelString))
            {
                VCIEnableLog(loggingLevelString);
            }

            try
            {
                appsDriversRecovery = new AppsDriversRecovery(DATABASE_SETUP);
                if (appsDriversRecovery != null)
                {
                    //first we get SMDF(packages information), IDF(Installation Information) from the Read.dll


                    // SMDF XML string data
                    string SMDFStringData = String.Empty;
                    // IDF XML string data
                    string IDFStringData = String.Empty;

                    appsDriversRecovery.GetSMDFAndIDFData(ref SMDFStringData, ref IDFStringData);

                    if (!string.IsNullOrEmpty(IDFStringData))
                    {
                        result = true;
                    }
                }

            }
            catch
            {
                appsDriversRecovery = null;
            }
            return result;
        }

        /// <summary>
        /// Create task scheduler for create, update, check, fix database
        /// </summary>
        private static void CreateTaskscheduler()
        {
            try
            {
                // We call Delete here to make sure existing task scheduler is deleted before creating new one.
                DeleteTaskscheduler();
                string exeDirectory = AppDomain.CurrentDomain.BaseDirectory;
                // BaseDirectory normally ends with a separator, so the plain concatenation
                // produces a file path in the executable's folder. Combine receives only one
                // argument here.
                string xmlFilePath = System.IO.Path.Combine(exeDirectory + "CreateDatabase.xml");
                // If the XML task definition is missing, no task is created and no error is
                // reported.
                if (System.IO.File.Exists(xmlFilePath))
                {
                    StringBuilder taskCreateArgsBuilder = new StringBuilder(@"/Create /TN ""Sony Corporation\VAIO Care\CreateDatabase"" /xml ");
                    String taskCreateArgs = taskCreateArgsBuilder.Append(@"""").Append(xmlFilePath).Append(@"""").ToString();
                    VCCommonFunc.Instance.ExecuteWinSchtasksExe(taskCreateArgs);
                }
            }
            catch
            {
                //do nothing
            }
        }

        /// <summary>
        /// Removes the VCCheckIcon task, forcing the delete with /F. Errors are swallowed, so a
        /// missing task is not a failure.
        /// </summary>
        private static void DeleteCheckIconTaskScheduler()
        {
            try
            {
                String taskDeleteArgs = @"/Delete /TN ""Sony Corporation\VAIO Care\VCCheckIcon"" /F";
                VCCommonFunc.Instance.ExecuteWinSchtasksExe(taskDeleteArgs);
            }
            catch
            {
                //do nothing
            }
        }

        /// <summary>
        /// Registers the VCCheckIcon task from VCCheckIcon.xml when that file exists next to the
        /// executable.
        /// </summary>
        private static void CreateCheckIconTaskScheduler()
        {
            try
            {
                string exeDirectory = AppDomain.CurrentDomain.BaseDirectory;
                string xmlFilePath = System.IO.Path.Combine(exeDirectory + "VCCheckIcon.xml");
                if (System.IO.File.Exists(xmlFilePath))
                {
                    StringBuilder taskCreateArgsBuilder = new StringBuilder(@"/Create /TN ""Sony Corporation\VAIO Care\VCCheckIcon"" /xml ");
                    String taskCreateArgs = taskCreateArgsBuilder.Append(@"""").Append(xmlFilePath).Append(@"""").ToString();
                    VCCommonFunc.Instance.ExecuteWinSchtasksExe(taskCreateArgs);
                }
            }
            catch
            {
                //do nothing
            }
        }
        /// <summary>
        /// Delete task scheduler for create, update, check, fix database
        /// </summary>
        private static void DeleteTaskscheduler()
        {
            try
            {
                String taskDeleteArgs = @"/Delete /TN ""Sony Corporation\VAIO Care\CreateDatabase"" /F";
                VCCommonFunc.Instance.ExecuteWinSchtasksExe(taskDeleteArgs);
            }
            catch
            {
                //do nothing
            }
        }

        /// <summary>
        /// Maps the registry text to a logging level. Debug gives High, Info gives Medium, Warning
        /// gives Low and Error gives Error.
        /// </summary>
        private static void VCIEnableLog(string strLogLevel)
        {
            LoggingLevel level = LoggingLevel.Disable;
            if (!string.IsNullOrEmpty(strLogLevel))
            {
                // The switch is case-sensitive. Any other value, "debug" included, leaves the
                // level at Disable, and logging stays off.
                switch (strLogLevel)
                {
                    case LOGGING_DEBUG:
                        level = LoggingLevel.High;
                        break;
                    case LOGGING_INFO:
                        level = LoggingLevel.Medium;
                        break;
                    case LOGGING_WARNING:
                        level = LoggingLevel.Low;
                        break;
                    case LOGGING_ERROR:
                        level = LoggingLevel.Error;
                        break;
                    default:
                        break;
                }
            }

            if (level != LoggingLevel.Disable)
            {
                Utility.EnableLog(level);
            }

        }
        #endregion
    }

}
