/*
 * Carries the proxy and network-credential settings as fields behind plain get/set properties,
 * with no logic or checks of its own. Each string starts as "" and each flag as false, so a new
 * instance has no proxy host or port, no credentials and OptionExist false until a caller fills it
 * in.
 */
using System;

namespace SEERSync
{
    /// <summary>
    /// The proxy and network-credential settings row of the local database.
    /// </summary>
    public class Options
    {
        private string m_Country = "";
        private bool m_UseDefaultProxySettings = false;
        private string m_WebProxyHost = "";
        /// <summary>
        /// The port is kept as text, as in the test row that stores '40000'.
        /// </summary>
        private string m_WebProxyPort = "";
        private bool m_UseDefaultNetworkCrendentials = false;
        private string m_NWCUserName = "";
        private string m_NWCPassword = "";
        private string m_NWCDomain = "";
        private bool m_OptionExist = false;

        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }
        public bool UseDefaultProxySettings
        {
            get { return m_UseDefaultProxySettings; }
            set { m_UseDefaultProxySettings = value; }
        }
        public string WebProxyHost
        {
            get { return m_WebProxyHost; }
            set { m_WebProxyHost = value; }
        }
        public string WebProxyPort
        {
            get { return m_WebProxyPort; }
            set { m_WebProxyPort = value; }
        }
        public bool UseDefaultNetworkCrendentials
        {
            get { return m_UseDefaultNetworkCrendentials; }
            set { m_UseDefaultNetworkCrendentials = value; }
        }
        public string NWCUserName
        {
            get { return m_NWCUserName; }
            set { m_NWCUserName = value; }
        }
        public string NWCPassword
        {
            get { return m_NWCPassword; }
            set { m_NWCPassword = value; }
        }
        public string NWCDomain
        {
            get { return m_NWCDomain; }
            set { m_NWCDomain = value; }
        }
        public bool OptionExist
        {
            get { return m_OptionExist; }
            set { m_OptionExist = value; }
        }
    }
}
