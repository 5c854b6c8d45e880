/*
 * Builds the SQLite database from SCHEMA and writes records into it, opening a new connection for
 * every statement. Each public insert method hands a record and a table name to Insert. Insert
 * uses reflection to turn the record's non-array properties into an INSERT with one named
 * parameter per column, so table columns and property names must agree. CreateAllTables has to run
 * before any insert, and ValidDatabase reports whether a filled file is already there.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DatabaseSetup;
using Mono.Data.Sqlite;

namespace PELVOVANCare.Utilities.VCUtilities
{
    /// <summary>
    /// Creates and fills the software information database, a SQLite file in the program's
    /// folder under %ProgramData%. Each table's columns are the names of its record's members.
    /// </summary>
    public class SoftwareInformationFactory
    {
        private const string SOFTWAREINFORMATION = "SoftwareInformation";

        /// <summary>
        /// Runs as one command string of six CREATE TABLE statements; with no IF NOT EXISTS,
        /// running it against a file that already has these tables fails at the first existing one.
        /// </summary>
        private const string SCHEMA = @"
CREATE TABLE SoftwareInformation (SMID TEXT, ReleaseID TEXT, Name TEXT, Vendor TEXT, Recoverable INTEGER,
    Uninstallable INTEGER, InstalledSize TEXT, UninstallRebootShutdown TEXT, RebootSetting TEXT,
    PathToApplication TEXT, PathToRelease TEXT, CommandLineArguments TEXT, UninstallAppCommand TEXT,
    VersionCheckAfterInstallation TEXT, TotalSize TEXT, VerificationPath TEXT, SetupFile TEXT, BasePlus INTEGER,
    InstallerType TEXT, InstallOrderIndex TEXT, ModuleType TEXT, Os TEXT, PartId TEXT, PartType TEXT,
    Temporary INTEGER, Summary TEXT, Version TEXT, OriginalVersion TEXT, UpdateVersion TEXT, NewVersion TEXT,
    InstallOn TEXT, CustomerLabel TEXT, Reboot INTEGER, HideForManageList INTEGER, UpdateFlag INTEGER,
    OriginalReleaseID TEXT, GUIDx64 TEXT, GUIDx86 TEXT, READFlag INTEGER);
CREATE TABLE Version (SmdfFormatVersion TEXT, Timestamp TEXT, Series TEXT, LangRegion TEXT, SMSnapshotId TEXT,
    EngineeringOrganization TEXT);
CREATE TABLE Localization (SMID TEXT, ReleaseId TEXT, Language TEXT, Name TEXT, Summary TEXT);
CREATE TABLE CategoryInfo (SMID TEXT, CategoryID TEXT, MainCategoryID TEXT);
CREATE TABLE LocalizedCategory (Categroyid TEXT, cns_CN TEXT, cnt_TW TEXT, en_int TEXT, ja_JP TEXT, ko_KR TEXT,
    de_DE TEXT, En_GB TEXT, es_ES TEXT, fr_FR TEXT, it_IT TEXT, nl_NL TEXT, ru_RU TEXT, en_CA TEXT, en_US TEXT,
    es_lat TEXT, fr_CA TEXT, pt_BR TEXT, cs TEXT, el TEXT, hu TEXT, pl TEXT, sk TEXT, th TEXT, ro TEXT, bg TEXT,
    tr TEXT);
CREATE TABLE SoftwareLearnFileInfo (SMID TEXT, Language TEXT, PathLearnXML TEXT, PathContent TEXT,
    PathBackground TEXT, PathMovie TEXT);";

        /// <summary>
        /// The two parts are joined by plain concatenation, so any separator between folder and
        /// file name must already be part of one of them.
        /// </summary>
        private readonly string _databaseFile = Environment.ExpandEnvironmentVariables(Program.PATH_VAIOCARE) + Program.DATABASE_FILE;

        /// <summary>
        /// Creates the database's folder when missing, then all six tables.
        /// </summary>
        public void CreateAllTables()
        {
            // CreateDirectory does nothing when the folder exists, and the folder must exist
            // before SQLite can create the file inside it.
            Directory.CreateDirectory(Path.GetDirectoryName(_databaseFile));
            Execute(SCHEMA);
        }

        public void InsertTable(SoftwareInformation[] softwareInformations)
        {
            // An empty array writes nothing; each element goes through Insert on its own
            // connection, so a failure partway leaves the earlier rows in place.
            foreach (SoftwareInformation softwareInformation in softwareInformations)
            {
                Insert(SOFTWAREINFORMATION, softwareInformation);
            }
        }

        public void InsertVersionTable(string smdfFormatVersion, string timestamp, string series, string langRegion, string smSnapshotId, string engineeringOrganization)
        {
            // An anonymous object works because Insert only reads public properties: its six
            // property names become the Version table's columns.
            Insert("Version", new
            {
                SmdfFormatVersion = smdfFormatVersion,
                Timestamp = timestamp,
                Series = series,
                LangRegion = langRegion,
                SMSnapshotId = smSnapshotId,
                EngineeringOrganization = engineeringOrganization
            });
        }

        public void InsertLocalization(SoftwareNameSummary softwareNameSummary)
        {
            Insert("Localization", softwareNameSummary);
        }

        public void InsertCategoryInfo(SoftwareCategory softwareCategory)
        {
            Insert("CategoryInfo", softwareCategory);
        }

        public void InsertLocalizedCategory(SoftwareLocationInfo softwareLocationInfo)
        {
            Insert("LocalizedCategory", softwareLocationInfo);
        }

        public void InsertSoftwareLearnFileInfo(SoftwareLearnFile softwareLearnFile)
        {
            Insert("SoftwareLearnFileInfo", softwareLearnFile);
        }

        /// <summary>
        /// True when the database file exists, opens, and holds at least one software row.
        /// </summary>
        public bool ValidDatabase()
        {
            try
            {
                // && skips the query when the file is missing. ExecuteScalar returns COUNT(*) as
                // an object, converted to long; an empty table gives 0 and so false.
                return File.Exists(_databaseFile)
                    && Convert.ToInt64(Execute("SELECT COUNT(*) FROM " + SOFTWAREINFORMATION)) > 0;
            }
            catch
            {
                // Any exception, such as a missing table or a file that is not a database, counts
                // as an invalid database.
                return false;
            }
        }

        /// <summary>
        /// Inserts one row whose columns are the record's members; arrays are not stored.
        /// </summary>
        private void Insert(string table, object record)
        {
            // Skipping array properties keeps SoftwareInformation.CategoryInfo out of the row. A
            // null record throws here at GetType.
            PropertyInfo[] columns = record.GetType().GetProperties().Where(p => !p.PropertyType.IsArray).ToArray();
            // Names go into the SQL text and values into parameters; a SoftwareCategory gives
            // INSERT INTO CategoryInfo (SMID, CategoryID, MainCategoryID) VALUES (@SMID,
            // @CategoryID, @MainCategoryID), in the order reflection returns the properties.
            string sql = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", table,
                string.Join(", ", columns.Select(p => p.Name)),
                string.Join(", ", columns.Select(p => "@" + p.Name)));
            Execute(sql, columns.Select(p => new SqliteParameter("@" + p.Name, p.GetValue(record, null))).ToArray());
        }

        private object Execute(string sql, params SqliteParameter[] parameters)
        {
            // Every call opens and disposes its own connection, so no state is shared between
            // statements and no transaction spans several inserts.
            using (var connection = new SqliteConnection("Data Source=" + _databaseFile))
            using (var command = new SqliteCommand(sql, connection))
            {
                connection.Open();
                command.Parameters.AddRange(parameters);
                // Returns the first column of the first row, which only ValidDatabase uses; for
                // CREATE and INSERT the result is ignored.
                return command.ExecuteScalar();
            }
        }
    }
}
