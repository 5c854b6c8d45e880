/*
 * Holds one release's name and summary in one language; InsertLocalization writes its five
 * properties to the Localization table, one column per property name.
 */
using System;

namespace PELVOVANCare.Utilities.VCUtilities
{
    /// <summary>
    /// Localized name and summary of a release, as written to the Localization table.
    /// </summary>
    public class SoftwareNameSummary
    {
        private string _smid = string.Empty;
        public string SMID
        {
            get { return _smid; }
            set { _smid = value; }
        }

        private string _releaseId = string.Empty;
        /// <summary>
        /// ReleaseId, with a lower-case d, matches the Localization column as written, unlike
        /// SoftwareInformation.ReleaseID.
        /// </summary>
        public string ReleaseId
        {
            get { return _releaseId; }
            set { _releaseId = value; }
        }

        private string _language = string.Empty;
        public string Language
        {
            get { return _language; }
            set { _language = value; }
        }

        private string _name = string.Empty;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _summary = string.Empty;
        public string Summary
        {
            get { return _summary; }
            set { _summary = value; }
        }
    }
}
