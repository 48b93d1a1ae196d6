// Stand-in for the network monitor's custom-poller template store (the maker's platform, not available):
// writes the template, by name, into the stand-in's table dbo.CustomPollerTemplates (Name, Template).
using System.Data.SqlClient;
using ValteMex.NPM.Base;
using ValteMex.Orion.Common;

namespace ValteMex.NPM.DAL
{
    public class PollerSchemaManager
    {
        public void SaveTemplateToDB(PollerSchemaTemplate template)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand(
                "DELETE FROM [dbo].[CustomPollerTemplates] WHERE [Name] = @Name; INSERT INTO [dbo].[CustomPollerTemplates] ([Name], [Template]) VALUES (@Name, @Template)"))
            {
                command.Parameters.AddWithValue("@Name", template.Name);
                command.Parameters.AddWithValue("@Template", template.Document.OuterXml);
                SqlHelper.ExecuteNonQuery(command);
            }
        }
    }
}
