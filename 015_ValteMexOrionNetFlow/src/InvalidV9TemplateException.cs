/*
 * Defines an internal exception that only passes a message to Exception.
 */
using System;

namespace ValteMex.Orion.NetFlow {
	internal class InvalidV9TemplateException : Exception {
		public InvalidV9TemplateException(string message) : base(message) { }
	}
}
