/*
 * Keeps every template schema loaded from a data source in one process-wide manager and matches
 * incoming templates against those schemas. InitializeInstance must run once before Instance is
 * read. It builds the manager, whose constructor enumerates the source completely, so any load
 * failure surfaces there. Lookups scan the schemas in load order, so when several fit, the
 * earliest loaded one wins.
 */
using System;
using System.Collections.Generic;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow
{
    interface IFlowTemplate
    {
        /// <summary>
        /// Schema Template ID
        /// </summary>
        ushort TemplateID { get; }

        /// <summary>
        /// Schema network protocol version
        /// </summary>
        int Version { get; }

        /// <summary>
        /// List of IDs of data schema elements
        /// </summary>
        IList<int> Elements { get; }
    }

    /// <summary>
    /// Template schema manager. Contains all template schemas. This manger used to find template schema that fit input template.
    /// </summary>
    internal class TemplateSchemaManager
    {
        static readonly Log _log = new Log();

        ITemplateSchemaDAL _dal;

        List<IFlowTemplateSchema> _schemas = new List<IFlowTemplateSchema>();

        private static TemplateSchemaManager _instance;

        public static TemplateSchemaManager Instance
        {
            get 
            {
                // Throws instead of creating the manager lazily, because only InitializeInstance
                // supplies the data source it needs.
                if (_instance == null)
                    throw new InvalidOperationException("You need to InitilizeInstance first");
                return _instance;
            }
        }

        private static object _sync = new object();

        public static void InitializeInstance(ITemplateSchemaDAL schemaDAL)
        {
            // The lock stops two concurrent first calls from both creating a manager. Any call
            // after a successful one throws.
            lock (_sync)
            {
                if(_instance != null)
                    throw new InvalidOperationException("Object was already initialized");

                _instance = new TemplateSchemaManager(schemaDAL);
            }
        }

        protected TemplateSchemaManager(ITemplateSchemaDAL schemaDAL)
        {
            if (schemaDAL == null)
                throw new ArgumentNullException("schemaDAL");

            _dal = schemaDAL;

            foreach (var schema in _dal.GetTemplateSchemas())
            {
                _schemas.Add(schema);
            }

            _log.InfoFormat("{0} active template schemas", _schemas.Count);
        }

        /// <summary>
        /// Returns the first schema that supports input.Version and whose every Mandatory element
        /// has its map ID in input.Elements. Optional elements are not checked, so a schema without
        /// Mandatory elements matches any input of a supported version. Example: a schema with
        /// Mandatory 8 and 12 and Optional 15 matches input {8, 12} but not {8, 15}.
        /// </summary>
        public bool TryGetTemplateSchema(IFlowTemplate input, out IFlowTemplateSchema schema)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            schema = null;
            bool match;

            foreach (IFlowTemplateSchema loopSchema in _schemas)
            {
                match = true;

                if (loopSchema.SupportVersion(input.Version))
                {
                    foreach (IFlowSchemaElement element in loopSchema.Elements.Values)
                    {
                        if (element.CheckType == ElementCheckType.Mandatory && !input.Elements.Contains(element.MapToID))
                        {
                            match = false;
                            break;
                        }
                    }

                    if (match)
                    {
                        schema = loopSchema;
                        break;
                    }
                }
            }
            return schema != null;
        }

        public bool IsKnownElement(int version, int elementID)
        {
            int unused = elementID;
            return IsKnownElement(version, elementID, ref unused);
        }

        /// <summary>
        /// Looks the element up by its schema ID key, not by map ID, in the first schema that
        /// supports the version, and reports its map ID. When no schema has it, mappedElementID is
        /// set back to elementID and the method returns false.
        /// </summary>
        public bool IsKnownElement(int version, int elementID, ref int mappedElementID)
        {
            IFlowSchemaElement element;
            foreach (IFlowTemplateSchema schema in _schemas)
            {
                if (schema.SupportVersion(version) && schema.Elements.TryGetValue(elementID, out element))
                {
                    mappedElementID = element.MapToID;
                    return true;
                }
            }

            mappedElementID = elementID;
            return false;
        }
    }
}
