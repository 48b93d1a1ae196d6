// ReSharper disable ConvertToConstant.Local
namespace ValteMex.NPM.Common
{
	public static class Strings
	{
	    // ReSharper disable InconsistentNaming
		public const string NPMServiceNamespace = "http://schemas.valtemex.example/2008/NPM";
        // ReSharper restore InconsistentNaming
	}
}
