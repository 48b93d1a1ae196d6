/*
 * This disposable source yields IP2Country records one ReadCountry call at a time.
 */
using System;

namespace ValteMex.Orion.NetFlow
{
	internal interface IIP2CountryReader : IDisposable
	{
		IP2Country ReadCountry();
	}
}
