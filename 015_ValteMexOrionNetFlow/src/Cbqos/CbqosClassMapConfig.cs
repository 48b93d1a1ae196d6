/*
 * Read-only holder for one class map's config index, name, description and info strings, all set
 * once by the constructor and returned unchanged by the getters.
 */
namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal class CbqosClassMapConfig
    {
        private readonly string _configIndex;
        private readonly string _classMapName;
        private readonly string _classMapDesc;
        private readonly string _classMapInfo;

        /// <summary>
        /// Values are stored as passed; null or empty strings are neither rejected nor replaced.
        /// </summary>
        public CbqosClassMapConfig(string configIndex, string classMapName, string classMapDesc, string classMapInfo)
        {
            _configIndex = configIndex;
            _classMapName = classMapName;
            _classMapDesc = classMapDesc;
            _classMapInfo = classMapInfo;
        }

        public string ConfigIndex
        {
            get { return _configIndex; }
        }

        public string ClassMapName
        {
            get { return _classMapName; }
        }

        public string ClassMapDesc
        {
            get { return _classMapDesc; }
        }

        public string ClassMapInfo
        {
            get { return _classMapInfo; }
        }
    }
}
