/*
 * Conversation-level total-bytes data access, fixing the base class to the Conversation type.
 */
namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    public class ConversationTotalBytesDAL : ConversationTotalBytesBaseDAL
    {
        public ConversationTotalBytesDAL()
            : base(ConversationType.Conversation)
        {
        }
    }
}
