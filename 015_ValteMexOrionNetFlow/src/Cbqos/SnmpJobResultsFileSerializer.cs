using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Jobs2;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    /// <summary>
    /// Keeps SNMP job results as files for post mortem analysis and replay: one XML file per
    /// result, named by the job's GUID (and, with a time stamp, the time it was written), in the
    /// folder CbqosResults beside the program.
    /// </summary>
    public class SnmpJobResultsFileSerializer : ISnmpJobResultsFileSerializer
    {
        private static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(SnmpJobResults));
        private readonly string _folder;

        public SnmpJobResultsFileSerializer()
            : this(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CbqosResults"))
        {
        }

        public SnmpJobResultsFileSerializer(string folder)
        {
            _folder = folder;
        }

        public void Serialize(SnmpJobResults jobResults, Guid jobGuid, bool withTimeStamp)
        {
            Directory.CreateDirectory(_folder);
            string name = withTimeStamp ? string.Format("{0}_{1:yyyyMMddHHmmssfff}.xml", jobGuid, DateTime.Now) : jobGuid + ".xml";
            using (FileStream stream = File.Create(Path.Combine(_folder, name)))
            {
                serializer.WriteObject(stream, jobResults);
            }
        }

        public string[] GetFileList()
        {
            return Directory.Exists(_folder) ? Directory.GetFiles(_folder, "*.xml").OrderBy(f => f).ToArray() : new string[0];
        }

        public bool Deserialize(string filename, out SnmpJobResults jobResults, out Guid jobGuid)
        {
            jobResults = null;
            if (!Guid.TryParse(Path.GetFileNameWithoutExtension(filename).Split('_')[0], out jobGuid))
                return false;
            try
            {
                using (FileStream stream = File.OpenRead(filename))
                {
                    jobResults = (SnmpJobResults)serializer.ReadObject(stream);
                }
                return true;
            }
            catch (SerializationException)
            {
                return false;
            }
        }
    }
}
