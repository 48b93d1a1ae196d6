using System;
using System.Runtime.Serialization;

using ValteMex.Orion.Common;

namespace ValteMex.NPM.Common
{
	/// <summary>
	/// Base class for all Engine specific license errors.
	/// </summary>
	public class LicenseException : SWException
	{
		/// <summary>
		/// Message text describing that the precise number of allowed  elements
		/// was exceeded.
		/// </summary>
		private const string ElementCountExceededMsg = "This release of Orion Network Performance Monitor is limited to monitoring no more than {0} network elements.\r\nYou will need to upgrade to the next release in order to monitor more network elements.";

		/// <summary>
		/// Creates a default license exception.
		/// </summary>
		public LicenseException()
		{
		}

		/// <summary>
		/// Creates a license exception with a custom message.
		/// </summary>
		/// <param name="exceptionMessage">The message of the exception.</param>
		public LicenseException(string exceptionMessage)
			: base(exceptionMessage)
		{
		}

		/// <summary>
		/// Creates a license exception with a custom message and inner exception.
		/// </summary>
		/// <param name="exceptionMessage">The message of the exception.</param>
		/// <param name="innerException">Exception that caused this exception.</param>
		public LicenseException(string exceptionMessage, Exception innerException)
			: base(exceptionMessage, innerException)
		{
		}

		/// <summary>
		/// Creates a license exception containing the proper message about
		/// maximum number of supported network elements.
		/// </summary>
		/// <param name="maxElements">Maximum number of elements.</param>
		/// <returns>New instance of the license exception.</returns>
		public static LicenseException FromElementsExceeded(
			int maxElements)
		{
			// The limit fills the {0} placeholder, so 250 gives "...no more than 250 network
			// elements." followed by the upgrade sentence on a second line, because the text
			// embeds \r\n. String.Format uses the current culture, and a plain int prints without
			// group separators. The value is not range-checked, so zero or a negative number
			// appears in the message as given.
			return new LicenseException(
				String.Format(ElementCountExceededMsg, maxElements));
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		protected LicenseException(SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}
	}
}
