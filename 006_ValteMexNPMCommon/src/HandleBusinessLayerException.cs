using System;

namespace ValteMex.NPM.Common
{
    /// <summary>
    /// Called by NPMBusinessLayerProxy with the exception of a failed call before it is rethrown.
    /// </summary>
    public delegate void HandleBusinessLayerException(Exception ex);
}
