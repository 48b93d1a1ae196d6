/*
 * Holds a schema's elements keyed by element ID, one entry per ID.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
    public class SchemaElementsCollection : Dictionary<int, IFlowSchemaElement>
    {
    }
}
