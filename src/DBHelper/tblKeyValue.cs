using SQLite;

namespace DBHelper
{
    /// <summary>
    /// A named value for ReadKeyValue and UpdateKeyValue.
    /// </summary>
    public class tblKeyValue
    {
        [PrimaryKey]
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
