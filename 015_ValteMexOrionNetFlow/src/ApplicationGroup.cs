/*
 * Immutable value that pairs an IP group ID with a traffic direction; both are fixed by the
 * constructor.
 */
namespace ValteMex.Orion.NetFlow
{
    public struct ApplicationGroup
    {
        private readonly int _groupID;
        private readonly ConditionDirection _direction;

        public ApplicationGroup(int groupID, ConditionDirection direction)
        {
            _groupID = groupID;
            _direction = direction;
        }

        public int GroupID
        {
            get { return _groupID; }
        }

        public ConditionDirection Direction
        {
            get { return _direction; }
        }
    }
}
