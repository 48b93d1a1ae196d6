/*
 * Holds a time unit's ID, name and length in seconds as a serializable data contract. GetAbbv
 * turns the name into a short label, and the static GetSeconds maps a fixed unit ID to seconds
 * without needing an instance.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common.Models
{
	/// <summary>
	/// A unit of time and its length in seconds.
	/// </summary>
	[Serializable]
	[DataContract(Name="TimeUnit", Namespace = "http://schemas.valtemex.com/2008/NPM")]
	public class TimeUnit : IGetIdentifier<int>
	{
		[DataMember(Name = "TimeUnitID", Order = 1)]
		private int _timeUnitID;
		public int ID { get { return _timeUnitID; } set { _timeUnitID = value; } }

		[DataMember(Name = "Name", Order = 1)]
		private string _name;
		public string Name { get { return _name; } set { _name = value; } }

		[DataMember(Name = "Seconds", Order = 1)]
		private double _seconds = 0.0;
		public double Seconds { get { return _seconds; } set { _seconds = value; } }

		/// <summary>
		/// The label is the lowercased first letter, plus "s" when "second" appears after the first
		/// character. For example, "Minutes" gives "m" and "Milliseconds" gives "ms", but "Seconds"
		/// gives "s". An empty name throws on _name[0].
		/// </summary>
		public string GetAbbv()
		{
			string abbv = _name[0].ToString().ToLower();
			// handle mili case
			if( _name.IndexOf("second", 1, StringComparison.InvariantCultureIgnoreCase) != -1 &&
				string.Compare(_name.ToLower(), "second", true) != 0 ) // Second != mili
				abbv = abbv + "s";
			return abbv;
		}

		/// <summary>
		/// For example, ID 6 is a month of 365.25/12 days, which is 2629800 seconds. Any ID outside
		/// 1 to 10 falls back to 1.0, the same as ID 1.
		/// </summary>
		public static double GetSeconds(int id)
		{
			switch(id)
			{
				case 1: return 1.0;
				case 2: return 60.0;
				case 3: return 60.0*60.0;
				case 4: return 60.0*60.0*24.0;
				case 5: return 60.0*60.0*24.0*7;
				case 6: return 60.0*60.0*24.0*365.25/12;
				case 7: return 60.0*60.0*24.0*365.25;
				case 8: return 1.0/10.0; // deci
				case 9: return 1.0/100.0; // centi
				case 10: return 1.0/1000.0; // mili
			}
			return 1.0;
		}
	}
}
