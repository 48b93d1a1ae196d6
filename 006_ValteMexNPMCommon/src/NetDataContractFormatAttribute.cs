/*
 * An operation behaviour applied as a method attribute. On both the client and the dispatch side
 * it swaps the operation's DataContractSerializerOperationBehavior for a private subclass. That
 * subclass's CreateSerializer overloads return a NetDataContractSerializer built from the element
 * name and namespace alone. Only the apply methods do any work.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace ValteMex.NPM.Common
{
    /// <summary>
    /// Operation behaviour that serializes the operation's messages with the NetDataContractSerializer
    /// (CLR types on the wire) on the client and on the service side. Mono 6.8 adds no
    /// DataContractSerializerOperationBehavior to an operation, so there nothing is replaced and the
    /// DataContractSerializer stays.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NetDataContractFormatAttribute : Attribute, IOperationBehavior
    {
        /// <summary>
        /// No binding parameters and no validation are needed; the serializer swap happens in the
        /// two apply methods.
        /// </summary>
        public void AddBindingParameters(OperationDescription description, BindingParameterCollection parameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription description, ClientOperation proxy)
        {
            ReplaceSerializerBehavior(description);
        }

        public void ApplyDispatchBehavior(OperationDescription description, DispatchOperation dispatch)
        {
            ReplaceSerializerBehavior(description);
        }

        public void Validate(OperationDescription description)
        {
        }

        private static void ReplaceSerializerBehavior(OperationDescription description)
        {
            DataContractSerializerOperationBehavior behavior = description.Behaviors.Find<DataContractSerializerOperationBehavior>();
            // Skipping a behaviour that is already the subclass makes a second call harmless, for
            // example when one description is applied on both the client and the dispatch side.
            if (behavior != null && !(behavior is NetDataContractSerializerOperationBehavior))
            {
                description.Behaviors.Remove(behavior);
                // The replacement is built from the same description, so the base class sees the
                // same operation.
                description.Behaviors.Add(new NetDataContractSerializerOperationBehavior(description));
            }
        }

        private sealed class NetDataContractSerializerOperationBehavior : DataContractSerializerOperationBehavior
        {
            public NetDataContractSerializerOperationBehavior(OperationDescription description) : base(description)
            {
            }

            public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
            {
                // The type and known types are not passed on, because the
                // NetDataContractSerializer writes the CLR type into the payload and reads it back
                // from there.
                return new NetDataContractSerializer(name, ns);
            }

            public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
            {
                return new NetDataContractSerializer(name, ns);
            }
        }
    }
}
