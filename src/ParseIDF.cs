/*
 * Searches an XML bill of materials for the part entry whose releaseID equals the requested one,
 * and copies that entry's fields into a new SoftwareInformationIDF. ParseIDFXML first resets every
 * private field through ClearContent. It then walks the children of SeriesSoftwareBom, reading
 * each entry's releaseID, and on the first exact match reads all other child elements into the
 * private fields before building the result from them. The private fields are instance state used
 * as scratch space by both methods, so concurrent calls on one instance would share them. When
 * nothing matches, a default SoftwareInformationIDF with empty strings and false flags is
 * returned.
 */
using System;
using PELVOVANCare.Utilities.KeyUtilities;

namespace DatabaseSetup
{
    public class ParseIDF
    {
        /// <summary>
        /// Scratch copies of one entry's values, shared by ParseIDFXML and ClearContent; they
        /// receive real data only for the matching entry and are then copied into the returned
        /// object.
        /// </summary>
        private string _partID = string.Empty;
        private string _releaseID = string.Empty;
        private string _partType = string.Empty;
        private string _singleFI = string.Empty;
        private string _genericFI = string.Empty;
        private string _partName = string.Empty;
        private string _majorVersion = string.Empty;
        private string _deatiledVersion = string.Empty;
        /// <summary>
        /// The five bool fields differ from the text fields: their values come from a text
        /// comparison, not from the raw element content.
        /// </summary>
        private bool _reboot;
        private string _blid = string.Empty;
        private string _rmid = string.Empty;
        private string _bitlocker = string.Empty;
        private string _os = string.Empty;
        private string _moduleType = string.Empty;
        private bool _temporary;
        private string _installAfterOOBE = string.Empty;
        private bool _recoverable;
        private bool _baseplus;
        private bool _opk;
        private string _rebootsetting = string.Empty;
        private string _pathToRelease = string.Empty;
        private string _installOrderIndex = string.Empty;
        private string _installerType = string.Empty;
        private string _setupFile = string.Empty;
        private string _commandLineArguments = string.Empty;
        private string _verificationPath = string.Empty;
        private string _versionCheckBeforeInstallation = string.Empty;
        private string _versionCheckAfterInstallation = string.Empty;
        private string _customerLable = string.Empty;
        private string _customerDescription = string.Empty;
        private string _totalsize = string.Empty;
        private string _crcValue = string.Empty;
        /// <summary>
        /// Compared against lower-cased element text, so "True", "TRUE" and "true" all give true,
        /// while "1", "yes" or an empty element give false.
        /// </summary>
        private const string TRUE = "true";
        /// <summary>
        /// Element under the document root whose children are the individual part entries scanned
        /// one by one.
        /// </summary>
        private const string SERIESSOFTWAREBOM = "SeriesSoftwareBom";
        /// <summary>
        /// Element names are matched exactly as these constants spell them, so changing a
        /// constant's text changes which element is read for that field.
        /// </summary>
        private const string PARTID = "partID";
        private const string RELEASEID = "releaseID";
        private const string PARTTYPE = "partType";
        private const string SINGLEFI = "singleFI";
        private const string GENERICFI = "genericFI";
        private const string PARTNAME = "partName";
        private const string MAJORVERSION = "majorVersion";
        private const string DETAILEDVERSION = "deatiledVersion";
        private const string REBOOT = "reboot";
        private const string BLID = "blid";
        private const string RMID = "rmid";
        private const string BITLOCKER = "bitlocker";
        private const string OS = "os";
        private const string MODULETYPE = "moduleType";
        private const string TEMPORARY = "temporary";
        private const string INSTALLAFTEROOBE = "installAfterOOBE";
        private const string RECOVERABLE = "recoverable";
        private const string BASEPLUS = "baseplus";
        private const string OPK = "opk";
        private const string REBOOTSETTING = "rebootsetting";
        private const string PATHTORELEASE = "pathToRelease";
        private const string INSTALLORDERINDEX = "installOrderIndex";
        private const string INSTALLERTYPE = "installerType";
        private const string SETUPFILE = "setupFile";
        private const string COMMANDLINEARGUMENTS = "commandLineArguments";
        private const string VERIFICATIONPATH = "verificationPath";
        private const string VERSIONCHECKBEFORINSTALLATION = "versionCheckBeforeInstallation";
        private const string VERSIONCHECKAFTERINSTALLATION = "versionCheckAfterInstallation";
        /// <summary>
        /// The lookup uses this constant's text, not the spelling of the field or property it
        /// fills.
        /// </summary>
        private const string CUSTOMERLABLE = "customerLabel";
        private const string CUSTOMERDESCRIPTION  = "customerDescription";
        private const string TOTALSIZE  = "totalSize";
        private const string CRCVALUE = "crcValue";

