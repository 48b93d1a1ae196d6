using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A v9 template as TemplateSchemaManager matches it: version 9 and the known fields it holds.
    /// </summary>
    internal partial class V9Template
    {
        public int Version
        {
            get { return 9; }
        }

        public IList<int> Elements
        {
            get { return _fieldMap.Keys.Select(key => (int)key).ToList(); }
        }
    }
}
