// Stand-in for the platform web framework's ValteMex.Orion.Web.DAL.AccountProfileDAL (the maker's
// platform, not available): account profile properties in the stand-in's table
// dbo.AccountProfiles (AccountID, PropertyName, PropertyValue); a missing value gives the default.
using System.Configuration;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Web.DAL
{
    public static class AccountProfileDAL
    {
        public static SettingsPropertyValueCollection GetProperties(string username, SettingsPropertyCollection props)
        {
            var values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in props)
            {
                var value = new SettingsPropertyValue(property);
                using (SqlCommand command = SqlHelper.GetTextCommand("SELECT PropertyValue FROM AccountProfiles WHERE AccountID = @AccountID AND PropertyName = @Name"))
                {
                    command.Parameters.AddWithValue("@AccountID", username);
                    command.Parameters.AddWithValue("@Name", property.Name);
                    object stored = SqlHelper.ExecuteScalar(command);
                    if (stored != null && stored != System.DBNull.Value)
                        value.SerializedValue = stored;
                }
                value.IsDirty = false;
                values.Add(value);
            }
            return values;
        }

        public static void SetProperties(string username, SettingsPropertyValueCollection props)
        {
            foreach (SettingsPropertyValue value in props)
            {
                using (SqlCommand command = SqlHelper.GetTextCommand(
                    "DELETE FROM AccountProfiles WHERE AccountID = @AccountID AND PropertyName = @Name; " +
                    "INSERT INTO AccountProfiles (AccountID, PropertyName, PropertyValue) VALUES (@AccountID, @Name, @Value)"))
                {
                    command.Parameters.AddWithValue("@AccountID", username);
                    command.Parameters.AddWithValue("@Name", value.Name);
                    command.Parameters.AddWithValue("@Value", (object)value.SerializedValue ?? System.DBNull.Value);
                    SqlHelper.ExecuteNonQuery(command);
                }
            }
        }
    }
}
