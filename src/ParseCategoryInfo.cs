// Version 8.2.0.13090
using System;
using System.Collections.Generic;
using System.Linq;
using PELVOVANCare.Utilities.KeyUtilities;
using VCUtilities = PELVOVANCare.Utilities.VCUtilities;

namespace DatabaseSetup
{
    // Class parses the software category information.
    public class ParseCategoryInfo
    {
        private const string SMIDTOCATEGORYMAPPING = "SMIDToCategoryMapping";

        private const string SMID = "SMID";

        private const string CATEGORYLIST = "CategoryList";

        /// <summary>
        /// Builds one entry per category under each mapped software item, so an item with three
        /// categories gives three entries sharing one SMID. Null or empty input, or XML that fails
        /// to load, gives an empty array.
        /// </summary>
        public VCUtilities.SoftwareCategory[] ParseCategory(string xmldata)
        {
            var collection = new List<VCUtilities.SoftwareCategory>();
            if (!string.IsNullOrEmpty(xmldata))
            {
                XMLWrapper xml = new XMLWrapper();
                if (xml.LoadXml(xmldata))
                {
                    XMLWrapper smidToCategoryNode = xml.FindChild(SMIDTOCATEGORYMAPPING);
                    if (smidToCategoryNode != null)
                    {
                        XMLWrapper smidToCategoryFirstNode = smidToCategoryNode.FirstChild();
                        if (smidToCategoryFirstNode != null)
                        {
                            do
                            {
                                // Read once per mapping node and copied into every category entry
                                // built under it.
                                string smid = smidToCategoryFirstNode.GetChildContent(SMID);
                                XMLWrapper categoryListNode = smidToCategoryFirstNode.FindChild(CATEGORYLIST);
                                if (categoryListNode != null)
                                {
                                    XMLWrapper categoryListFirstNode = categoryListNode.FirstChild();
                                    if (categoryListFirstNode != null)
                                    {
                                        do
                                        {
                                            // Index 1 is skipped: the category ID is child 0 and
                                            // the main category ID is child 2, by position rather
                                            // than name.
                                            string categoryID = categoryListFirstNode.GetChildContentByIndex(0);
                                            string mainCategoryID = categoryListFirstNode.GetChildContentByIndex(2);
                                            VCUtilities.SoftwareCategory softwareCategoryObject  = new VCUtilities.SoftwareCategory()
                                             {
                                                 SMID = smid,
                                                 CategoryID = categoryID,
                                                 MainCategoryID = mainCategoryID
                                             };
                                            collection.Add(softwareCategoryObject);
                                        }
                                        while (categoryListFirstNode.MoveToNextSibling());
                                    }
                                }
                            }
                            while (smidToCategoryFirstNode.MoveToNextSibling());
                        }
                    }
                }
            }
            return collection.ToArray();
        }
    }
}
