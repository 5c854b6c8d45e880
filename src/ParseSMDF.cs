/*
 * Parses an SMDF XML string into software records and their localized names, keeping only releases
 * whose ReleaseId is in a caller-supplied list. ParseSMDFXML reads SMDFFormatVersion from the
 * Header and turns its first and third characters into a two-digit number. Values 1 to 20 go to
 * ParseSMDFXMLVersion1, and 21 or more go to ParseSMDFXMLVersion2. Both parsers fill the header
 * record and the localized name array through ref parameters and return one
 * SoftwareInformationSMDF per kept release. The version 2 parser also reads x86 and x64 variants
 * of VerificationPath, GUID, PathToApplication and UninstallCommand and merges them, using
 * GetUninstallPath to build quoted command lines.
 */
using System;
using System.IO;
using PELVOVANCare.Utilities.KeyUtilities;
using PELVOVANCare.Utilities.VCUtilities;
namespace DatabaseSetup
{
    public class ParseSMDF
    {
        /// <summary>
        /// Header and release values pass through these instance fields. Each kept release
        /// reassigns every field it uses before building its record, and the last values stay after
        /// the call. Two parses sharing one instance at the same time would therefore overwrite
        /// each other's values.
        /// </summary>
        private string strSMDFFormatVersion = string.Empty;
        private string strTimestamp = string.Empty;
        private string strSeries = string.Empty;
        private string strLangRegion = string.Empty;
        private string strSMSnapshotId = string.Empty;
        private string strEngineeringOrganization = string.Empty;
        private string strSMID = string.Empty;
        private string strReleaseId = string.Empty;
        private string strVendor = string.Empty;
        private string strInstalledSize = string.Empty;
        private string strHidefromManageList = string.Empty;
        private string strPathToApplication = string.Empty;
        private string strUninstallable = string.Empty;
        private string strUninstallCommand = string.Empty;
        private string strUnistallRebootShutdown = string.Empty;
        private string strVerificationPathx86 = string.Empty;
        private string strVerificationPathx64 = string.Empty;
        private string strVerificationPath = string.Empty;

        private string strVersion= string.Empty;
        private string strGUIDx86 = string.Empty;

        private string strGUIDx64 = string.Empty;
        private string _strName = string.Empty;
        private string _strSummary = string.Empty;
        private string _strLangCul = string.Empty;

        private const string HEADER = "Header";
        private const string RELEASES = "Releases";
        private const string HIDEFORMMANAGELIST = "HidefromManageList";
        private const string SMID = "SMID";
        private const string RELEASEID = "ReleaseId";
        private const string VENDOR = "Vendor";
        private const string INSTALLEDSIZE = "InstalledSize";
        private const string PATHTOAPPLICATION = "PathToApplication";
        private const string UNINSTALLABLE = "Uninstallable";
        private const string UNISTALLCOMMAND = "UninstallCommand";
        private const string UNISTALLREBOOTSHUTDOWN = "UninstallRebootShutdown";
        private const string LOCALLIZEDDATA = "LocalizedData";
        private const string CODE = "Code";
        private const string SOFTWAREVERSION = "Version";
        private const string GUID = "GUID";

        /// <summary>
        /// Type="x86" or Type="x64" marks an architecture-specific copy of VerificationPath, GUID,
        /// PathToApplication or UninstallCommand. WorkingDir and Args are read as attributes on
        /// PathToApplication and UninstallCommand.
        /// </summary>
        private const string TYPE = "Type";
        private const string STR_X86 = "x86";
        private const string STR_X64 = "x64";
        private const string WORKINGDIR = "WorkingDir";
        private const string ARGS = "Args";
        private const string VERIFICATIONPATH = "VerificationPath";
        //[Version 2.1]
        private const string SMDFFORMATVERSION = "SMDFFormatVersion";
        private const string TIMESTAMP = "Timestamp";
        private const string SERIES = "Series";
        private const string LANGREGION = "LangRegion";
        private const string SMSNAPSHOTID = "SMSnapshotId";
        private const string ENGINEERINGORANIZATION = "EngineeringOrganization";
        /// <summary>
        /// Threshold on the two-digit number built from SMDFFormatVersion. "2.1" gives 21 and the
        /// version 2 parser, "2.0" gives 20 and the version 1 parser, and "3.0" gives 30 and
        /// version 2.
        /// </summary>
        private const int SMDFFILEVERSION2 = 21;
        /// <summary>
        /// The number must be above this for any parser to run. 0 is also what a failed TryParse or
        /// a missing Header leaves.
        /// </summary>
        private const int SMDFFILESTARTVERSION = 0;
        

