/*
 * Declares a top flushing count that is read and set by entity name. It also gives the oldest and
 * newest age for one of three AggregatedEntity kinds.
 */
using System;

namespace ValteMex.Orion.NetFlow.Interfaces
{
    public enum AggregatedEntity { Applications = 0, Conversations = 1, Endpoints = 2 }

    public interface IAggregatedEntityDAL
    {

        int GetTopFlushingCountForEntity(string entityName);

        bool SetTopFlushingCountForEntity(string entityName, int value, bool logToEventLog);

        DateTime OldestEntityAge(AggregatedEntity entity);

        DateTime NewestEntityAge(AggregatedEntity entity);
    }
}
