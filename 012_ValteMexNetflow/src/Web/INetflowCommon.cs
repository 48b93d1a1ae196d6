/*
 * Declares two providers that combine INetflowObjectProvider and INodeProvider; one exposes a
 * NetflowAS and the other a NetflowASConv.
 */
using ValteMex.Orion.NPM.Web;

namespace ValteMex.Netflow.Web
{
    public interface INetflowASProvider : INetflowObjectProvider, INodeProvider
    {
        NetflowAS NetflowAS { get; }
    }

    public interface INetflowASConvProvider : INetflowObjectProvider, INodeProvider
    {
        NetflowASConv NetflowASConv { get; }
    }

}