        //LanguageCode
        private const string CNS_CN = "cns_CN";
        private const string CNT_TW = "cnt_TW";
        private const string EN_INT = "en_int";
        private const string FR_INT = "fr_int";
        private const string JA_JP = "ja_JP";
        private const string KO_KR = "ko_KR";
        private const string DE_DE = "de_DE";
        private const string EN_GB = "en_GB";
        private const string ES_ES = "es_ES";
        private const string FR_FR = "fr_FR";
        private const string IT_IT = "it_IT";
        private const string NL_NL = "nl_NL";
        private const string RU_RU = "ru_RU";
        private const string EN_CA = "en_CA";
        private const string EN_US = "en_US";
        private const string ES_LAT = "es_lat";
        private const string FR_CA = "fr_CA";
        private const string PT_BR = "pt_BR";
        private const string CS = "cs";
        private const string EL = "el";
        private const string HU = "hu";
        private const string PL = "pl";
        private const string SK = "sk";
        private const string TH = "th";

        const string TRUE="true";
        const string FALSE="false";
        /// <summary>
        /// Lowercased SMID value whose releases are skipped when the OS version is 6.2 or later.
        /// </summary>
        const string VECT="vaioeasyconnect";
    
      /// <summary>
      /// Picks a parser from the header's format version and forwards every argument to it.
      /// versionSMDF and softwareLocalArray are written only by the chosen parser, and they are
      /// left as passed in when no parser runs.
      /// </summary>
      public SoftwareInformationSMDF[] ParseSMDFXML(string xmldata,System.Collections.Generic.List<string> strREADList,ref VersionSMDFFileInformation versionSMDF,ref SoftwareNameSummary[] softwareLocalArray)
        {
            // Stays 0 when the XML fails to load or has no Header, which sends the call to the
            // empty-array branch.
            int version = 0;

            // This wrapper is used only to read the format version. Each parser loads the XML
            // string again into its own wrapper.
            XMLWrapper xmlWrap = new XMLWrapper();
            if (xmlWrap.LoadXml(xmldata))
            {
                //Find Version SMDF
                XMLWrapper headerChild = xmlWrap.FindChild(HEADER);
                if (headerChild != null)
                {
                    strSMDFFormatVersion = headerChild.GetChildContent(SMDFFORMATVERSION);

                    // Strings of three characters or more are read, so "2.1" and "2.10" both
                    // give 21; a shorter string gives -1 and the parse returns an empty array.
                    if (strSMDFFormatVersion.Length >= 3)
                    {

                        // Only positions 0 and 2 are used, so a separator at position 1 is
                        // assumed. "10.5" gives "1.", which TryParse rejects.
                        char firstChar = strSMDFFormatVersion[0];
                       
                        // The TryParse result is not checked. On failure the out parameter sets
                        // version to 0, so no parser runs.
                        int.TryParse(firstChar.ToString() + strSMDFFormatVersion[2].ToString(), out version);
                    }
                    else
                    {
                        version = -1;
                    }

                }
                
            }
            
            

            // Ranges: 1 to 20 go to ParseSMDFXMLVersion1, 21 and up go to ParseSMDFXMLVersion2,
            // and 0 or -1 return an empty array without touching the ref arguments.
            return(version > SMDFFILESTARTVERSION && version < SMDFFILEVERSION2)? ParseSMDFXMLVersion1(xmldata, strREADList,ref versionSMDF, ref  softwareLocalArray) : version >= SMDFFILEVERSION2 ?  ParseSMDFXMLVersion2(xmldata, strREADList, ref versionSMDF, ref  softwareLocalArray):new SoftwareInformationSMDF[]{};

        }

