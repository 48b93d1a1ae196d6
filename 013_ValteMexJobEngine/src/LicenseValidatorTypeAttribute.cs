namespace ValteMex.JobEngine
{
    using System;

    /// <summary>
    /// Specifies the type, that should be used to validate, if the license is valid. The type doesn't need to be public. If valid, it has allow the job engine to perform the tasks.
    /// The type should implement the <see cref="T:ValteMex.JobEngine.ILicenseValidator"/> interface.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class LicenseValidatorTypeAttribute : Attribute
    {
        /// <summary>
        /// Starts as an empty string so TypeName is never null unless the setter is later given
        /// null; the constructor rejects null but the setter does not.
        /// </summary>
        private string typeName = string.Empty;

        /// <summary>
        /// Creates a new instance of the attribute.
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        public LicenseValidatorTypeAttribute(string typeName)
        {
            // Only null is rejected here; an empty or whitespace type name is accepted and stored
            // as given.
            if (null == typeName)
            {
                throw new ArgumentNullException("typeName");
            }

            this.typeName = typeName;
        }

        /// <summary>
        /// Gets or sets the validator type name.
        /// </summary>
        public string TypeName
        {
            get { return this.typeName; }
            set { this.typeName = value; }
        }
    }
}
