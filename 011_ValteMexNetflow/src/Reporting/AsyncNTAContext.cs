/*
 * Immutable pairing of a reporting TimePeriod with a progressive flag; the one-argument
 * constructor leaves the flag false.
 */
using System;
namespace ValteMex.Netflow.Reporting {
	public class AsyncNTAContext : IAsyncNTAContext {
		TimePeriod _period;
		Boolean _progressive;
		public AsyncNTAContext(TimePeriod period) { _period = period; _progressive = false; }
		public AsyncNTAContext(TimePeriod period, Boolean progressive) { _period = period; _progressive = progressive; }
		public TimePeriod Period { get { return _period; } }
		public Boolean Progressive { get { return _progressive; } }
	}
}
