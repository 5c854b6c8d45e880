using System;

namespace PELVOVANCare.Utilities.VCUtilities
{
    /// <summary>
    /// One category of a software item, as written to the CategoryInfo table.
    /// </summary>
    public class SoftwareCategory
    {
        private string _smid = string.Empty;
        public string SMID
        {
            get { return _smid; }
            set { _smid = value; }
        }

        private string _categoryID = string.Empty;
        public string CategoryID
        {
            get { return _categoryID; }
            set { _categoryID = value; }
        }

        private string _mainCategoryID = string.Empty;
        public string MainCategoryID
        {
            get { return _mainCategoryID; }
            set { _mainCategoryID = value; }
        }
    }
}
