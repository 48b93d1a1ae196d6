using System;

namespace ValteMex.NPM.Common.Models
{
    /// <summary>
    /// Defines the display properties of NetPerfMon business objects
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class NetworkObjectDisplayAttribute : System.Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkObjectDisplayAttribute"/> class
        /// </summary>
        public NetworkObjectDisplayAttribute()
        {
        }

		private string _caption;
        /// <summary>
        /// Gets/Sets Caption text
        /// </summary>
        public string Caption
        {
            get { return this._caption; }
			set
			{
				// Null and empty are both rejected. For a usage such as Caption = "", the
				// exception appears when reflection instantiates the attribute, not at compile
				// time.
				if (string.IsNullOrEmpty(value))
				{
					throw new ArgumentNullException("Caption");
				}
				this._caption = value;
			}
        }

        private IFormatProvider _formatProvider;
        /// <summary>
        /// Gets/Sets the format provider.
        /// </summary>
        public IFormatProvider FormatProvider
        {
            get { return this._formatProvider; }
            // Null is allowed and is the default; unlike Caption, nothing is checked here.
            set { this._formatProvider = value; }
        }
    }
}
