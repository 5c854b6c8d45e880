using System.Collections.Generic;
using System.IO;
using System.Linq;
using PELVOVANCare.Utilities.VCUtilities;
using Xunit;

namespace DatabaseSetup.Tests
{
    /// <summary>
    /// The rules of the SMDF, IDF and category parsers that /Install rests on.
    /// </summary>
    public class ParserTests
    {
        /// <summary>
        /// The first release has no SMID and is not in the wanted list, so any result holds only
        /// R-1.
        /// </summary>
        private static SoftwareInformationSMDF[] ParseSmdf(string version, string release)
        {
            string xml = "<SMDF><Header><SMDFFormatVersion>" + version + "</SMDFFormatVersion></Header><Releases>"
                + "<Release><ReleaseId>R-0</ReleaseId></Release>"
                + "<Release><SMID>app</SMID><ReleaseId>R-1</ReleaseId>" + release + "</Release></Releases></SMDF>";
            var versionInfo = new VersionSMDFFileInformation();
            SoftwareNameSummary[] names = null;
            return new ParseSMDF().ParseSMDFXML(xml, new List<string> { "R-1" }, ref versionInfo, ref names);
        }

        /// <summary>
        /// Expected paths use '/', which is turned into the platform separator that the parser
        /// joins WorkingDir and file with.
        /// </summary>
        private static string Native(string path)
        {
            return path.Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// 1.00 reads neither Version nor the working folder and arguments. 2.1 and 2.10 read both.
        /// 2 and x.1 give no releases.
        /// </summary>
        [Theory]
        [InlineData("1.00", "|setup.exe")]
        [InlineData("2.1", "9.9|\"C:\\App/setup.exe\" /x")]
        [InlineData("2.10", "9.9|\"C:\\App/setup.exe\" /x")]
        [InlineData("2", null)]
        [InlineData("x.1", null)]
        public void FormatVersionChoosesTheParser(string version, string expected)
        {
            SoftwareInformationSMDF[] releases = ParseSmdf(version,
                "<Version>9.9</Version><UninstallCommand WorkingDir=\"C:\\App\" Args=\"/x\">setup.exe</UninstallCommand>");

            Assert.Equal(expected == null ? new string[0] : new[] { Native(expected) },
                releases.Select(r => r.Version + "|" + r.UnistallCommand));
        }

        /// <summary>
        /// x64 values come before x86 ones, joined by ';'. Quotes around WorkingDir are dropped,
        /// the path is quoted and Args follow it. One GUID fills both the x64 and x86 fields.
        /// </summary>
        [Theory]
        [InlineData("<VerificationPath Type=\"x64\">V64</VerificationPath><VerificationPath Type=\"x86\">V86</VerificationPath>"
            + "<PathToApplication Type=\"x86\" WorkingDir=\"&quot;W86&quot;\" Args=\"-r\">a.exe</PathToApplication>"
            + "<UninstallCommand Type=\"x64\">u64.exe</UninstallCommand><UninstallCommand Type=\"x86\">u86.exe</UninstallCommand>"
            + "<GUID Type=\"x86\">G86</GUID>",
            "V64;V86|\"W86/a.exe\" -r|u64.exe;u86.exe|G86|G86")]
        [InlineData("<VerificationPath Type=\"x86\">V86</VerificationPath>"
            + "<PathToApplication Type=\"x64\" WorkingDir=\"W64\">a.exe</PathToApplication><PathToApplication Type=\"x86\">b.exe</PathToApplication>"
            + "<UninstallCommand Type=\"x64\" Args=\"/u\">u.exe</UninstallCommand><GUID Type=\"x64\">G64</GUID>",
            "V86|\"W64/a.exe\";b.exe|\"u.exe\" /u|G64|G64")]
        [InlineData("<VerificationPath>V</VerificationPath><PathToApplication WorkingDir=\"W\">a.exe</PathToApplication>"
            + "<UninstallCommand WorkingDir=\"W\" />"
            + "<GUID>G</GUID>",
            "V|\"W/a.exe\"||G|G")]
        public void TypedX64AndX86ValuesAreJoinedX64First(string release, string expected)
        {
            SoftwareInformationSMDF r = ParseSmdf("2.10", release).Single();

            Assert.Equal(Native(expected), string.Join("|", r.VerificationPath, r.PathToApplication, r.UnistallCommand, r.GUIDX64, r.GUIDX86));
        }

        /// <summary>
        /// The release ID match is case-sensitive, so r-1 finds no part. Flags are compared to true
        /// ignoring case, so TRUE counts and yes does not.
        /// </summary>
        [Fact]
        public void IdfPartIsFoundByReleaseIdAndReadsOnlyTrueAsTrue()
        {
            const string idf = "<IDF><SeriesSoftwareBom>"
                + "<Part><releaseID>R-1</releaseID><partID>P-1</partID><reboot>true</reboot><baseplus>true</baseplus></Part>"
                + "<Part><releaseID>R-2</releaseID><partID>P-2</partID><reboot>TRUE</reboot><recoverable>yes</recoverable><opk>true</opk></Part>"
                + "</SeriesSoftwareBom></IDF>";
            var parser = new ParseIDF();

            SoftwareInformationIDF part = parser.ParseIDFXML(idf, "R-2");

            Assert.Equal("P-2", part.PartID);
            Assert.True(part.Reboot);
            Assert.True(part.Opk);
            Assert.False(part.Recoverable);
            Assert.False(part.Baseplus);
            Assert.Equal(string.Empty, parser.ParseIDFXML(idf, "r-1").PartID);
        }

        [Fact]
        public void CategoriesAreReadByPosition()
        {
            // The children of each category are read by position: the first is CategoryID and the
            // third MainCategoryID, whatever their names. An SMID with no CategoryList gives no
            // rows.
            SoftwareCategory[] categories = new ParseCategoryInfo().ParseCategory("<SMDF><SMIDToCategoryMapping>"
                + "<M><SMID>a</SMID><CategoryList><C><X>1</X><Y>9</Y><Z>10</Z></C><C><X>2</X><Y /><Z>20</Z></C></CategoryList></M>"
                + "<M><SMID>b</SMID></M>"
                + "<M><SMID>c</SMID><CategoryList><C><X>3</X><Y /><Z>30</Z></C></CategoryList></M>"
                + "</SMIDToCategoryMapping></SMDF>");

            Assert.Equal(new[] { "a 1 10", "a 2 20", "c 3 30" }, categories.Select(c => c.SMID + " " + c.CategoryID + " " + c.MainCategoryID));
        }
    }
}
