namespace ValteMex.Orion.NetFlow.Properties {

    internal sealed partial class Settings {

        /// <summary>The address the receiver listens on (this machine's loopback unless set).</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string ListenAddress {
            get {
                return ((string)(this["ListenAddress"]));
            }
        }
    }
}
