/*
 * Carries the fields of one part entry from the bill-of-materials XML as a mutable data object,
 * with a private backing field for each property. ParseIDFXML fills every property through an
 * object initializer after the constructor has run, so the constructor's defaults survive only in
 * the object it returns when no entry matches. String properties default to empty and the five
 * flags default to false, so callers can read any property of an unmatched result without a null
 * check. No property validates or converts its value; setters store whatever they receive,
 * including null.
 */
using System;

namespace DatabaseSetup
{
    public class SoftwareInformationIDF
    {
        /// <summary>
        /// Field initializers give every backing field its default before the constructor body
        /// runs; the constructor then assigns the same values again.
        /// </summary>
        private string _partID = string.Empty;
        public string PartID
        {
            get { return _partID; }
            set { _partID = value; }
        }

        /// <summary>
        /// After a successful search this equals the requested releaseID, because a match requires
        /// an exact ordinal string equality.
        /// </summary>
        private string _releaseID = string.Empty;
        public string ReleaseID
        {
            get { return _releaseID; }
            set { _releaseID = value; }
        }

        private string _partType = string.Empty;
        public string PartType
        {
            get { return _partType; }
            set { _partType = value; }
        }

        /// <summary>
        /// SingleFI and GenericFI hold the element text exactly as read, with no trimming or case
        /// change.
        /// </summary>
        private string _singleFI = string.Empty;
        public string SingleFI
        {
            get { return _singleFI; }
            set { _singleFI = value; }
        }

        private string _genericFI = string.Empty;
        public string GenericFI
        {
            get { return _genericFI; }
            set { _genericFI = value; }
        }

        private string _partName = string.Empty;
        public string PartName
        {
            get { return _partName; }
            set { _partName = value; }
        }

        private string _majorVersion = string.Empty;
        public string MajorVersion
        {
            get { return _majorVersion; }
            set { _majorVersion = value; }
        }

        private string _deatiledVersion = string.Empty;
        public string DeatiledVersion
        {
            get { return _deatiledVersion; }
            set { _deatiledVersion = value; }
        }

        /// <summary>
        /// ParseIDFXML sets this and the other four flags to true only when the element text,
        /// lower-cased, equals "true".
        /// </summary>
        private bool _reboot;
        public bool Reboot
        {
            get { return _reboot; }
            set { _reboot = value; }
        }

        private string _blid = string.Empty;
        public string Blid
        {
            get { return _blid; }
            set { _blid = value; }
        }

        private string _rmid = string.Empty;
        public string Rmid
        {
            get { return _rmid; }
            set { _rmid = value; }
        }

        private string _bitlocker = string.Empty;
        public string Bitlocker
        {
            get { return _bitlocker; }
            set { _bitlocker = value; }
        }

        private string _os = string.Empty;
        public string Os
        {
            get { return _os; }
            set { _os = value; }
        }

        private string _moduleType = string.Empty;
        public string ModuleType
        {
            get { return _moduleType; }
            set { _moduleType = value; }
        }

        private bool _temporary;
        public bool Temporary
        {
            get { return _temporary; }
            set { _temporary = value; }
        }

        /// <summary>
        /// Unlike the flags, this value stays as text, so any "true"/"false" interpretation is left
        /// to the caller.
        /// </summary>
        private string _installAfterOOBE = string.Empty;
        public string InstallAfterOOBE
        {
            get { return _installAfterOOBE; }
            set { _installAfterOOBE = value; }
        }

        private bool _recoverable;
        public bool Recoverable
        {
            get { return _recoverable; }
            set { _recoverable = value; }
        }

        private bool _baseplus;
        public bool Baseplus
        {
            get { return _baseplus; }
            set { _baseplus = value; }
        }

        private bool _opk;
        public bool Opk
        {
            get { return _opk; }
            set { _opk = value; }
        }

        /// <summary>
        /// Rebootsetting is plain text and is not derived from, or checked against, the Reboot
        /// flag.
        /// </summary>
        private string _rebootsetting = string.Empty;
        public string Rebootsetting
        {
            get { return _rebootsetting; }
            set { _rebootsetting = value; }
        }