        /// <summary>
        /// parse the IDF.XML file.
        /// </summary>
        /// <param name="xmldata">IDF.STD</param>
        /// <param name="releaseID">specified releaseID</param>
        /// <returns>specified ID element.</returns>
        public SoftwareInformationIDF ParseIDFXML(string xmldata, string releaseID)
        {
            // Resets the scratch fields left by an earlier call on this instance, so no values
            // from a previous search are left over when this one starts.
            ClearContent();//Clear the content used last time.
            // Default result, returned unchanged when either argument is null or empty, the XML
            // fails to load, SeriesSoftwareBom is absent or has no first child, or no entry's
            // releaseID matches.
            SoftwareInformationIDF idfSearchedInfo = new SoftwareInformationIDF();
            if (!string.IsNullOrEmpty(xmldata) && !string.IsNullOrEmpty(releaseID))
            {
                XMLWrapper xml = new XMLWrapper();//load the XML data
                if (xml.LoadXml(xmldata))
                {
                    XMLWrapper idfWrapper = xml.FindChild(SERIESSOFTWAREBOM);
                    // MoveToFirstChild moves this wrapper to the first part entry;
                    // MoveToNextSibling below then walks the same wrapper through the siblings.
                    if (idfWrapper != null && idfWrapper.MoveToFirstChild())
                    {
                        do
                        {
                            // Each entry's releaseID is written into the shared field before the
                            // comparison, so after a search with no match the field holds the last
                            // entry's value until the next ClearContent.
                            _releaseID = idfWrapper.GetChildContent(RELEASEID);
                            // string.Equals here is ordinal and case-sensitive: a requested "R100"
                            // does not match an entry holding "r100", and surrounding whitespace
                            // in the element text also prevents a match.
                            if (string.Equals(_releaseID, releaseID))
                            {
                                _partID = idfWrapper.GetChildContent(PARTID);
                                // Reads the same element again; after the comparison above
                                // succeeded, the value equals the requested releaseID.
                                _releaseID = idfWrapper.GetChildContent(RELEASEID);
                                _partType = idfWrapper.GetChildContent(PARTTYPE);
                                _singleFI = idfWrapper.GetChildContent(SINGLEFI);
                                _genericFI = idfWrapper.GetChildContent(GENERICFI);
                                _partName = idfWrapper.GetChildContent(PARTNAME);
                                _majorVersion = idfWrapper.GetChildContent(MAJORVERSION);
                                _deatiledVersion = idfWrapper.GetChildContent(DETAILEDVERSION);
                                // For example, element text "True" becomes "true" and sets the
                                // flag, while "false", "0" or any other text leaves it false; the
                                // same rule applies to temporary, recoverable, baseplus and opk.
                                _reboot = idfWrapper.GetChildContent(REBOOT).ToLower() == TRUE ? true : false;
                                _blid = idfWrapper.GetChildContent(BLID);
                                _rmid = idfWrapper.GetChildContent(RMID);
                                _bitlocker = idfWrapper.GetChildContent(BITLOCKER);
                                _os = idfWrapper.GetChildContent(OS);
                                _moduleType = idfWrapper.GetChildContent(MODULETYPE);
                                _temporary = idfWrapper.GetChildContent(TEMPORARY).ToLower() == TRUE ? true : false;
                                _installAfterOOBE = idfWrapper.GetChildContent(INSTALLAFTEROOBE);
                                _recoverable = idfWrapper.GetChildContent(RECOVERABLE).ToLower() == TRUE ? true : false;
                                _baseplus = idfWrapper.GetChildContent(BASEPLUS).ToLower() == TRUE ? true : false;
                                _opk = idfWrapper.GetChildContent(OPK).ToLower() == TRUE ? true : false;
                                _rebootsetting = idfWrapper.GetChildContent(REBOOTSETTING);
                                _pathToRelease = idfWrapper.GetChildContent(PATHTORELEASE);
                                // Install order index, total size and CRC value are kept as raw
                                // text; no numeric parsing happens here.
                                _installOrderIndex = idfWrapper.GetChildContent(INSTALLORDERINDEX);
                                _installerType = idfWrapper.GetChildContent(INSTALLERTYPE);
                                _setupFile = idfWrapper.GetChildContent(SETUPFILE);
                                _commandLineArguments = idfWrapper.GetChildContent(COMMANDLINEARGUMENTS);
                                _verificationPath = idfWrapper.GetChildContent(VERIFICATIONPATH);
                                _versionCheckBeforeInstallation = idfWrapper.GetChildContent(VERSIONCHECKBEFORINSTALLATION);
                                _versionCheckAfterInstallation = idfWrapper.GetChildContent(VERSIONCHECKAFTERINSTALLATION);
                                _customerLable = idfWrapper.GetChildContent(CUSTOMERLABLE);
                                _customerDescription = idfWrapper.GetChildContent(CUSTOMERDESCRIPTION);
                                _totalsize = idfWrapper.GetChildContent(TOTALSIZE);
                                _crcValue = idfWrapper.GetChildContent(CRCVALUE);
                                // This new object replaces the default one, so every property
                                // takes whatever was just read, including for elements absent from
                                // the entry, rather than the constructor's defaults.
                                idfSearchedInfo = new SoftwareInformationIDF()
                                {
                                    PartID = _partID,
                                    ReleaseID = _releaseID,
                                    PartType = _partType,
                                    SingleFI = _singleFI,
                                    GenericFI = _genericFI,
                                    PartName = _partName,
                                    MajorVersion = _majorVersion,
                                    DeatiledVersion = _deatiledVersion,
                                    Reboot = _reboot,
                                    Blid = _blid,
                                    Rmid = _rmid,
                                    Bitlocker = _bitlocker,
                                    Os = _os,
                                    ModuleType = _moduleType,
                                    Temporary = _temporary,
                                    InstallAfterOOBE = _installAfterOOBE,
                                    Recoverable = _recoverable,
                                    Baseplus = _baseplus,
                                    Opk = _opk,
                                    Rebootsetting = _rebootsetting,
                                    PathToRelease = _pathToRelease,
                                    InstallOrderIndex = _installOrderIndex,
                                    InstallerType = _installerType,
                                    SetupFile = _setupFile,
                                    CommandLineArguments = _commandLineArguments,
                                    VerificationPath = _verificationPath,
                                    VersionCheckBeforeInstallation = _versionCheckBeforeInstallation,
                                    VersionCheckAfterInstallation = _versionCheckAfterInstallation,
                                    CustomerLable = _customerLable,
                                    CustomerDescription = _customerDescription,
                                    Totalsize = _totalsize,
                                    CrcValue = _crcValue
                                };
                                // Stops at the first match, so any later entries with the same
                                // releaseID are never read.
                                break;
                            }
                        }
                        while (idfWrapper.MoveToNextSibling());
                    }
                }
            }
            // Either the filled object for the first matching entry or the untouched default from
            // the start of the method.
            return idfSearchedInfo;//return idf information.
        }

        /// <summary>
        /// Clear up the content.
        /// </summary>
        private void ClearContent()
        {
            // Sets every scratch field back to the value its initializer gives, so each call to
            // ParseIDFXML starts from the state of a fresh instance: empty strings for text and
            // false for the five flags.
            _partID = String.Empty;
            _releaseID = String.Empty;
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
