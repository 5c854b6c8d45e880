/*
 * Holds one category's text in each language that LocalizedCategory has a column for.
 * InsertLocalizedCategory passes it to SoftwareInformationFactory.Insert, which writes every
 * property to the column of the same name. Unset languages are stored as empty strings, since each
 * field starts as "".
 */
using System;

namespace PELVOVANCare.Utilities.VCUtilities
{
    /// <summary>
    /// A category's name in each language, as written to the LocalizedCategory table.
    /// </summary>
    public class SoftwareLocationInfo
    {
        private string _categroyid = string.Empty;
        /// <summary>
        /// Spelled Categroyid to match the LocalizedCategory column exactly. It differs from the
        /// CategoryID name SoftwareCategory uses, so any join between the two tables has to name
        /// both columns.
        /// </summary>
        public string Categroyid
        {
            get { return _categroyid; }
            set { _categroyid = value; }
        }

        private string _cns_CN = string.Empty;
        /// <summary>
        /// Property names are the column names and are used as they stand, in mixed case forms such
        /// as cns_CN and cs; changing one means changing SCHEMA too.
        /// </summary>
        public string cns_CN
        {
            get { return _cns_CN; }
            set { _cns_CN = value; }
        }

        private string _cnt_TW = string.Empty;
        public string cnt_TW
        {
            get { return _cnt_TW; }
            set { _cnt_TW = value; }
        }

        private string _en_int = string.Empty;
        public string en_int
        {
            get { return _en_int; }
            set { _en_int = value; }
        }

        private string _ja_JP = string.Empty;
        public string ja_JP
        {
            get { return _ja_JP; }
            set { _ja_JP = value; }
        }

        private string _ko_KR = string.Empty;
        public string ko_KR
        {
            get { return _ko_KR; }
            set { _ko_KR = value; }
        }

        private string _de_DE = string.Empty;
        public string de_DE
        {
            get { return _de_DE; }
            set { _de_DE = value; }
        }

        private string _en_GB = string.Empty;
        /// <summary>
        /// The only language property starting with a capital, matching the En_GB column as written
        /// in SCHEMA.
        /// </summary>
        public string En_GB
        {
            get { return _en_GB; }
            set { _en_GB = value; }
        }

        private string _es_ES = string.Empty;
        public string es_ES
        {
            get { return _es_ES; }
            set { _es_ES = value; }
        }

        private string _fr_FR = string.Empty;
        public string fr_FR
        {
            get { return _fr_FR; }
            set { _fr_FR = value; }
        }

        private string _it_IT = string.Empty;
        public string it_IT
        {
            get { return _it_IT; }
            set { _it_IT = value; }
        }

        private string _nl_NL = string.Empty;
        public string nl_NL
        {
            get { return _nl_NL; }
            set { _nl_NL = value; }
        }

        private string _ru_RU = string.Empty;
        public string ru_RU
        {
            get { return _ru_RU; }
            set { _ru_RU = value; }
        }

        private string _en_CA = string.Empty;
        public string en_CA
        {
            get { return _en_CA; }
            set { _en_CA = value; }
        }

        /// <summary>
        /// en_US, en_CA, En_GB and en_int are separate columns; Insert writes each one as set, with
        /// no fallback from one to another.
        /// </summary>
        private string _en_US = string.Empty;
        public string en_US
        {
            get { return _en_US; }
            set { _en_US = value; }
        }

        private string _es_lat = string.Empty;
        public string es_lat
        {
            get { return _es_lat; }
            set { _es_lat = value; }
        }

        private string _fr_CA = string.Empty;
        public string fr_CA
        {
            get { return _fr_CA; }
            set { _fr_CA = value; }
        }

        private string _pt_BR = string.Empty;
        public string pt_BR
        {
            get { return _pt_BR; }
            set { _pt_BR = value; }
        }

        /// <summary>
        /// From here on the names are two-letter codes without a region part, each still a column
        /// of its own.
        /// </summary>
        private string _cs = string.Empty;
        public string cs
        {
            get { return _cs; }
            set { _cs = value; }
        }

        private string _el = string.Empty;
        public string el
        {
            get { return _el; }
            set { _el = value; }
        }

        private string _hu = string.Empty;
        public string hu
        {
            get { return _hu; }
            set { _hu = value; }
        }

        private string _pl = string.Empty;
        public string pl
        {
            get { return _pl; }
            set { _pl = value; }
        }

        private string _sk = string.Empty;
        public string sk
        {
            get { return _sk; }
            set { _sk = value; }
        }

        private string _th = string.Empty;
        public string th
        {
            get { return _th; }
            set { _th = value; }
        }

        private string _ro = string.Empty;
        public string ro
        {
            get { return _ro; }
            set { _ro = value; }
        }

        private string _bg = string.Empty;
        public string bg
        {
            get { return _bg; }
            set { _bg = value; }
        }

        private string _tr = string.Empty;
        /// <summary>
        /// Last column of LocalizedCategory; a property added to this class without a matching
        /// SCHEMA column makes every InsertLocalizedCategory call fail.
        /// </summary>
        public string tr
        {
            get { return _tr; }
            set { _tr = value; }
        }
    }
}
