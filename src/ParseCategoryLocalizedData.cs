/*
 * Reads a category file at a fixed ProgramData path and turns each child of its Categories node
 * into a SoftwareLocationInfo holding the category's ID attribute and its localized names. For
 * each category, ParseCategoryLocalizedInfo walks the children of Languages. For each child it
 * reads the Code attribute and the content of the String child, then stores that text in the
 * property matching the code through a chain of string comparisons. A missing file, a load
 * failure, or a missing or empty Categories node all give an empty array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PELVOVANCare.Utilities.VCUtilities;
using PELVOVANCare.Utilities.KeyUtilities;
namespace DatabaseSetup
{
    public class ParseCategoryLocalizedData
    {
        private string _categoryId = string.Empty;
        /// <summary>
        /// Scratch values for the language child being read. Each child overwrites them, and they
        /// keep the last child's values after the call returns.
        /// </summary>
        private string _codeLocalized = string.Empty;
        private string _contentLocalized = string.Empty;
        /// <summary>
        /// Fixed absolute path. When no file is there, the method returns an empty array rather
        /// than throwing.
        /// </summary>
        private const string PATH_CATEGORYLOCALIZEDDATA = @"C:\ProgramData\Sony Corporation\PELVOVAN Care\Category.xml";
        private const string CATEGRORIES = "Categories";
        private const string CATEGRORYID = "ID";
        private const string CODE = "Code";
        private const string CONTENT = "Content";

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
        private const string RO = "ro";
        private const string BG = "bg";
        private const string TR = "tr";

        /// <summary>
        /// Builds one SoftwareLocationInfo per category that has a Languages element, in file
        /// order, and returns them as an array.
        /// </summary>
        public SoftwareLocationInfo[] ParseCategoryLocalizedInfo()
        {
            var arraySoftwareLocation = new List<SoftwareLocationInfo>();
            //Parse category.xml file.
            if (File.Exists(PATH_CATEGORYLOCALIZEDDATA))
            {
                // A new wrapper is loaded from disk on each call, so changes to the file show up
                // on the next call.
                var categoryLocalized = new XMLWrapper();
                if (categoryLocalized.LoadXmlFile(PATH_CATEGORYLOCALIZEDDATA)
                    && categoryLocalized.MoveToChild(CATEGRORIES))
                {
                    // FirstChild is called on categoryLocalized itself, which relies on MoveToChild
                    // having moved the wrapper onto the Categories node.
                    XMLWrapper category = categoryLocalized.FirstChild();
                    // Null means Categories has no children, which also yields an empty array.
                    if (category != null)
                    {
                        // The loop ends when MoveToNextSibling returns false; category itself
                        // moves from one category element to the next.
                        do
                        {
                            //Add Location
                            var searchLocation = new SoftwareLocationInfo {Categroyid = category.GetAttrValue(CATEGRORYID)};

                            //get child.
                            XMLWrapper languageIterator = category.FindChild("Languages");
                            // A category without a Languages element is left out; the scan goes on
                            // with the next category.
                            if (languageIterator == null)
                            {
                                continue;
                            }
                            // An empty Languages element gives null here. The inner loop then
                            // breaks at once, and the category is still added with only its ID
                            // set.
                            XMLWrapper childLanguage = languageIterator.FirstChild();

                            // childLanguage likewise moves in place through the Languages
                            // children, so the null check only matters for the first one.
                            do
                            {
                                if (childLanguage == null)
                                    break;
                                // The Code attribute picks the property below. The String child's
                                // content is the localized text stored in it.
                                _codeLocalized = childLanguage.GetAttrValue(CODE);
                                _contentLocalized = childLanguage.GetChildContent("String");

                                // Codes are compared with ordinal ==, so case and separator must
                                // match exactly: "EN_US" or "en-US" in the file matches no branch.
                                // A code that no branch names falls through, and its text is
                                // dropped. A code listed twice keeps the later text.
                                if (_codeLocalized == CNS_CN)
                                {
                                    searchLocation.cns_CN = _contentLocalized;
                                }
                                else if (_codeLocalized == CNT_TW)
                                {
                                    searchLocation.cnt_TW = _contentLocalized;
                                }
                                else if (_codeLocalized == EN_INT)
                                {
                                    searchLocation.en_int = _contentLocalized;
                                }
                                else if (_codeLocalized == JA_JP)
                                {
                                    searchLocation.ja_JP = _contentLocalized;
                                }
                                else if (_codeLocalized == KO_KR)
                                {
                                    searchLocation.ko_KR = _contentLocalized;
                                }
                                else if (_codeLocalized == DE_DE)
                                {
                                    searchLocation.de_DE = _contentLocalized;
                                }
                                else if (_codeLocalized == EN_GB)
                                {
                                    // The en_GB code is stored in the property spelled En_GB.
                                    searchLocation.En_GB = _contentLocalized;
                                }
                                else if (_codeLocalized == ES_ES)
                                {
                                    searchLocation.es_ES = _contentLocalized;
                                }
                                else if (_codeLocalized == FR_FR)
                                {
                                    searchLocation.fr_FR = _contentLocalized;
                                }
                                else if (_codeLocalized == IT_IT)
                                {
                                    searchLocation.it_IT = _contentLocalized;
                                }
                                else if (_codeLocalized == NL_NL)
                                {
                                    searchLocation.nl_NL = _contentLocalized;
                                }
                                else if (_codeLocalized == RU_RU)
                                {
                                    searchLocation.ru_RU = _contentLocalized;
                                }
                                else if (_codeLocalized == EN_CA)
                                {
                                    searchLocation.en_CA = _contentLocalized;
                                }
                                else if (_codeLocalized == EN_US)
                                {
                                    searchLocation.en_US = _contentLocalized;
                                }
                                else if (_codeLocalized == ES_LAT)
                                {
                                    // es_lat has a lowercase region part, so the file must use
                                    // that exact form.
                                    searchLocation.es_lat = _contentLocalized;
                                }
                                else if (_codeLocalized == FR_CA)
                                {
                                    searchLocation.fr_CA = _contentLocalized;
                                }
                                else if (_codeLocalized == PT_BR)
                                {
                                    searchLocation.pt_BR = _contentLocalized;
                                }
                                else if (_codeLocalized == CS)
                                {
                                    // From here on the codes are bare two-letter language codes
                                    // with no region part.
                                    searchLocation.cs = _contentLocalized;
                                }
                                else if (_codeLocalized == EL)
                                {
                                    searchLocation.el = _contentLocalized;
                                }
                                else if (_codeLocalized == HU)
                                {
                                    searchLocation.hu = _contentLocalized;
                                }
                                else if (_codeLocalized == PL)
                                {
                                    searchLocation.pl = _contentLocalized;
                                }
                                else if (_codeLocalized == SK)
                                {
                                    searchLocation.sk = _contentLocalized;
                                }
                                else if (_codeLocalized == TH)
                                {
                                    searchLocation.th = _contentLocalized;
                                }
                                else if (_codeLocalized == RO)
                                {
                                    searchLocation.ro = _contentLocalized;
                                }
                                else if (_codeLocalized == BG)
                                {
                                    searchLocation.bg = _contentLocalized;
                                }
                                else if (_codeLocalized == TR)
                                {
                                    searchLocation.tr = _contentLocalized;
                                }

                            } while (childLanguage.MoveToNextSibling());
                            // Added once after its language loop, so a category with many
                            // languages still gives a single entry.
                            arraySoftwareLocation.Add(searchLocation);
                        } while (category.MoveToNextSibling());
                    }
                }
            }
            //Return value
            return arraySoftwareLocation.ToArray();
        }
    }
}
