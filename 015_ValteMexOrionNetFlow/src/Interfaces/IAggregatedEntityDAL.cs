using System;

namespace ValteMex.Orion.NetFlow.Interfaces
{
	public enum AggregatedEntity {
		Applications,
		Conversations,
		Endpoints
	}

	/// <summary>
	/// Summary description for DAL.
	/// </summary>
	public interface IAggregatedEntityDAL {

		/// <summary>
		/// Entities are identified by name here, not by the AggregatedEntity enum.
		/// </summary>
		int GetTopFlushingCountForEntity(string entityName);

		/// <summary>
		/// Returns false when the value was not stored; logToEventLog also records the change in
		/// the event log.
		/// </summary>
		bool SetTopFlushingCountForEntity(string entityName, int value, bool logToEventLog);

		/// <summary>
		/// to get info about the agregated table accuraci
		/// </summary>
		DateTime OldestEntityAge(AggregatedEntity entity);

		/// <summary>
		/// to get info about the agregated table accuraci
		/// </summary>
		DateTime NewestEntityAge(AggregatedEntity entity);
	}
}
