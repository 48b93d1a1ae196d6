/*
 * Static helpers for WCF service code. They build a typed fault from an exception, hash a host
 * name into a Base64 string, and shut down a channel or host whatever state it is in.
 */
using System;
using System.Text;
using ValteMex.Logging;
using ValteMex.NPM.Common;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Diagnostics;

namespace ValteMex.NPM.BusinessLayer
{
	public class MessageUtilities
	{
		static readonly Log log = new Log();

		/// <summary>
		/// An NPMServiceException with an inner exception is unwrapped first. StackFrame(1) names
		/// the caller, so this must be called directly from the failing method. T must expose a
		/// public instance SetFaultDetails that takes the exception, since it is invoked by
		/// reflection before the fault is logged and wrapped.
		/// </summary>
		public static FaultException<T> NewFaultException<T>(Exception ex)
			where T : NPMFaultContract, new()
		{
			Exception raw = ex;

			//For a NPMServiceException with an inner exception, the inner exception is reported.
			if (ex is NPMServiceException && ex.InnerException != null)
				raw = ex.InnerException;

			//Get calling method name.
			StackFrame sf = new StackFrame(1);
			string method = sf.GetMethod().Name;

			//Create fault contract and call mathod for formating TException details, then new fault exception will be created.
			T fault = new T();
			Type faultType = fault.GetType();
			faultType.InvokeMember("SetFaultDetails", System.Reflection.BindingFlags.InvokeMethod |
				System.Reflection.BindingFlags.Instance |
				System.Reflection.BindingFlags.Public,
				null, fault, new object[] { raw });

			log.Error("Exception caught in method " + method, raw);
			return new FaultException<T>(
				fault,
				new FaultReason(method + " failed, check fault information.")
				);
		}

		/// <summary>
		/// Gives the Base64 form of the SHA-1 hash of the host's ASCII bytes. The 20 hash bytes
		/// always become 28 characters, and the same host always yields the same string.
		/// </summary>
		public static string GetPassword(string host)
		{
			return Convert.ToBase64String(HashAlgorithm.Create("SHA1").ComputeHash(Encoding.ASCII.GetBytes(host)));
		}

		/// <summary>
		/// A null object is ignored. Objects already closing, closed or faulted are aborted at
		/// once. Any other object gets a graceful Close, and Abort runs instead if that Close
		/// throws.
		/// </summary>
		public static void ShutdownCommunicationObject(ICommunicationObject communicationObject)
		{
			if (communicationObject == null) return;

			if (communicationObject.State == CommunicationState.Closing ||
				communicationObject.State == CommunicationState.Closed ||
				communicationObject.State == CommunicationState.Faulted)
			{
				communicationObject.Abort();
			}
			else
			{
				try { communicationObject.Close(); }
				catch { communicationObject.Abort(); }
			}
		}
	}
}
