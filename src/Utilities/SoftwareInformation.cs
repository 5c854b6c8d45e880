/*
 * Holds one package's data as public properties that SoftwareInformationFactory.Insert reads by
 * reflection. Insert turns each non-array property into a column of the same name in the
 * SoftwareInformation table and binds its value as a parameter. Every string starts as "" and
 * every bool as false, so an unset member is written as an empty string or false and is never left
 * out of the row. Property names and SCHEMA columns must stay in step: a property with no matching
 * column makes the insert fail, and a column with no property stays NULL in new rows.
 */
using System;

namespace PELVOVANCare.Utilities.VCUtilities
{
    /// <summary>
    /// One installed package, as written to the SoftwareInformation table.
    /// </summary>
    public class SoftwareInformation
    {
        /// <summary>
        /// Each backing string is initialised to an empty string, so a new record hands null to the
        /// insert only if a caller assigns null through the setter.
        /// </summary>
        private string _smid = string.Empty;
        /// <summary>
        /// The SMID column name recurs in the CategoryInfo, Localization and SoftwareLearnFileInfo
        /// tables, each filled from its own record type.
        /// </summary>
        public string SMID
        {
            get { return _smid; }
            set { _smid = value; }
        }

        private string _releaseID = string.Empty;
        /// <summary>
        /// Spelled ReleaseID here and ReleaseId in SoftwareNameSummary; each spelling matches the
        /// column of its own table, so neither should be changed alone.
        /// </summary>
        public string ReleaseID
        {
            get { return _releaseID; }
            set { _releaseID = value; }
        }

        private string _name = string.Empty;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _vendor = string.Empty;
        public string Vendor
        {
            get { return _vendor; }
            set { _vendor = value; }
        }

        /// <summary>
        /// Bools start false and are bound to INTEGER columns; Recoverable, Uninstallable,
        /// BasePlus, Temporary, Reboot, HideForManageList, UpdateFlag and READFlag are the boolean
        /// members.
        /// </summary>
        private bool _recoverable;
        public bool Recoverable
        {
            get { return _recoverable; }
            set { _recoverable = value; }
        }

        private bool _uninstallable;
        public bool Uninstallable
        {
            get { return _uninstallable; }
            set { _uninstallable = value; }
        }

        private string _installedSize = string.Empty;
        /// <summary>
        /// Sizes are kept as strings and stored in TEXT columns, so no numeric check or conversion
        /// happens on the way to the database; TotalSize works the same way.
        /// </summary>
        public string InstalledSize
        {
            get { return _installedSize; }
            set { _installedSize = value; }
        }

        private string _uninstallRebootShutdown = string.Empty;
        public string UninstallRebootShutdown
        {
            get { return _uninstallRebootShutdown; }
            set { _uninstallRebootShutdown = value; }
        }

        private string _rebootSetting = string.Empty;
        public string RebootSetting
        {
            get { return _rebootSetting; }
            set { _rebootSetting = value; }
        }

        private string _pathToApplication = string.Empty;
        /// <summary>
        /// Paths and command lines are bound as given into TEXT columns; any separators or quoting
        /// they hold are written unchanged.
        /// </summary>
        public string PathToApplication
        {
            get { return _pathToApplication; }
            set { _pathToApplication = value; }
        }

        private string _pathToRelease = string.Empty;
        public string PathToRelease
        {
            get { return _pathToRelease; }
            set { _pathToRelease = value; }
        }

        private string _commandLineArguments = string.Empty;
        public string CommandLineArguments
        {
            get { return _commandLineArguments; }
            set { _commandLineArguments = value; }
        }

        private string _uninstallAppCommand = string.Empty;
        public string UninstallAppCommand
        {
            get { return _uninstallAppCommand; }
            set { _uninstallAppCommand = value; }
        }

        private string _versionCheckAfterInstallation = string.Empty;
        public string VersionCheckAfterInstallation
        {
            get { return _versionCheckAfterInstallation; }
            set { _versionCheckAfterInstallation = value; }
        }

        private string _totalSize = string.Empty;
        public string TotalSize
        {
            get { return _totalSize; }
            set { _totalSize = value; }
        }

        private string _verificationPath = string.Empty;
        public string VerificationPath
        {
            get { return _verificationPath; }
            set { _verificationPath = value; }
        }