        /// <summary>
        /// Reads the Header into versionSMDF, then walks every release under Releases. For each
        /// release in strREADList, it builds a SoftwareInformationSMDF with merged x86/x64 values
        /// plus one SoftwareNameSummary per LocalizedData child. softwareLocalArray is set from
        /// those summaries at the end.
        /// </summary>
        private SoftwareInformationSMDF[] ParseSMDFXMLVersion2(string xmldata, System.Collections.Generic.List<string> strREADList, ref VersionSMDFFileInformation versionSMDF, ref SoftwareNameSummary[] softwareLocalArray)
        {
            System.Collections.Generic.List<SoftwareNameSummary> lstSoftlocal = new System.Collections.Generic.List<SoftwareNameSummary>();

            System.Collections.Generic.List<SoftwareInformationSMDF> lstSoft = new System.Collections.Generic.List<SoftwareInformationSMDF>();
            // Null or empty XML skips parsing but still assigns an empty softwareLocalArray below.
            if (!string.IsNullOrEmpty(xmldata))
            {

                XMLWrapper xmlWrap = new XMLWrapper();
                if (xmlWrap.LoadXml(xmldata))
                {
                    //Find Header
                    XMLWrapper headerChild = xmlWrap.FindChild(HEADER);
                    if (headerChild != null)
                    {
                        strSMDFFormatVersion = headerChild.GetChildContent(SMDFFORMATVERSION);
                        strTimestamp = headerChild.GetChildContent(TIMESTAMP);
                        strSeries = headerChild.GetChildContent(SERIES);
                        strLangRegion = headerChild.GetChildContent(LANGREGION);
                        strSMSnapshotId = headerChild.GetChildContent(SMSNAPSHOTID);
                        strEngineeringOrganization = headerChild.GetChildContent(ENGINEERINGORANIZATION);
                        // versionSMDF is replaced only when a Header exists; otherwise the
                        // caller's value is kept.
                        versionSMDF = new VersionSMDFFileInformation()
                        {
                            SmdfFormatVersion = strSMDFFormatVersion,
                            Timestamp = strTimestamp,
                            Series = strSeries,
                            LangRegion = strLangRegion,
                            SMSnapshotId = strSMSnapshotId,
                            EngineeringOrganization = strEngineeringOrganization
                        };
                        
                    }

                    //Find Releases
                    headerChild = xmlWrap.FindChild(RELEASES);
                    // MoveToFirstChild moves the wrapper onto the first release in place, so
                    // headerChild then stands for each release in turn rather than the Releases
                    // node.
                    if(headerChild!=null && headerChild.MoveToFirstChild())
                    {
                        // Each pass handles the release headerChild currently sits on, and
                        // MoveToNextSibling returning false ends the walk.
                        do
                        {
                            //ReleaseID
                            strReleaseId = headerChild.GetChildContent(RELEASEID);
                            // Releases with no ReleaseId, or one not in strREADList, add nothing
                            // at all, not even localized names. List.Contains is an exact,
                            // case-sensitive match.
                            if (!string.IsNullOrEmpty(strReleaseId) && strREADList.Contains(strReleaseId))
                            {
                                strSMID = headerChild.GetChildContent(SMID);
                                // Environment.OSVersion reports 6.2 for Windows 8. At or above
                                // that, a release whose SMID lowercases to VECT takes the empty
                                // branch and is dropped with its localized names.
                                Version currentVersion = Environment.OSVersion.Version;
                                Version windows8Version = new Version("6.2");
                                if (currentVersion >= windows8Version && string.Equals(strSMID.ToLowerInvariant(), VECT))
                                {
                                    
                                }
                                else
                                {
                                    // These plain child contents are stored as read. InstalledSize
                                    // and UninstallRebootShutdown stay strings.
                                    strHidefromManageList = headerChild.GetChildContent(HIDEFORMMANAGELIST);
                                    strVendor = headerChild.GetChildContent(VENDOR);
                                    strInstalledSize = headerChild.GetChildContent(INSTALLEDSIZE);
                                    strUninstallable = headerChild.GetChildContent(UNINSTALLABLE);
                                    strUnistallRebootShutdown = headerChild.GetChildContent(UNISTALLREBOOTSHUTDOWN);
                                    strVersion = headerChild.GetChildContent(SOFTWAREVERSION);
                                    // Held for the LocalizedData loop further down.
                                    XMLWrapper localizedDataiteration = headerChild.GetChildWithTag(LOCALLIZEDDATA);
                                    // Get VerificationPath
                                    strVerificationPathx86 = headerChild.GetChildContentsByAttribute(VERIFICATIONPATH, TYPE, STR_X86);
                                    // Merge rule, x64 first: x64 "A" and x86 "B" give "A;B", and
                                    // only one present gives that one. Neither present gives the
                                    // content of an untyped VerificationPath element.
                                    strVerificationPathx64 = headerChild.GetChildContentsByAttribute(VERIFICATIONPATH, TYPE, STR_X64);

                                    if (!string.IsNullOrEmpty(strVerificationPathx64)
                                        && !string.IsNullOrEmpty(strVerificationPathx86))
                                    {
                                        // The separator is ';' with x64 first, so readers of
                                        // VerificationPath must split on it.
                                        strVerificationPath = strVerificationPathx64 + ";" +
                                                              strVerificationPathx86;
                                    }
                                    else if (string.IsNullOrEmpty(strVerificationPathx64)
                                             && string.IsNullOrEmpty(strVerificationPathx86))
                                    {
                                        strVerificationPath = headerChild.GetChildContent(VERIFICATIONPATH);
                                    }
                                    else
                                    {
                                        strVerificationPath = string.IsNullOrEmpty(strVerificationPathx64)
                                                                  ? strVerificationPathx86
                                                                  : strVerificationPathx64;
                                    }

                                    // GUID fallback: a missing side copies the other, so x86 "G1"
                                    // alone gives G1 for both. With neither typed GUID, both take
                                    // the untyped GUID content. With both present, each keeps its
                                    // own.
                                    strGUIDx86 = headerChild.GetChildContentsByAttribute(GUID, TYPE, STR_X86);
                                    strGUIDx64 = headerChild.GetChildContentsByAttribute(GUID, TYPE, STR_X64);


                                    if (string.IsNullOrEmpty(strGUIDx64) && !string.IsNullOrEmpty(strGUIDx86))
                                    {
                                        strGUIDx64 = strGUIDx86;
                                    }
                                    else if (!string.IsNullOrEmpty(strGUIDx64) && string.IsNullOrEmpty(strGUIDx86))
                                    {
                                        strGUIDx86 = strGUIDx64;
                                    }
                                    else if (string.IsNullOrEmpty(strGUIDx64) && string.IsNullOrEmpty(strGUIDx86))
                                    {
                                        strGUIDx64 = headerChild.GetChildContent(GUID);
                                        strGUIDx86 = headerChild.GetChildContent(GUID);
                                    }

                                    // Untyped PathToApplication content and its WorkingDir and
                                    // Args attributes. These are used only when neither typed
                                    // variant yields a command.
                                    string strPTAWorkingDirNonType =
                                        headerChild.GetChildAttriValueByAttributesOne(PATHTOAPPLICATION, WORKINGDIR);
                                    string strPTAArgsNonType = headerChild.GetChildAttriValueByAttributesOne(PATHTOAPPLICATION, ARGS);

                                    string strPTANoneType = headerChild.GetChildContent(PATHTOAPPLICATION);

                                    // Get PathToApplication
                                    string strPTAWorkingDirIDx86 =
                                        headerChild.GetChildAttriValueByDeffAttributes(PATHTOAPPLICATION, TYPE, STR_X86, WORKINGDIR);
                                    // Typed variants: the WorkingDir and Args attributes and the
                                    // content of the PathToApplication element whose Type matches.
                                    string strPTAArgsIDx86 = headerChild.GetChildAttriValueByDeffAttributes(PATHTOAPPLICATION, TYPE, STR_X86, ARGS);
                                    string strPTAContentIDx86 = headerChild.GetChildContentsByAttribute(PATHTOAPPLICATION, TYPE, STR_X86);

                                    string strPTAWorkingDirIDx64 =
                                        headerChild.GetChildAttriValueByDeffAttributes(PATHTOAPPLICATION, TYPE, STR_X64, WORKINGDIR);
                                    string strPTAArgsIDx64 = headerChild.GetChildAttriValueByDeffAttributes(PATHTOAPPLICATION, TYPE, STR_X64, ARGS);
                                    string strPTAContentIDx64 = headerChild.GetChildContentsByAttribute(PATHTOAPPLICATION, TYPE, STR_X64);

                                    // Get the x86 and x64 launch commands
                                    string strPathToApplicationX86 = GetUninstallPath(strPTAWorkingDirIDx86, strPTAArgsIDx86, strPTAContentIDx86);
                                    // An empty result from GetUninstallPath means that
                                    // architecture has nothing to launch.
                                    string strPathToApplicationX64 = GetUninstallPath(strPTAWorkingDirIDx64, strPTAArgsIDx64, strPTAContentIDx64);


                                    // Same x64-first merge as VerificationPath: both give
                                    // "X64;X86" and one gives itself. Neither falls back to the
                                    // untyped element through GetUninstallPath.
                                    if (!string.IsNullOrEmpty(strPathToApplicationX64) && !string.IsNullOrEmpty(strPathToApplicationX86))
                                    {
                                        strPathToApplication = strPathToApplicationX64 + ";" + strPathToApplicationX86;
                                    }
                                    else if (!string.IsNullOrEmpty(strPathToApplicationX64) &&
                                        string.IsNullOrEmpty(strPathToApplicationX86))
                                    {
                                        strPathToApplication = strPathToApplicationX64;
                                    }
                                    else if (string.IsNullOrEmpty(strPathToApplicationX64) &&
                                        !string.IsNullOrEmpty(strPathToApplicationX86))
                                    {
                                        strPathToApplication = strPathToApplicationX86;
                                    }
                                    else if (string.IsNullOrEmpty(strPathToApplicationX64) &&
                                        string.IsNullOrEmpty(strPathToApplicationX86))
                                    {
                                        strPathToApplication = GetUninstallPath(strPTAWorkingDirNonType, strPTAArgsNonType, strPTANoneType);
                                    }


                                    // Untyped UninstallCommand parts, used only when both typed
                                    // commands come back empty.
                                    string strUCNoneType = headerChild.GetChildContent(UNISTALLCOMMAND);
                                    string strUCWorkingDirNonType = headerChild.GetChildAttriValueByAttributesOne(UNISTALLCOMMAND, WORKINGDIR);
                                    string strUCArgsNonType = headerChild.GetChildAttriValueByAttributesOne(UNISTALLCOMMAND, ARGS);

                                    //Get value from type x86
                                    string strUCWorkingDirIDx86 = headerChild.GetChildAttriValueByDeffAttributes(UNISTALLCOMMAND, TYPE, STR_X86, WORKINGDIR);
                                    string strUCContentIDx86 = headerChild.GetChildContentsByAttribute(UNISTALLCOMMAND, TYPE, STR_X86);
                                    string strUCArgsIDx86 = headerChild.GetChildAttriValueByDeffAttributes(UNISTALLCOMMAND, TYPE, STR_X86, ARGS);

                                    //Get vallue from type x64
                                    string strUCWorkingDirIDx64 = headerChild.GetChildAttriValueByDeffAttributes(UNISTALLCOMMAND, TYPE, STR_X64, WORKINGDIR);
                                    string strUCContentIDx64 = headerChild.GetChildContentsByAttribute(UNISTALLCOMMAND, TYPE, STR_X64);
                                    string strUCArgsIDx64 = headerChild.GetChildAttriValueByDeffAttributes(UNISTALLCOMMAND, TYPE, STR_X64, ARGS);



                                    // The combined string is again x64 first.
                                    string strUninstallCommandX86 = string.Empty;
                                    string strUninstallCommandX64 = string.Empty;


                                    strUninstallCommandX86 = GetUninstallPath(strUCWorkingDirIDx86, strUCArgsIDx86, strUCContentIDx86);
                                    strUninstallCommandX64 = GetUninstallPath(strUCWorkingDirIDx64, strUCArgsIDx64, strUCContentIDx64);

                                    if (!string.IsNullOrEmpty(strUninstallCommandX64) && !string.IsNullOrEmpty(strUninstallCommandX86))
                                    {
                                        strUninstallCommand = strUninstallCommandX64 + ";" + strUninstallCommandX86;
                                    }
                                    else if (!string.IsNullOrEmpty(strUninstallCommandX64) &&
                                        string.IsNullOrEmpty(strUninstallCommandX86))
                                    {
                                        strUninstallCommand = strUninstallCommandX64;
                                    }
                                    else if (string.IsNullOrEmpty(strUninstallCommandX64) &&
                                        !string.IsNullOrEmpty(strUninstallCommandX86))
                                    {
                                        strUninstallCommand = strUninstallCommandX86;
                                    }
                                    else if (string.IsNullOrEmpty(strUninstallCommandX64) &&
                                        string.IsNullOrEmpty(strUninstallCommandX86))
                                    {
                                        // Neither typed command exists, so the untyped element
                                        // decides. If it also yields nothing, the command is
                                        // empty.
                                        strUninstallCommand = GetUninstallPath(strUCWorkingDirNonType, strUCArgsNonType, strUCNoneType);

                                    }
                                    //Find LocalizedDataList
                                    XMLWrapper localdatachild;
                                    if (localizedDataiteration != null)
                                    {
                                        localdatachild = localizedDataiteration.FirstChild();
                                        do
                                        {
                                            // FirstChild returns null when LocalizedData is empty;
                                            // the check runs before MoveToNextSibling is called.
                                            if (localdatachild == null)
                                            {
                                                break;
                                            }
                                            // Name and Summary come from the first and second
                                            // child by position, not by tag. SMID and ReleaseId
                                            // link each entry to its release.
                                            var tmp = new SoftwareNameSummary
                                            {
                                                SMID = strSMID,
                                                ReleaseId = strReleaseId,
                                                Language = localdatachild.GetAttrValue(CODE),
                                                Name = localdatachild.GetChildContentByIndex(0),
                                                Summary = localdatachild.GetChildContentByIndex(1)
                                            };

                                            // Entries from all kept releases go into one flat
                                            // list, in release order and then language order.
                                            lstSoftlocal.Add(tmp);

                                        } while (localdatachild.MoveToNextSibling());
                                    }

                                    //Parse boolean strings.
                                    bool isUninstallable = false;
                                    bool isHidefromManageList = false;
                                    // Only "true" or "false", ignoring case, is read; any other
                                    // value leaves that flag false.
                                    try
                                    {
                                        // The empty checks keep the defaults when an element is
                                        // missing. Convert.ToBoolean throws on other text, and the
                                        // empty catch swallows it.
                                        if (!string.IsNullOrEmpty(strUninstallable))
                                        {
                                            bool.TryParse(strUninstallable, out isUninstallable);
                                        }
                                        if (!string.IsNullOrEmpty(strHidefromManageList))
                                        {
                                            isHidefromManageList = Convert.ToBoolean(strHidefromManageList);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    //Save SoftwareInformation
                                    var sInfo = new SoftwareInformationSMDF
                                                    {
                                                        SMID = strSMID,
                                                        ReleaseId = strReleaseId,
                                                        Vendor = strVendor,
                                                        InstalledSize = strInstalledSize,
                                                        Uninstallable = isUninstallable,
                                                        UnistallCommand = strUninstallCommand,
                                                        UninstallRebootShutdown =
                                                            strUnistallRebootShutdown,
                                                        VerificationPath = strVerificationPath,
                                                        HideFromManageList = isHidefromManageList,
                                                        PathToApplication = strPathToApplication,
                                                        Version = strVersion,
                                                        GUIDX64 = strGUIDx64,
                                                        GUIDX86 = strGUIDx86
                                                    };
                                    // Name, Summary and SoftwareCategoryInfo are not set here.
                                    // Localized names travel separately in softwareLocalArray.
                                    lstSoft.Add(sInfo);
                                }
                                
                            }
                        } while (headerChild.MoveToNextSibling());

                    }
                }

             
            }
            // Reached on every path through this method, so the ref argument is always replaced,
            // with an empty array when nothing matched.
            softwareLocalArray = lstSoftlocal.ToArray();
            return lstSoft.ToArray();
        }

        /// <summary>
        /// Older layout. The Header, release filtering, OS check and LocalizedData handling work as
        /// in version 2. PathToApplication and UninstallCommand are taken as plain element content,
        /// and Version, GUIDs and VerificationPath are not read, so they keep their empty defaults.
        /// </summary>
        private SoftwareInformationSMDF[] ParseSMDFXMLVersion1(string xmldata, System.Collections.Generic.List<string> strREADList, ref VersionSMDFFileInformation versionSMDF, ref SoftwareNameSummary[] softwareLocalArray)
        {
            System.Collections.Generic.List<SoftwareNameSummary> lstSoftlocal = new System.Collections.Generic.List<SoftwareNameSummary>();
            System.Collections.Generic.List<SoftwareInformationSMDF> lstSoft = new System.Collections.Generic.List<SoftwareInformationSMDF>();
            if (!string.IsNullOrEmpty(xmldata))
            {

                XMLWrapper xmlWrap = new XMLWrapper();
                if (xmlWrap.LoadXml(xmldata))
                {
                    //Find Header
                    XMLWrapper headerChild = xmlWrap.FindChild(HEADER);
                    if (headerChild != null)
                    {
                        strSMDFFormatVersion = headerChild.GetChildContent(SMDFFORMATVERSION);
                        strTimestamp = headerChild.GetChildContent(TIMESTAMP);
                        strSeries = headerChild.GetChildContent(SERIES);
                        strLangRegion = headerChild.GetChildContent(LANGREGION);
                        strSMSnapshotId = headerChild.GetChildContent(SMSNAPSHOTID);
                        strEngineeringOrganization = headerChild.GetChildContent(ENGINEERINGORANIZATION);

                        // As in version 2, versionSMDF is replaced only when a Header exists.
                        versionSMDF = new VersionSMDFFileInformation()
                        {
                            SmdfFormatVersion = strSMDFFormatVersion,
                            Timestamp = strTimestamp,
                            Series = strSeries,
                            LangRegion = strLangRegion,
                            SMSnapshotId = strSMSnapshotId,
                            EngineeringOrganization = strEngineeringOrganization
                        };
                        
                    }

                    //Find Releases
                    headerChild = xmlWrap.FindChild(RELEASES);
                    // headerChild moves in place onto each release in turn, as in version 2.
                    if (headerChild != null && headerChild.MoveToFirstChild())
                    {
                        do
                        {
                            //ReleaseID
                            strReleaseId = headerChild.GetChildContent(RELEASEID);
                            // Same filter as version 2: releases with empty or unlisted ReleaseIds
                            // are skipped whole.
                            if (!string.IsNullOrEmpty(strReleaseId) && strREADList.Contains(strReleaseId))
                            {
                                strSMID = headerChild.GetChildContent(SMID);


                                // On OS version 6.2 or later, a release whose SMID lowercases to
                                // VECT is dropped, as in version 2.
                                Version currentVersion = Environment.OSVersion.Version;
                                Version windows8Version = new Version("6.2");

                                //Escape EASYCONNECT
                                if (currentVersion >= windows8Version && string.Equals(strSMID.ToLowerInvariant(), VECT))
                                {

                                }
                                else
                                {
                                    // Every field used below is reassigned for each kept release,
                                    // so no value carries over from the previous one.
                                    strHidefromManageList = headerChild.GetChildContent(HIDEFORMMANAGELIST);
                                    strVendor = headerChild.GetChildContent(VENDOR);
                                    strInstalledSize = headerChild.GetChildContent(INSTALLEDSIZE);
                                    strUninstallable = headerChild.GetChildContent(UNINSTALLABLE);
                                    // There are no Type variants or WorkingDir/Args handling here;
                                    // the text is used as the full command as is.
                                    strUninstallCommand = headerChild.GetChildContent(UNISTALLCOMMAND);
                                    strPathToApplication = headerChild.GetChildContent(PATHTOAPPLICATION);
                                    strUnistallRebootShutdown = headerChild.GetChildContent(UNISTALLREBOOTSHUTDOWN);
                                    XMLWrapper localizedDataiteration = headerChild.GetChildWithTag(LOCALLIZEDDATA);

                                    //Find LocalizedDataList
                                    XMLWrapper localdatachild;
                                    if (localizedDataiteration != null)
                                    {
                                        localdatachild = localizedDataiteration.FirstChild();
                                        do
                                        {
                                            if (localdatachild == null)
                                            {
                                                break;
                                            }
                                            // Same position-based Name and Summary as version 2.
                                            var tmp = new SoftwareNameSummary
                                            {
                                                SMID = strSMID,
                                                ReleaseId = strReleaseId,
                                                Language = localdatachild.GetAttrValue(CODE),
                                                Name = localdatachild.GetChildContentByIndex(0),
                                                Summary = localdatachild.GetChildContentByIndex(1)
                                            };

                                            lstSoftlocal.Add(tmp);

                                        } while (localdatachild.MoveToNextSibling());


                                    }



                                    //Parse boolean strings.
                                    bool isUninstallable = false;
                                    bool isHidefromManageList = false;
                                    // Same boolean handling as version 2: TryParse for
                                    // Uninstallable, and Convert.ToBoolean inside the try for
                                    // HidefromManageList.
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(strUninstallable))
                                        {
                                            bool.TryParse(strUninstallable, out isUninstallable);
                                        }
                                        if (!string.IsNullOrEmpty(strHidefromManageList))
                                        {
                                            isHidefromManageList = Convert.ToBoolean(strHidefromManageList);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    //Save SoftwareInformation
                                    var sInfo = new SoftwareInformationSMDF
                                    {
                                        SMID = strSMID,
                                        ReleaseId = strReleaseId,
                                        Vendor = strVendor,
                                        InstalledSize = strInstalledSize,
                                        Uninstallable = isUninstallable,
                                        UnistallCommand = strUninstallCommand,
                                        UninstallRebootShutdown =
                                            strUnistallRebootShutdown,
                                        HideFromManageList = isHidefromManageList,
                                        PathToApplication = strPathToApplication
                                    };
                                    // Fields not set here keep the SoftwareInformationSMDF
                                    // constructor defaults.
                                    lstSoft.Add(sInfo);
                                }
                                
                            }

                        } while (headerChild.MoveToNextSibling());

                    }
                }

                
            }
            // Assigned on every path, as in version 2.
            softwareLocalArray = lstSoftlocal.ToArray();
            return lstSoft.ToArray();
        }


        /// <summary>
        /// Builds a command line from a working directory, arguments and a file name. With Args,
        /// the combined path is quoted and a space plus Args follows: WorkDIR "C:\App", Contents
        /// "run.exe" and Args "/s" give C:\App\run.exe in double quotes, then " /s". With no Args
        /// and no WorkDIR, Contents comes back unchanged. With WorkDIR but empty Contents and no
        /// Args, the result is empty.
        /// </summary>
        private string GetUninstallPath(string WorkDIR, string Args, string Contents)
        {
            //Get UninstallCommand
            string path = string.Empty;

            // Quotes inside WorkDIR are removed so that the single pair added around the combined
            // path is not doubled.
            WorkDIR = WorkDIR.Replace("\"", "");

            if (!string.IsNullOrEmpty(Args))
            {
                // The leading space separates the arguments from the closing quote.
                Args = " " + Args;

                //Combine the contents, WorkDIR and Args.
                path = "\"" + Path.Combine(WorkDIR, Contents) + "\"" + Args;
            }
            //Check whether contain workingdir.
            else if (string.IsNullOrEmpty(WorkDIR))
            {
                path = Contents;//Only cotains the path.

            }
            else
            {
                // Path.Combine returns Contents alone when it is a rooted path, so WorkDIR is then
                // ignored.
                if (!string.IsNullOrEmpty(Contents))
                {
                    // Args is empty on this branch, so appending it adds nothing.
                    path = "\"" + Path.Combine(WorkDIR, Contents) + "\"" + Args;

                }
            }
            return path;
        }
    }
}