        private string _pathToRelease = string.Empty;
        public string PathToRelease
        {
            get { return _pathToRelease; }
            set { _pathToRelease = value; }
        }

        /// <summary>
        /// Kept as text; ordering entries by this value needs a numeric parse, since an ordinal
        /// string comparison puts "10" before "9".
        /// </summary>
        private string _installOrderIndex = string.Empty;
        public string InstallOrderIndex
        {
            get { return _installOrderIndex; }
            set { _installOrderIndex = value; }
        }

        private string _installerType = string.Empty;
        public string InstallerType
        {
            get { return _installerType; }
            set { _installerType = value; }
        }

        private string _setupFile = string.Empty;
        public string SetupFile
        {
            get { return _setupFile; }
            set { _setupFile = value; }
        }

        /// <summary>
        /// Stored exactly as read from the XML; no splitting, quoting or escaping of the arguments
        /// happens here.
        /// </summary>
        private string _commandLineArguments = string.Empty;
        public string CommandLineArguments
        {
            get { return _commandLineArguments; }
            set { _commandLineArguments = value; }
        }

        private string _verificationPath = string.Empty;
        public string VerificationPath
        {
            get { return _verificationPath; }
            set { _verificationPath = value; }
        }

        private string _versionCheckBeforeInstallation = string.Empty;
        public string VersionCheckBeforeInstallation
        {
            get { return _versionCheckBeforeInstallation; }
            set { _versionCheckBeforeInstallation = value; }
        }

        private string _versionCheckAfterInstallation = string.Empty;
        public string VersionCheckAfterInstallation
        {
            get { return _versionCheckAfterInstallation; }
            set { _versionCheckAfterInstallation = value; }
        }

        private string _customerLable = string.Empty;
        public string CustomerLable
        {
            get { return _customerLable; }
            set { _customerLable = value; }
        }

        private string _customerDescription = string.Empty;
        public string CustomerDescription
        {
            get { return _customerDescription; }
            set { _customerDescription = value; }
        }

        /// <summary>
        /// Raw element text with no unit or numeric conversion; an empty string means either the
        /// default or an empty element.
        /// </summary>
        private string _totalsize = string.Empty;
        public string Totalsize
        {
            get { return _totalsize; }
            set { _totalsize = value; }
        }

        /// <summary>
        /// Kept as the raw text read from the XML; no checksum is computed or compared here.
        /// </summary>
        private string _crcValue = string.Empty;
        public string CrcValue
        {
            get { return _crcValue; }
            set { _crcValue = value; }
        }


        /// <summary>
        /// initial variables.
        /// </summary>
        public SoftwareInformationIDF()
        {
            // Assigns the same defaults the initializers already set, leaving _partID and
            // _releaseID at their initializer value of empty, so a new instance reports empty
            // strings for all text properties and false for all five flags.
            _partType = String.Empty;
            _singleFI = String.Empty;
            _genericFI = String.Empty;
            _partName = String.Empty;
            _majorVersion = String.Empty;
            _deatiledVersion = String.Empty;
            _reboot = false;
            _blid = String.Empty;
            _rmid = String.Empty;
            _bitlocker = String.Empty;
            _os = String.Empty;
            _moduleType = String.Empty;
            _temporary = false;
            _installAfterOOBE = String.Empty;
            _recoverable = false;
            _baseplus = false;
            _opk = false;
            _rebootsetting = String.Empty;
            _pathToRelease = String.Empty;
            _installOrderIndex = String.Empty;
            _installerType = String.Empty;
            _setupFile = String.Empty;
            _commandLineArguments = String.Empty;
            _verificationPath = String.Empty;
            _versionCheckBeforeInstallation = String.Empty;
            _versionCheckAfterInstallation = String.Empty;
            _customerLable = String.Empty;
            _customerDescription = String.Empty;
            _totalsize = String.Empty;
            _crcValue = String.Empty;
        }
    }
}
