/*
 * Plain data holder for six text values, each exposed through a get/set property over a private
 * field that starts as an empty string.
 */
using System;
namespace DatabaseSetup
{
    public class VersionSMDFFileInformation
    {
       /// <summary>
       /// Setters accept any value, including null, and the getters return it unchanged.
       /// </summary>
       private string _strSMDFFormatVersion = string.Empty;
       public string SmdfFormatVersion
       {
           get { return _strSMDFFormatVersion; }
           set { _strSMDFFormatVersion = value; }
       }

       /// <summary>
       /// Kept as text; no date parsing or format check happens here.
       /// </summary>
       private string _strTimestamp = string.Empty;
       public string Timestamp
       {
	       get { return _strTimestamp;}
	       set { _strTimestamp = value; }
       }

       private string _strSeries = string.Empty;
       public string Series
       {
           get { return _strSeries; }
           set { _strSeries = value; }
       }

       private string _strLangRegion = string.Empty;
       public string LangRegion
       {
           get { return _strLangRegion; }
           set { _strLangRegion = value; }
       }

       private string _strSMSnapshotId = string.Empty;
       public string SMSnapshotId
       {
           get { return _strSMSnapshotId; }
           set { _strSMSnapshotId = value; }
       }

       private string _strEngineeringOrganization = string.Empty;
       public string EngineeringOrganization
       {
           get { return _strEngineeringOrganization; }
           set { _strEngineeringOrganization = value; }
       }    

	    /// <summary>
	    /// Reassigns the defaults the initializers already set, so a new instance reports empty
	    /// strings for all six properties.
	    /// </summary>
	    public VersionSMDFFileInformation()
	    {
		    _strSMDFFormatVersion = String.Empty;
            _strTimestamp = String.Empty;
            _strSeries = String.Empty;
            _strLangRegion = String.Empty;
            _strSMSnapshotId = string.Empty;
            _strEngineeringOrganization = String.Empty;
	    }
    }
}
