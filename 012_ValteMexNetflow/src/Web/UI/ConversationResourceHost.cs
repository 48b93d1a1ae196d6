/*
 * Resource host that keeps one NetflowConversation and exposes it through the base NetflowObject
 * property. Setting NetflowObject casts the value, so any other object type throws
 * InvalidCastException, while null is stored as null.
 */
namespace ValteMex.Netflow.Web.UI
{
    public class ConversationResourceHost : NetflowResourceHostBase, INetflowConversationProvider
    {
        private NetflowConversation _conversation = null;

        public NetflowConversation NetflowConversation
        {
            get
            {
                return _conversation;
            }
            set
            {
                _conversation = value;
            }
        }

        #region INetObjectProvider Members
        public override NetflowObject NetflowObject
        {
            get
            {
                return NetflowConversation;
            }
            set
            {
                NetflowConversation = (NetflowConversation)value;
            }
        }
        #endregion
    }
}
