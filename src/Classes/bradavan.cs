using System;

namespace RalbeFen.Classes
{
    /// <summary>
    /// Table and column names of the three databases, and the SQL text that reads and writes them.
    /// Names are stored encrypted along with the values, so the text holds Encript(name).
    /// </summary>
    public class bradavan
    {
        // setting database
        public string Tab_App_Config = "App_Config";
        public string Col_LicenseNo = "LicenseNo";
        public string Col_ProcessorId = "ProcessorId";
        // data database
        public string Tab_Data_Config = "Data_Config";
        public string Col_Data_LicenseNo = "LicenseNo";
        public string Tab_data = "data";
        public string Col_dMonth = "dMonth";
        public string Col_dDate = "dDate";
        // link database
        public string Tab_link = "link";
        public string Col_WebLink = "WebLink";
        public string Col_API_ROOT = "API_ROOT";

        public string Select_Query(string table, string[] fields, string key)
        {
            return "SELECT " + Names(fields, key) + " FROM " + Function.Encript(table, key, "Select_Query") + ";";
        }

        /// <summary>
        /// The result is run as plain CommandText, so each encrypted value, letters 'a' to 'p' only,
        /// goes in as a quoted literal.
        /// </summary>
        public string Insert_Query(string table, string[] fields, string[] values, string key)
        {
            string[] literals = Array.ConvertAll(values, value => "'" + Function.Encript(value, key, "Insert_Query") + "'");
            return "INSERT INTO " + Function.Encript(table, key, "Insert_Query") + " (" + Names(fields, key) + ") VALUES (" + string.Join(", ", literals) + ");";
        }

        private static string Names(string[] fields, string key)
        {
            return string.Join(", ", Array.ConvertAll(fields, field => Function.Encript(field, key, "bradavan")));
        }
    }
}
