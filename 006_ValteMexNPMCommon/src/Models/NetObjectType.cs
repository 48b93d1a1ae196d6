using System;
using System.Xml.Serialization;

namespace ValteMex.NPM.Common.Models
{
	/// <summary>
	/// Describes a type of net object and where it is stored.
	/// </summary>
	public class NetObjectType
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NetObjectType"/> class.
		/// </summary>
		public NetObjectType()
		{
		}

		private string _name;
		[XmlAttribute("Name")]
		public string Name
		{
			get { return _name; }
			// Environment variable references such as %SystemRoot% are expanded once, on
			// assignment, so the getter returns the expanded text and never the raw attribute. A
			// null value throws ArgumentNullException.
			set { _name = Environment.ExpandEnvironmentVariables(value); }
		}

		private string _table;
		[XmlAttribute("Table")]
		public string Table
		{
			get { return _table; }
			// Same expansion rule as Name; it applies to all five attributes.
			set { _table = Environment.ExpandEnvironmentVariables(value); }
		}

		private string _prefix;
		[XmlAttribute("Prefix")]
		public string Prefix
		{
			get { return _prefix; }
			set { _prefix = Environment.ExpandEnvironmentVariables(value); }
		}

		private string _idField;
		[XmlAttribute("IDField")]
		public string IDField
		{
			get { return _idField; }
			set { _idField = Environment.ExpandEnvironmentVariables(value); }
		}

		private string _nameField;
		[XmlAttribute("NameField")]
		public string NameField
		{
			get { return _nameField; }
			set { _nameField = Environment.ExpandEnvironmentVariables(value); }
		}
	}
}
