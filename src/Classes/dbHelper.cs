using Finisar.SQLite;

namespace RalbeFen.Classes
{
    /// <summary>
    /// The three database files beside the program, the connections that Form_Update.Get_Config
    /// creates for them, and the key of their encrypted names and values.
    /// </summary>
    public static class dbHelper
    {
        public const string db_setting = "setting.db";
        public const string db_data = "data.db";
        public const string db_link = "link.db";

        public static SQLiteConnection conn_setting;
        public static SQLiteConnection conn_data;
        public static SQLiteConnection conn_link;

        /// <summary>
        /// Handed to every Function.Encript and Function.Decript. Update files are encrypted with it too.
        /// </summary>
        public const string Encript_Decript_Val = "RalbeFen.Update.Key";
    }
}
