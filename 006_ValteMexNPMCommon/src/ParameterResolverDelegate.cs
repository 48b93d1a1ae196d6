/*
 * Resolves a parameter by its name to an untyped object value.
 */
namespace ValteMex.NPM.Common
{
	public delegate object ParameterResolverDelegate(string name);
}
