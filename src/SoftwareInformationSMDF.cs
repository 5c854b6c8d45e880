/*
 * Carries one release parsed from an SMDF file as plain properties, each reading and writing its
 * own backing field with no checks or conversion. ParseSMDF creates one per kept release and sets
 * most of the properties. Its version 1 parser leaves Version, GUIDX86, GUIDX64 and
 * VerificationPath at their empty defaults.
 */
using System;
using PELVOVANCare.Utilities.VCUtilities;

namespace DatabaseSetup
{
    public class SoftwareInformationSMDF
    {
        private string _smid = string.Empty;
        private string _releaseId = string.Empty;
        private string _name = string.Empty;
        private string _summary = string.Empty;
        private bool _hideFromManageList;
        private string _pathToApplication = string.Empty;
        private bool _uninstallable;
        private string _unistallCommand = string.Empty;
        private string _uninstallRebootShutdown = string.Empty;
        private string _vendor = string.Empty;
        private string _installedSize = string.Empty;
        /// <summary>
        /// Null by default, and nothing in ParseSMDF assigns it, so readers may see null.
        /// </summary>
        private SoftwareCategory[] _softwareCategoryInfo;
        //[Version 2.1]
        private string _version = string.Empty;
        private string _guidx86 = string.Empty;
        private string _guidx64 = string.Empty;
        private string _verificationPath = string.Empty;

        public string SMID
        {
            get { return _smid; }
            set { _smid = value; }
        }
        public string ReleaseId
        {
            get { return _releaseId; }
            set { _releaseId = value; }
        }

        /// <summary>
        /// Name and Summary stay empty from ParseSMDF; localized text is returned separately as
        /// SoftwareNameSummary entries.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Summary
        {
            get { return _summary; }
            set { _summary = value; }
        }

        /// <summary>
        /// For version 2 files this may hold two paths joined as x64;x86.
        /// </summary>
        public string VerificationPath
        {
            get { return _verificationPath; }
            set { _verificationPath = value; }
        }
        public string Vendor
        {
            get { return _vendor; }
            set { _vendor = value; }
        }

        /// <summary>
        /// Kept as the raw text from the file; no numeric parsing happens.
        /// </summary>
        public string InstalledSize
        {
            get { return _installedSize; }
            set { _installedSize = value; }
        }

        public bool HideFromManageList
        {
            get { return _hideFromManageList; }
            set { _hideFromManageList = value; }
        }

        /// <summary>
        /// May hold two quoted command lines, x64 first, separated by ';'.
        /// </summary>
        public string PathToApplication
        {
            get { return _pathToApplication; }
            set { _pathToApplication = value; }
        }

        /// <summary>
        /// A file value that bool.TryParse reads as true sets this; anything else leaves it false.
        /// </summary>
        public bool Uninstallable
        {
            get { return _uninstallable; }
            set { _uninstallable = value; }
        }

        /// <summary>
        /// Built the same way as PathToApplication, so it may also hold an x64;x86 pair.
        /// </summary>
        public string UnistallCommand
        {
            get { return _unistallCommand; }
            set { _unistallCommand = value; }
        }

        public string UninstallRebootShutdown
        {
            get { return _uninstallRebootShutdown; }
            set { _uninstallRebootShutdown = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// With version 2 files, if either typed GUID exists, both properties are filled, one
        /// copied from the other.
        /// </summary>
        public string GUIDX86
        {
            get { return _guidx86; }
            set { _guidx86 = value; }
        }
        public string GUIDX64
        {
            get { return _guidx64; }
            set { _guidx64 = value; }
        }


        public SoftwareCategory[] SoftwareCategoryInfo
        {
            get { return _softwareCategoryInfo; }
            set { _softwareCategoryInfo = value; }
        }
        /// <summary>
        /// Resets most fields to the same defaults their initializers give, so unset properties
        /// read as empty strings, false or null.
        /// </summary>
        public SoftwareInformationSMDF()
        {
            _verificationPath = string.Empty;
            _softwareCategoryInfo = null;
            _smid = string.Empty;
            _releaseId = string.Empty;
            _name = string.Empty;
            _summary = string.Empty;
            _vendor = string.Empty;
            _installedSize = string.Empty;
            _hideFromManageList = false;
            _pathToApplication = string.Empty;
            _uninstallable = false;
            _unistallCommand = string.Empty;
            _uninstallRebootShutdown = string.Empty;
            _version = string.Empty;        
        }
    }
}
