namespace ValteMex.JobEngine.Security {
    /// <summary>
    /// Contains URIs for credential types supported by JobEngine
    /// </summary>
    public static class CredentialTypeUri {
        /// <summary>
        ///  Empty / no credential
        /// </summary>
        public static string None = "http://www.valtemex.com/jobengine/2008/03/jobCredential#empty";

        /// <summary>
        /// X509 Certificate
        /// </summary>
        public static string Certificate = "http://www.valtemex.com/jobengine/2008/03/jobCredential#x509certificate";

        /// <summary>
        /// Username / password pair
        /// </summary>
        public static string UsernamePassword = "http://www.valtemex.com/jobengine/2008/03/jobCredential#usernamepassword";

        /// <summary>
        /// Windows clear text username/password/domain
        /// </summary>
        public static string Windows = "http://www.valtemex.com/jobengine/2008/03/jobCredential#windows";
    }
}
