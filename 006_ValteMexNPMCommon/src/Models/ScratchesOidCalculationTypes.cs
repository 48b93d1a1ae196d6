/*
 * Defines serializable data-contract models for a collection of VMScratch items keyed by Guid and
 * an id/name pair, plus exception types and a name/value parameter for a calculation engine. The
 * exceptions accept either a message or an inner exception whose message they reuse.
 */
using System;
using System.Runtime.Serialization;
namespace ValteMex.NPM.Common.Models
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "VMScratches", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class VMScratches : Collection<Guid, VMScratch>
    {
    }


    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "OidEnum", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class OidEnum : IGetIdentifier<string>
    {
        [DataMember(Name = "Id", Order = 1)]
        private string id;
        [NetworkObjectDisplay(Caption = "Id")]
        public string Id { get { return id; } set { id = value; } }

        /// <summary>
        /// Both data members share Order = 1, so DataContractSerializer sorts them by member name
        /// within that order.
        /// </summary>
        [DataMember(Name = "Name", Order = 1)]
        private string name = string.Empty;
        [NetworkObjectDisplay(Caption = "Name")]
        public string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// Read-only alias of the same id field; it has no DataMember, so it is not serialized.
        /// </summary>
        public string ID
        {
            get { return id; }
        }
    }
}
namespace ValteMex.NPM.Common
{
    public class CalculationEngineException : System.ApplicationException
    {
        public CalculationEngineException(string message) : base(message)
        {
        }

        /// <summary>
        /// innerException.Message is read before the base constructor runs, so a null argument
        /// throws NullReferenceException; the other two exception types do the same.
        /// </summary>
        public CalculationEngineException(Exception innerException) :
            base(innerException.Message, innerException)
        {
        }
    }

    public class InvalidParamaterValueException : System.ApplicationException
    {
        public InvalidParamaterValueException(string message) : base(message)
        {
        }

        public InvalidParamaterValueException(Exception innerException) :
            base(innerException.Message, innerException)
        {
        }
    }

    public class FunctionNotDefinedException : System.ApplicationException
    {
        public FunctionNotDefinedException(string message) : base(message)
        {
        }

        public FunctionNotDefinedException(Exception innerException) :
            base(innerException.Message, innerException)
        {
        }
    }

    public class ExpressionParameter
    {
        public string Name;
        public string Value;
        public ExpressionParameter(string name, object value)
        {
            Name = name;
            // Convert.ToString returns an empty string for null and formats IFormattable values
            // with the current culture, so 1.5 can become "1,5".
            Value = Convert.ToString(value);
        }
    }
}
