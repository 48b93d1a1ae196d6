/*
 * Declares two event argument types that carry no data beyond EventArgs.
 */
using System;

namespace ValteMex.Netflow.Web.DNS
{
    public class CacheBlockDropBlockEventArgs : EventArgs
    {}

	public class CacheBlockNewItemEventArgs : EventArgs
	{}
}
