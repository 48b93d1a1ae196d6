/*
 * Conversation total-bytes reporting fixed to the autonomous-system conversation type.
 */
namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    public class ASConversationTotalBytesDAL : ConversationTotalBytesBaseDAL
    {
        public ASConversationTotalBytesDAL()
            : base(ConversationTotalBytesBaseDAL.ConversationType.AutonomousSystemConversation)
        { }
    }
}
