namespace ValteMex.Orion.NetFlow.Migration
{
    /// <summary>
    /// Config of new-table of data migration
    /// </summary>
    public class NewTableMigrationConfig
    {
        private readonly string _schema;
        private readonly string _tableName;
        private readonly string _clause;
        private readonly string _fileGroupName;
        private readonly int _fileGroupID;
        private readonly MigrationType _typeOfMigration;
        private readonly string _uniqueKeyName;

        /// <summary>
        /// All values are fixed at construction; the class exposes them read-only.
        /// </summary>
        internal NewTableMigrationConfig(string tableName, string schema, string clause, string fileGroupName, int fileGroupID, string migrationType, string uniqueKeyName)
        {
            _tableName = tableName;
            _schema = schema;
            _clause = clause;
            _fileGroupName = fileGroupName;
            _fileGroupID = fileGroupID;
            // Matching ignores case and surrounding spaces. An unrecognised value leaves the enum
            // at its default zero value, and a null value throws.
            switch (migrationType.Trim().ToLower())
            {
                case "byuniquekey":
                    _typeOfMigration = MigrationType.ByUniqueKey;
                    break;
                case "byid":
                    _typeOfMigration = MigrationType.ByID;
                    break;
                case "byinterval":
                    _typeOfMigration = MigrationType.ByInterval;
                    break;
            }
            _uniqueKeyName = uniqueKeyName;
        }

        /// <summary>
        /// Sql clause of where section for migrate.
        /// </summary>
        public string Clause
        {
            get { return _clause; }
        }

        /// <summary>
        /// The schema of table
        /// </summary>
        public string Schema
        {
            get { return _schema; }
        }

        /// <summary>
        /// The table name
        /// </summary>
        public string TableName
        {
            get { return _tableName; }
        }

        /// <summary>
        /// The name of file group.
        /// </summary>
        public string FileGroupName
        {
            get { return _fileGroupName; }
        }

        /// <summary>
        /// The ID of file group
        /// </summary>
        public int FileGroupID
        {
            get { return _fileGroupID; }
        }

        /// <summary>
        /// The name of unique key.
        /// </summary>
        public string UniqueKeyName
        {
            get { return _uniqueKeyName; }
        }

        /// <summary>
        /// The type of migration
        /// </summary>
        public MigrationType TypeOfMigration
        {
            get { return _typeOfMigration; }
        }
    }
}
