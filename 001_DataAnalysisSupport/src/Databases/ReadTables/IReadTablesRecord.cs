namespace DataAnalysisSupport.Databases.ReadTables
{
    /// <summary>A record that AbstractReadTables fills from the values of one result row.</summary>
    public interface IReadTablesRecord
    {
        void SetFields(object[] fields);
    }
}
