/*
 * Describes one field of a flow template schema: its numeric ID, whether a template must contain
 * it, a fallback value, and the ID it maps to. The chained constructors fill in any omitted
 * arguments, so new FlowSchemaElement(7, Optional) yields ID 7, default value 0 and map ID 7.
 * Setters exist so the XML reader can build an element from an empty instance, one attribute at a
 * time.
 */
namespace ValteMex.Orion.NetFlow
{
    public interface IFlowSchemaElement
    {
        int ID { get; }
        ElementCheckType CheckType { get; }
        ulong DefaultValue { get; }
        int MapToID { get; }
    }

    public enum ElementCheckType
    {
        Mandatory = 0,
        Optional = 1
    }

    public class FlowSchemaElement : IFlowSchemaElement
    {
        public FlowSchemaElement()
            : this(0, ElementCheckType.Mandatory)
        {
        }

        public FlowSchemaElement(int id, ElementCheckType checkType)
            : this(id, checkType, 0)
        {
        }
        
        public FlowSchemaElement(int id, ElementCheckType checkType, ulong defaultValue)
            : this(id, checkType, defaultValue, id)
        {
        }

        public FlowSchemaElement(int id, ElementCheckType checkType, ulong defaultValue, int mapToID)
        {
            ID = id;
            CheckType = checkType;
            _defaultValue = defaultValue;
            _mapToID = mapToID;
        }    

        #region IFlowSchemaElement Members

        public int ID { get; set; }
        public ElementCheckType CheckType { get; set; }
        
        private ulong _defaultValue;
        public ulong DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        private int _mapToID;
        public int MapToID
        {
            get
            {
                // A stored map ID of 0 means no mapping, so the element reports its own ID. For
                // example, ID 12 with map ID 0 gives 12, while ID 12 with map ID 8 gives 8.
                return _mapToID == 0 ? ID : _mapToID;
            }
            set
            {
                _mapToID = value;
            }
        }

        #endregion
    }
}
