/*
 * Immutable holder for one CBQoS object's identifiers: its policy, object and config indexes, its
 * type, and its parent object's index, all kept as strings.
 */
namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal class CbqosObjects
    {
        private readonly string _policyIndex;
        private readonly string _objectsIndex;
        private readonly string _configIndex;
        private readonly string _objectsType;
        private readonly string _parentObjectsIndex;

        /// <summary>
        /// Stores each value as given without checks, so any of them may be null or empty.
        /// </summary>
        public CbqosObjects(string policyIndex, string objectsIndex, string configIndex, string objectsType, string parentObjectsIndex)
        {
            _policyIndex = policyIndex;
            _objectsIndex = objectsIndex;
            _configIndex = configIndex;
            _objectsType = objectsType;
            _parentObjectsIndex = parentObjectsIndex;
        }

        public string PolicyIndex
        {
            get { return _policyIndex; }
        }

        public string ObjectsIndex
        {
            get { return _objectsIndex; }
        }

        public string ConfigIndex
        {
            get { return _configIndex; }
        }

        public string ObjectsType
        {
            get { return _objectsType; }
        }

        public string ParentObjectsIndex
        {
            get { return _parentObjectsIndex; }
        }
    }
}
