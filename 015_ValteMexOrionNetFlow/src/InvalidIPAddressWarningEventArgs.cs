/*
 * Event data that carries one flow record, set at construction and read-only afterwards.
 */
using System;

namespace ValteMex.Orion.NetFlow
{
	class InvalidIPAddressWarningEventArgs : EventArgs
	{
		private readonly IFlowPDU _flowPDU;
		public IFlowPDU FlowPDU
		{
			get { return _flowPDU; }
		}

        public InvalidIPAddressWarningEventArgs(IFlowPDU flowPDU)
		{
			_flowPDU = flowPDU;
		}
	}
}
