/*
 * Declares a settings panel: it is initialized with a host that exposes the save button, sets up
 * its UI, stores its settings, and exposes icon, caption, redirect and help strings.
 */
using System.Web.UI;

namespace ValteMex.Netflow.Web.UI
{
    public interface INetFlowSettings
    {
        void StoreSettings();

        string Icon { get;}

        string Caption { get;}

        string Redirect { get;}

        string Help { get; }

        void SetUI();

        void Init(INetFlowSettingsHost host);
    }

    public interface INetFlowSettingsHost
    {
        Control SaveButton { get; }

    }
}
