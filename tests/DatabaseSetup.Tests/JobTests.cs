using System.IO;
using System.Linq;
using Microsoft.Win32;
using PELVOVANCare.Utilities.VCUtilities;
using Xunit;

namespace DatabaseSetup.Tests
{
    /// <summary>
    /// Each job of the program, run as the built exe under Mono.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void InstallBuildsTheDatabaseFromRecoveryDataCategoriesAndLearnLog()
        {
            using (var box = new Sandbox())
            {
                box.WriteCategoryFile(@"<Categories>
  <Category ID=""100""><Languages><Language Code=""en_US""><String>Imaging</String></Language></Languages></Category>
  <Category ID=""200"" />
  <Category ID=""300""><Languages><Language Code=""en_GB""><String>Office</String></Language></Languages></Category>
</Categories>");
                // The log path constant holds %ProgramData% and backslashes. Both are rewritten so
                // the path points into the sandbox under Mono.
                Sandbox.Write(Sandbox.Constant(typeof(ParseLearnInstallerLog), "PATH_LEARNINSTALLERLOG")
                    .Replace("%ProgramData%", box.ProgramData).Replace('\\', '/'),
                    @"<Log><ChangeItem SMID=""notes""><L code=""en_US""><A>learn.xml</A><B>content</B><C>back.png</C><D>movie.wmv</D></L></ChangeItem></Log>");

                Assert.Equal(0, box.Run("/Install"));

                // Applications come before the driver, which the SMDF lists first; the driver's
                // PartType and ModuleType are forced.
                Assert.Equal(new[] { "R-1001 Application Application Module", "R-1002 Application Application Module", "R-2001 Module Driver Module" },
                    box.Query("SELECT ReleaseID || ' ' || PartType || ' ' || ModuleType FROM SoftwareInformation"));
                Assert.Equal(new[] { "2.10" }, box.Query("SELECT SmdfFormatVersion FROM Version"));
                Assert.Equal(new[] { "4" }, box.Query("SELECT COUNT(*) FROM Localization"));
                Assert.Equal(new[] { "3" }, box.Query("SELECT COUNT(*) FROM CategoryInfo"));
                // The category without Languages is left out, the one after it is kept.
                Assert.Equal(new[] { "100 Imaging", "300 Office" }, box.Query("SELECT Categroyid || ' ' || en_US || En_GB FROM LocalizedCategory"));
                Assert.Equal(new[] { "notes en_US learn.xml content back.png movie.wmv" },
                    box.Query("SELECT SMID || ' ' || Language || ' ' || PathLearnXML || ' ' || PathContent || ' ' || PathBackground || ' ' || PathMovie FROM SoftwareLearnFileInfo"));
                Assert.True(File.Exists(Path.Combine(box.Folder, "fdbcee3d-932c-4eeb-b8e3-80854827113b.dat")));
            }
        }

        [Fact]
        public void InstallWithNoMatchingReleaseSchedulesAnotherAttempt()
        {
            using (var box = new Sandbox())
            {
                box.UseData("SMDF.xml");
                // Renaming every R- release to X- leaves the IDF with no release that the SMDF
                // names.
                Sandbox.Write(Path.Combine(box.DataDir, "IDF.xml"), File.ReadAllText(Path.Combine(Sandbox.SampleData, "IDF.xml")).Replace("R-", "X-"));
                // A first attempt schedules CreateDatabase; VCCheckIcon is put in the same folder.
                Assert.Equal(-1, box.Run("/Install"));
                string checkIcon = CreateDatabaseTask(box).Replace("_CreateDatabase.xml", "_VCCheckIcon.xml");
                Sandbox.Write(checkIcon, "<Task />");

                // The second attempt deletes the VCCheckIcon task and its file, still creates no
                // database, and leaves the CreateDatabase task in place.
                Assert.Equal(-1, box.Run("/Install"));

                Assert.False(File.Exists(box.Database));
                Assert.False(File.Exists(checkIcon));
                Assert.Matches("^SUCCESS: The scheduled task \"[^\"]*\\\\VCCheckIcon\" was successfully deleted\\.", box.Output);
                Assert.Contains("<Exec>", File.ReadAllText(CreateDatabaseTask(box)));
            }
        }

        private static string CreateDatabaseTask(Sandbox box)
        {
            // Single fails unless exactly one CreateDatabase task file exists, so a repeat attempt
            // must not add a second.
            return Directory.GetFiles(box.Tasks, "*_CreateDatabase.xml").Single();
        }

        /// <summary>
        /// Each switch succeeds only when its own file is in the data folder; the other file alone
        /// gives -1.
        /// </summary>
        [Theory]
        [InlineData("/CheckP1", "SMDF.xml", "IDF.xml")]
        [InlineData("/Deploy", "IDF.xml", "SMDF.xml")]
        public void CheckReportsWhetherItsFileIsThere(string check, string file, string otherFile)
        {
            using (var box = new Sandbox())
            {
                box.UseData(file);
                Assert.Equal(0, box.Run(check));
                File.Delete(Path.Combine(box.DataDir, file));
                box.UseData(otherFile);
                Assert.Equal(-1, box.Run(check));
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("/Uninstall")]
        public void NoOrUnknownSwitchFails(string args)
        {
            using (var box = new Sandbox())
            {
                // No switch and an unknown switch both end in -1.
                Assert.Equal(-1, box.Run(args));
            }
        }

        /// <summary>
        /// The level is compared with case, so only "Debug" turns on the read log.
        /// </summary>
        [Theory]
        [InlineData("Debug", true)]
        [InlineData("debug", false)]
        public void LoggingLevelInTheRegistrySwitchesOnReadLogging(string level, bool logs)
        {
            // This writes under HKLM, so the test needs rights to create this key. The finally
            // block removes only the value, not the key.
            string key = Sandbox.Constant(typeof(VCCommonFunc), "REGISTRY_KEY");
            using (RegistryKey created = Registry.LocalMachine.CreateSubKey(key))
            {
                created.SetValue("LoggingLevel", level);
            }
            try
            {
                using (var box = new Sandbox())
                {
                    Assert.Equal(0, box.Run("/CheckP1"));
                    Assert.Equal(logs, box.Error.Contains("GetSMDFAndIDFData"));
                }
            }
            finally
            {
                using (RegistryKey opened = Registry.LocalMachine.OpenSubKey(key, true))
                {
                    // Passing false keeps DeleteValue from throwing when the value is already
                    // gone.
                    opened.DeleteValue("LoggingLevel", false);
                }
            }
        }

        [Fact]
        public void IgnoreReleaseIdListGivesTheChildReleases()
        {
            // A part without ChildReleaseList adds nothing, and the IDs come back in document
            // order.
            string[] ids = new IgnoreReleaseIdList().GetIgnoreReleaseIdList(@"<IDF><SeriesSoftwareBom>
  <Part><releaseID>R-1</releaseID><ChildReleaseList><ID>R-11</ID><ID>R-12</ID></ChildReleaseList></Part>
  <Part><releaseID>R-2</releaseID></Part>
  <Part><releaseID>R-3</releaseID><ChildReleaseList><ID>R-31</ID></ChildReleaseList></Part>
</SeriesSoftwareBom></IDF>");
            Assert.Equal(new[] { "R-11", "R-12", "R-31" }, ids);
        }
    }
}
