/*
 * Splits queued CBQoS results from many nodes into batches for flushing. Each pass takes one
 * result from the head of every node's list in turn. A batch closes when it reaches
 * MaxResultsToFlush or when the pass ends, so a limit of zero gives one batch per pass. Non-null
 * input lists are emptied as their results are consumed.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal class CbqosFlushingStrategy : ICbqosFlushingStrategy
    {
        private int _maxResultsToFlush;

        public CbqosFlushingStrategy(int maxResultsToFlush)
        {
            _maxResultsToFlush = maxResultsToFlush;
        }

        public int MaxResultsToFlush
        {
            get { return _maxResultsToFlush; }

            set
            {
                // Negative values are rejected; zero is allowed and turns off the size limit.
                if (value < 0)
                {
                    throw new ArgumentException("value must be zero or greater");
                }

                _maxResultsToFlush = value;
            }
        }

        public List<CbqosResult[]> GroupResultsToFlush(Dictionary<int, List<CbqosResult>> nodeResults)
        {
            if (nodeResults == null)
            {
                throw new ArgumentNullException("nodeResults");
            }

            var flushableCbqosResults = new List<CbqosResult[]>();
            var resultPartition = new List<CbqosResult>();

            bool got = false;
            do
            {
                bool retried = false;
                foreach (int nodeId in nodeResults.Keys)
                {
                    List<CbqosResult> currentRes = nodeResults[nodeId];

                    if ((currentRes != null) && (currentRes.Count > 0))
                    {
                        var r = currentRes[0];
                        // Removing from the list changes only the list, not the dictionary, so
                        // enumerating its Keys stays valid.
                        currentRes.RemoveAt(0);
                        retried = true;
                        resultPartition.Add(r);
                    }

                    if ((_maxResultsToFlush > 0) && (resultPartition.Count == _maxResultsToFlush))
                    {
                        flushableCbqosResults.Add(resultPartition.ToArray());
                        resultPartition.Clear();
                    }
                }

                // Leftovers are flushed at the end of each pass, so a batch never spans passes.
                // With a limit of 3 and two nodes holding two results each, this yields [a1,b1]
                // and then [a2,b2].
                if (resultPartition.Count > 0)
                {
                    flushableCbqosResults.Add(resultPartition.ToArray());
                    resultPartition.Clear();
                }

                // A pass that took nothing ends the loop, so an empty or all-null input returns an
                // empty list after one pass.
                got = !retried;
            }
            while (!got);

            return flushableCbqosResults;
        }
    }
}