        private string _setupFile = string.Empty;
        public string SetupFile
        {
            get { return _setupFile; }
            set { _setupFile = value; }
        }

        private bool _basePlus;
        public bool BasePlus
        {
            get { return _basePlus; }
            set { _basePlus = value; }
        }

        private string _installerType = string.Empty;
        public string InstallerType
        {
            get { return _installerType; }
            set { _installerType = value; }
        }

        private string _installOrderIndex = string.Empty;
        /// <summary>
        /// Held as text, so any ordering done on the stored column compares characters: "10" sorts
        /// before "9" unless it is cast to a number first.
        /// </summary>
        public string InstallOrderIndex
        {
            get { return _installOrderIndex; }
            set { _installOrderIndex = value; }
        }

        private string _moduleType = string.Empty;
        public string ModuleType
        {
            get { return _moduleType; }
            set { _moduleType = value; }
        }

        private string _os = string.Empty;
        public string Os
        {
            get { return _os; }
            set { _os = value; }
        }

        private string _partId = string.Empty;
        public string PartId
        {
            get { return _partId; }
            set { _partId = value; }
        }

        private string _partType = string.Empty;
        public string PartType
        {
            get { return _partType; }
            set { _partType = value; }
        }

        private bool _temporary;
        public bool Temporary
        {
            get { return _temporary; }
            set { _temporary = value; }
        }

        private string _summary = string.Empty;
        public string Summary
        {
            get { return _summary; }
            set { _summary = value; }
        }

        private string _version = string.Empty;
        /// <summary>
        /// The property name Version matches a column of this table, not the separate Version table
        /// that InsertVersionTable fills.
        /// </summary>
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        private string _originalVersion = string.Empty;
        public string OriginalVersion
        {
            get { return _originalVersion; }
            set { _originalVersion = value; }
        }

        private string _updateVersion = string.Empty;
        public string UpdateVersion
        {
            get { return _updateVersion; }
            set { _updateVersion = value; }
        }

        private string _newVersion = string.Empty;
        public string NewVersion
        {
            get { return _newVersion; }
            set { _newVersion = value; }
        }

        private string _installOn = string.Empty;
        public string InstallOn
        {
            get { return _installOn; }
            set { _installOn = value; }
        }

        private string _customerLabel = string.Empty;
        public string CustomerLabel
        {
            get { return _customerLabel; }
            set { _customerLabel = value; }
        }

        /// <summary>
        /// Array-typed, so Insert leaves it out of the row because it filters out properties whose
        /// type IsArray. It starts null, unlike the strings. Categories reach the CategoryInfo
        /// table only when each element is passed to InsertCategoryInfo.
        /// </summary>
        private SoftwareCategory[] _categoryInfo;
        public SoftwareCategory[] CategoryInfo
        {
            get { return _categoryInfo; }
            set { _categoryInfo = value; }
        }

        private bool _reboot;
        public bool Reboot
        {
            get { return _reboot; }
            set { _reboot = value; }
        }

        private bool _hideForManageList;
        public bool HideForManageList
        {
            get { return _hideForManageList; }
            set { _hideForManageList = value; }
        }

        private bool _updateFlag;
        public bool UpdateFlag
        {
            get { return _updateFlag; }
            set { _updateFlag = value; }
        }

        private string _originalReleaseID = string.Empty;
        public string OriginalReleaseID
        {
            get { return _originalReleaseID; }
            set { _originalReleaseID = value; }
        }

        private string _guidx64 = string.Empty;
        /// <summary>
        /// GUIDx64 and GUIDx86 are plain strings in their own TEXT columns; Insert binds them as
        /// given, without parsing them as GUIDs.
        /// </summary>
        public string GUIDx64
        {
            get { return _guidx64; }
            set { _guidx64 = value; }
        }

        private string _guidx86 = string.Empty;
        public string GUIDx86
        {
            get { return _guidx86; }
            set { _guidx86 = value; }
        }

        private bool _readFlag;
        /// <summary>
        /// Ends the record; any property added after it needs a matching column in SCHEMA's
        /// SoftwareInformation table, or every insert of this type fails.
        /// </summary>
        public bool READFlag
        {
            get { return _readFlag; }
            set { _readFlag = value; }
        }
    }
}
