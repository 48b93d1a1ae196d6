/*
 * Decides whether a user may see a node or an interface by loading that user's limitation strings
 * and, when there are any, asking the DAL whether the element matches them. An empty user name is
 * refused, and no limitations means the element is visible. Node and interface lists come from one
 * DAL call and are kept in two caches for CacheTimeOut. Instance is a shared manager built over
 * LimitationsDAL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ValteMex.Netflow.Reporting.LimitationDAL;

namespace ValteMex.Netflow.Reporting
{
    public class LimitationManager
    {
        private ILimitationsDAL limitationsDAL;

        public static LimitationManager Instance
        {
            get { return LimitationManager.instance; }
        }

        /// <summary>
        /// Virtual, so a subclass can change the 60-second window used to judge cached entries.
        /// </summary>
        public virtual TimeSpan CacheTimeOut
        {
            get { return TimeSpan.FromSeconds(60); }
        }

        /// <summary>
        /// Separate caches per element type, each keyed by user name.
        /// </summary>
        private LimitationCache nodeCache = new LimitationCache();
        private LimitationCache interfaceCache = new LimitationCache();

        public LimitationManager(ILimitationsDAL limitationsDAL)
        {
            this.limitationsDAL = limitationsDAL;
        }

        public bool CanUserSeeNode(string userName, int nodeId)
        {
            return InternalCanUserSeeElement(userName, nodeId, NetworkElementType.Node);
        }

        public bool CanUserSeeInterface(string userName, int interfaceId)
        {
            return InternalCanUserSeeElement(userName, interfaceId, NetworkElementType.Interface);
        }

        private bool InternalCanUserSeeElement(string userName, int elementId, NetworkElementType elementType)
        {
            // Null or empty names are refused before any cache or DAL lookup.
            if (string.IsNullOrEmpty(userName))
            {
                return false;
            }

            IList<string> limitations = LoadLimitationsForUser(userName, elementType);

            // A null list (DAL lookup failed) or an empty one means the user is unrestricted for
            // this element type.
            if (limitations == null || limitations.Count == 0)
            {
                return true;
            }

            // Each limitation gets a " and " prefix, so ["A","B"] becomes " and A and B"; the
            // string passed on therefore starts with " and ".
            StringBuilder whereClause = new StringBuilder();
            foreach (string limitation in limitations)
            {
                whereClause.Append(" and ").Append(limitation);
            }

            return limitationsDAL.IsElementContainedInLimitations(elementType, elementId, whereClause.ToString());
        }

        private IList<string> LoadLimitationsForUser(string userName, NetworkElementType elementType)
        {
            // Stays null unless the cache for this element type holds an entry younger than
            // CacheTimeOut.
            IList<string> limitations = null;

            /*
             * See if we have a valid value in our cache
             */ 

            if (elementType == NetworkElementType.Node && this.nodeCache.ContainsValidEntry(userName, CacheTimeOut))
            {
                limitations = this.nodeCache.GetCachedEntry(userName);
            }

            if (elementType == NetworkElementType.Interface && this.interfaceCache.ContainsValidEntry(userName, CacheTimeOut))
            {
                limitations = this.interfaceCache.GetCachedEntry(userName);
            }

            // A cached null list counts as a miss and triggers a fresh DAL load.
            if (limitations != null)
            {
                return limitations;
            }

            /*
             * Try to load everything from the DAL
             */

            IList<string> nodeLimitations;
            IList<string> interfaceLimitations;

            // One call returns both lists, and both caches are refreshed, so a node check also
            // renews the user's interface entry.
            if (limitationsDAL.TryGetLimitationsForAccount(userName, out nodeLimitations, out interfaceLimitations))
            {
                this.nodeCache.AddToCache(userName, nodeLimitations);
                this.interfaceCache.AddToCache(userName, interfaceLimitations);

                if (elementType == NetworkElementType.Node)
                {
                    return nodeLimitations;
                }

                if (elementType == NetworkElementType.Interface)
                {
                    return interfaceLimitations;
                }
            }

            // Reached when the DAL lookup fails; the caller treats null as no limitations and
            // allows the element.
            return null;
        }
        /// <summary>
        /// Created once when the type is first used; the Instance property returns it.
        /// </summary>
        private static LimitationManager instance = new LimitationManager(new LimitationsDAL());
    }
}
