/*
 * Collects, as an array, the text content of each child of every ChildReleaseList element found
 * under a child of the SeriesSoftwareBom node in an XML string. Empty input, XML that fails to
 * load or no SeriesSoftwareBom node give an empty array. Release IDs keep the order in which the
 * walk meets them, and duplicates are kept.
 */
using System.Collections.Generic;
using PELVOVANCare.Utilities.KeyUtilities;

namespace DatabaseSetup
{
    public class IgnoreReleaseIdList
    {
        private const string SERIESSOFTWAREBOM = "SeriesSoftwareBom";
        private const string CHILDRELEASELIST = "ChildReleaseList";

        public string[] GetIgnoreReleaseIdList(string xmldata)
        {

            var lstIgnoreReleaseId = new List<string>();
            if (!string.IsNullOrEmpty(xmldata))
            {
                var xmlWrap = new XMLWrapper();
                if (xmlWrap.LoadXml(xmldata))
                {
                    XMLWrapper softwarebomChild = xmlWrap.FindChild(SERIESSOFTWAREBOM);
                    if (softwarebomChild != null)
                    {
                        // The null check at the top of each do loop ends that loop at once when
                        // FirstChild finds no child, before MoveToNextSibling could be called on
                        // null.
                        XMLWrapper currentChild = softwarebomChild.FirstChild();
                        do
                        {
                            if (currentChild == null)
                                break;

                            // A child without a ChildReleaseList adds nothing, and the walk goes
                            // on to its next sibling.
                            XMLWrapper childRelease = currentChild.FindChild(CHILDRELEASELIST);
                            if (childRelease != null)
                            {
                                XMLWrapper childReleaseChild = childRelease.FirstChild();

                                do
                                {
                                    if (childReleaseChild == null)
                                        break;
                                    var releaseId = childReleaseChild.Content;
                                    lstIgnoreReleaseId.Add(releaseId);

                                } while (childReleaseChild.MoveToNextSibling());

                                
                            }


                        } while (currentChild.MoveToNextSibling());
                    }
                }
            }
            return lstIgnoreReleaseId.ToArray();
        }
    }
}
