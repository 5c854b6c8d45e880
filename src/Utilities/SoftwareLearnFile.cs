/*
 * Holds one software item's learn-file paths for one language.
 * SoftwareInformationFactory.InsertSoftwareLearnFileInfo writes its six properties as a row of
 * SoftwareLearnFileInfo, matching each property to the column of the same name.
 */
using System;

namespace PELVOVANCare.Utilities.VCUtilities
{
    /// <summary>
    /// Learn files of a software item in one language, as written to the SoftwareLearnFileInfo table.
    /// </summary>
    public class SoftwareLearnFile
    {
        private string _smid = string.Empty;
        /// <summary>
        /// Strings start as "", so a path left unset is stored as an empty string; paths are
        /// written as given, without any check that the files exist.
        /// </summary>
        public string SMID
        {
            get { return _smid; }
            set { _smid = value; }
        }

        private string _language = string.Empty;
        public string Language
        {
            get { return _language; }
            set { _language = value; }
        }

        private string _pathLearnXML = string.Empty;
        public string PathLearnXML
        {
            get { return _pathLearnXML; }
            set { _pathLearnXML = value; }
        }

        private string _pathContent = string.Empty;
        public string PathContent
        {
            get { return _pathContent; }
            set { _pathContent = value; }
        }

        private string _pathBackground = string.Empty;
        public string PathBackground
        {
            get { return _pathBackground; }
            set { _pathBackground = value; }
        }

        private string _pathMovie = string.Empty;
        public string PathMovie
        {
            get { return _pathMovie; }
            set { _pathMovie = value; }
        }
    }
}
