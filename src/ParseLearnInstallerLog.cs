/*
 * Reads an XML log from a fixed path under the ProgramData folder and turns it into a flat array
 * of SoftwareLearnFile records, one for each language child of each ChangeItem element. The SMID
 * attribute of a ChangeItem is copied into every record built from its children, while the four
 * paths come from each language element's children by position. A missing file, a load failure or
 * any exception gives back whatever was collected up to that point, which may be an empty array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVOVANCare.Utilities.KeyUtilities;
using VCUtilities = PELVOVANCare.Utilities.VCUtilities;
using System.IO;

namespace DatabaseSetup
{
    public class ParseLearnInstallerLog
    {
        /// <summary>
        /// Path to LearnInstallerLog.xml
        /// </summary>
        private const string PATH_LEARNINSTALLERLOG = @"%ProgramData%\Sony Corporation\VAIO Care Learn\LearnInstallerLog.xml";

        /// <summary>
        /// A ChangeItem with two language children produces two records that share its SMID but
        /// differ in Language and paths.
        /// </summary>
        public VCUtilities.SoftwareLearnFile[] GetSoftwareLearnFileInfo()
        {
            var collection = new List<VCUtilities.SoftwareLearnFile>();
            // ExpandEnvironmentVariables substitutes %ProgramData% with the machine's value; an
            // undefined variable is left as literal text, so File.Exists then finds nothing and an
            // empty array is returned.
            string path = Environment.ExpandEnvironmentVariables(PATH_LEARNINSTALLERLOG);
            try
            {
                if (File.Exists(path))
                {
                    XMLWrapper xml = new XMLWrapper();//load the XML from the learn installer log file
                    if (xml.LoadXmlFile(path))
                    {
                        XMLWrapper changeItemNode = xml.FindChild("ChangeItem");
                        if (changeItemNode != null)
                        {
                            // The do-while assumes FindChild left the wrapper on the first
                            // ChangeItem and that MoveToNextSibling moves this same wrapper
                            // forward, so the loop ends on its first false.
                            do
                            {
                                // Read once for each ChangeItem and reused for all of its language
                                // records.
                                string SMID = changeItemNode.GetAttrValue("SMID");
                                XMLWrapper languageNode = changeItemNode.FirstChild();
                                if (languageNode != null)
                                {
                                    do
                                    {
                                        VCUtilities.SoftwareLearnFile SoftwareLearnObject = new VCUtilities.SoftwareLearnFile();
                                        SoftwareLearnObject.SMID = SMID;
                                        SoftwareLearnObject.Language = languageNode.GetAttrValue("code");
                                        // Paths are read by position: 0 is the learn XML path, 1
                                        // the content, 2 the background and 3 the movie; a
                                        // language element whose children come in another order
                                        // fills the wrong properties.
                                        SoftwareLearnObject.PathLearnXML = languageNode.GetChildContentByIndex(0);
                                        SoftwareLearnObject.PathContent = languageNode.GetChildContentByIndex(1);
                                        SoftwareLearnObject.PathBackground = languageNode.GetChildContentByIndex(2);
                                        SoftwareLearnObject.PathMovie = languageNode.GetChildContentByIndex(3);
                                        collection.Add(SoftwareLearnObject);
                                    }
                                    while (languageNode.MoveToNextSibling());
                                }
                            }
                            while (changeItemNode.MoveToNextSibling());
                        }

                    }
                }
            }
            catch { }
            // Reached both on success and after a caught exception, so a partly parsed file
            // returns the records built before the failure.
            return collection.ToArray();
        }
    }
}
