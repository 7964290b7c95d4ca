/*
 * Sends one meter entry to a remote web service and records whether the service accepted it. The
 * values arrive as strings through the long constructor and are stored in fields. PostExport then
 * loads proxy and credential settings through OptionsSQLCEDataProvider, applies them to the
 * service proxy, calls ProcessRecord with the fields, and reads the rtnStatus and rtnMessage
 * elements from the returned text with GetElement. The outcome is left in m_blnSucceded and
 * m_strErrorDesc, which Succeded and ErrorDescription expose, so those are meaningful only after
 * PostExport has run. PostExport does not throw: any exception becomes a Fail result with its
 * message stored.
 */
using System;
using System.Net;
using SEERSync.Data;

namespace SEERSync
{
    /// <summary>
    /// One instance holds one entry; PostExport may be called again, and each call clears the
    /// previous error text and overwrites the success flag.
    /// </summary>
    public class DataExport
    {
        /// <summary>
        /// Unlike the other fields this one has no initializer, so it stays null when the
        /// parameterless constructor is used and is sent to the service as null.
        /// </summary>
        String m_strMeterSerialNo;
        String m_strEntryID = "";
        String m_strEmail = "";
        String m_strCustomerName = "";
        String m_strAddress1 = "";
        String m_strAddress2 = "";
        String m_strCustomerID = "";
        String m_strCountry = "";
        String m_strComments = "";
        /// <summary>
        /// Numeric values are kept as text and passed to the service unchanged, with no parsing;
        /// fields that start as "0" are sent as "0" rather than empty when never set.
        /// </summary>
        String m_strMeterAge = "0";
        String m_strMeterRevenue = "0";
        String m_strMeterTypeID = "";
        String m_strMeterManufacturerID = "";
        String m_strMeterSizeID = "";
        String m_strMeterMaintenanceHistory = "";
        String m_strMeterVolumeUsage = "";
        String m_strMeterPredictedAccuracy = "0";
        String m_strMeterPotentialGain = "0";
        String m_strMeterNetGain = "0";
        String m_strReplacementMeterCost = "0";
        String m_strReplacementStrainerCost = "0";
        String m_strReplacementInstallationCost = "0";
        String m_strReplacementTestRepairCost = "0";
        String m_strImportedMeterSize = "";
        String m_strImportedMeterType = "";
        String m_strVersion = "";
        String m_strHashValue = "";
        /// <summary>
        /// Set by PostExport: true when the service accepted the entry.
        /// </summary>
        Boolean m_blnSucceded = false;
        /// <summary>
        /// Cleared at the start of each PostExport, then filled with rtnMessage, a composed
        /// unknown-status message, or an exception message whenever the call does not end in
        /// Success.
        /// </summary>
        String m_strErrorDesc = "";
        String m_strProcessorSN = "";

        /// <summary>
        /// PostExport starts from Fail, so any path that does not reach the ACK case ends as Fail.
        /// </summary>
        public enum ExportStatus
        {
            Success = 1,
            Fail = 2,
        };

        public DataExport()
        {
        }

        /// <summary>
        /// Arguments are positional and all strings, so swapping two of them still compiles; the
        /// numeric ones are stored as given, with no check that they parse.
        /// </summary>
        public DataExport( string entryid, string email, string customername, string address1, string address2, 
            string customerid, string country, string comments, string meterserialno, string meterage, string meterrevenue,
            string metertypeid, string metermanufacturerid, string metersizeid, string metermaintenancehistory,
            string metervolumeusage, string meterpredictedaccuracy, string meterpotentialgain, string meternetgain,
            string replacementmetercost, string replacementmeterstrainercost, string replacementmeterinstallationcost,
            string replacementmetertestrepaircost, string importedmetersize, string importedmetertype, string version, string hashvalue)
        {
            m_strEntryID = entryid;
            m_strEmail = email;
            m_strCustomerName = customername;
            m_strAddress1 = address1;
            m_strAddress2 = address2;
            m_strCustomerID = customerid;
            m_strCountry = country;
            m_strComments = comments;
            m_strMeterSerialNo = meterserialno;
            m_strMeterAge = meterage;
            m_strMeterRevenue = meterrevenue;
            m_strMeterTypeID = metertypeid;
            m_strMeterManufacturerID = metermanufacturerid;
            m_strMeterSizeID = metersizeid;
            m_strMeterMaintenanceHistory = metermaintenancehistory;
            m_strMeterVolumeUsage = metervolumeusage;
            m_strMeterPredictedAccuracy = meterpredictedaccuracy;
            m_strMeterPotentialGain = meterpotentialgain;
            m_strMeterNetGain = meternetgain;
            m_strReplacementMeterCost = replacementmetercost;
            m_strReplacementStrainerCost = replacementmeterstrainercost;
            m_strReplacementInstallationCost = replacementmeterinstallationcost;
            m_strReplacementTestRepairCost = replacementmetertestrepaircost;
            m_strImportedMeterSize = importedmetersize;
            m_strImportedMeterType = importedmetertype;
            m_strVersion = version;
            m_strHashValue = hashvalue;
        }

        /// <summary>
        /// Returns the text between the first &lt;strElement&gt; and first &lt;/strElement&gt;, or
        /// "" if either tag is absent. For "&lt;rtnStatus&gt;ACK&lt;/rtnStatus&gt;" with element
        /// "rtnStatus" the start is 0+9+2=11 and the length 14-1-(0+9+1)=3, the close index minus
        /// the open index minus the element length minus 2, giving "ACK". Tags with attributes or
        /// namespaces are not matched.
        /// </summary>
        private string GetElement(string strValue, string strElement)
        {
            String strReturn = "";

            try
            {
                // A null strValue throws here, and the catch turns that into a plain Exception
                // whose message is the full ToString text of the original.
                if( strValue.IndexOf("<" + strElement + ">") != -1)
                {
                    if (strValue.IndexOf("</" + strElement + ">") != -1)
                    {
                        strReturn = strValue.Substring(strValue.IndexOf("<" + strElement + ">") + strElement.Length + 2, strValue.IndexOf("</" + strElement + ">") - 1 - (strValue.IndexOf("<" + strElement + ">") + strElement.Length + 1)); 
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }

            return strReturn;
        }

        /// <summary>
        /// Returns Success only when rtnStatus reads ACK, ignoring case and surrounding whitespace;
        /// every other outcome, including exceptions from option loading, proxy setup or the
        /// service call, returns Fail with ErrorDescription set.
        /// </summary>
        public ExportStatus PostExport()
        {
            String strReturn = "";
            String strXMLReturn = "";
            String strMessageReturn = "";
            ExportStatus eReturn = ExportStatus.Fail;
            com.garlarel.www.SEERSync wsSEERSync = null;
            Options oOptions = null;
            WebProxy wpWebProxy = null;
            NetworkCredential ncNetworkCrendentials = null;
            
            try
            {
                m_strErrorDesc = "";
                wsSEERSync = new com.garlarel.www.SEERSync();

                // Check to see if any proxy or network credentials have been entered
                oOptions = Data.OptionsSQLCEDataProvider.GetOptions();

                // An explicit proxy is built only when a host is given and default proxy settings
                // are off; with the flag on, the host is ignored and the default proxy is used
                // instead.
                if( !String.IsNullOrEmpty(oOptions.WebProxyHost) && !oOptions.UseDefaultProxySettings)
                {
                    String Host = oOptions.WebProxyHost;
                    int Port;
                    if( String.IsNullOrEmpty(oOptions.WebProxyPort))
                    {
                        // A blank port falls back to 80, so a host with port "" gives
                        // WebProxy(host, 80).
                        Port = 80;
                    }
                    else
                    {
                        // Ports go to 65535; larger or non-numeric values throw and the export
                        // fails.
                        Port = Convert.ToUInt16(oOptions.WebProxyPort);
                    }

                    wpWebProxy = new WebProxy(Host, Port);
                    wsSEERSync.Proxy = wpWebProxy;
                }

                // If we specified to use the user's default proxy settings
                if (oOptions.UseDefaultProxySettings)
                {
                    wsSEERSync.Proxy = WebRequest.DefaultWebProxy;
                }

                // if we have user/network credentials then let's add them to the proxy built above,
                // or else to the web service
                if( !String.IsNullOrEmpty(oOptions.NWCUserName) && !oOptions.UseDefaultNetworkCrendentials)
                {
                    // Explicit credentials apply only when a user name is given and default
                    // credentials are off. Example: host and user set, both flags off, so the
                    // credentials go on the new WebProxy and the service's own Credentials stay
                    // untouched; with no host, or with default proxy settings on, wpWebProxy is
                    // null and they go on the service instead.
                    ncNetworkCrendentials = new NetworkCredential(oOptions.NWCUserName, 
                                                                  oOptions.NWCPassword,
                                                                  oOptions.NWCDomain);

                    if (wpWebProxy != null) wpWebProxy.Credentials = ncNetworkCrendentials;
                    else wsSEERSync.Credentials = ncNetworkCrendentials;
                }

                // If we specified to use the user's default network credentials
                if (oOptions.UseDefaultNetworkCrendentials)
                {
                    // With this flag on, the explicit branch above was skipped, so these default
                    // credentials are the only ones set, and they go on the service, not on a
                    // proxy.
                    wsSEERSync.Credentials = CredentialCache.DefaultCredentials;
                }

                // The argument order differs from the constructor's: the hash value goes third,
                // right after the email, and the order must match the service method's parameters
                // because they are positional.
                strReturn = wsSEERSync.ProcessRecord( m_strEntryID, 
                                                         m_strEmail,
                                                         m_strHashValue,
                                                         m_strCustomerName,
                                                         m_strAddress1,
                                                         m_strAddress2,
                                                         m_strCustomerID,
                                                         m_strCountry,
                                                         m_strComments,
                                                         m_strMeterSerialNo,
                                                         m_strMeterAge,
                                                         m_strMeterRevenue,
                                                         m_strMeterTypeID,
                                                         m_strMeterManufacturerID,
                                                         m_strMeterSizeID,
                                                         m_strMeterMaintenanceHistory,
                                                         m_strMeterVolumeUsage,
                                                         m_strMeterPredictedAccuracy,
                                                         m_strMeterPotentialGain,
                                                         m_strMeterNetGain,
                                                         m_strReplacementMeterCost,
                                                         m_strReplacementStrainerCost,
                                                         m_strReplacementInstallationCost,
                                                         m_strReplacementTestRepairCost,
                                                         m_strImportedMeterSize,
                                                         m_strImportedMeterType,
                                                         m_strVersion);

                // A missing tag yields "" from GetElement, which then falls to the default case
                // below.
                strXMLReturn = GetElement(strReturn, "rtnStatus");
                strMessageReturn = GetElement(strReturn, "rtnMessage");
                // Trim and ToUpper make " ack " and "Ack" count as ACK. NACK and FAIL lead to the
                // same result, and both store rtnMessage as the error text.
                switch (strXMLReturn.Trim().ToUpper())
                {
                    case "ACK" : eReturn = ExportStatus.Success;
                        break;
                    case "NACK": eReturn = ExportStatus.Fail;
                                 m_strErrorDesc = strMessageReturn;
                        break;
                    case "FAIL": eReturn = ExportStatus.Fail;
                                 m_strErrorDesc = strMessageReturn;
                        break;
                    default: eReturn = ExportStatus.Fail;
                             // With no rtnStatus tag, the message reads "Unknown return message. ,
                             // Return message: " followed by whatever rtnMessage held.
                             m_strErrorDesc = "Unknown return message. " + strXMLReturn.Trim().ToUpper() + ", Return message: " + strMessageReturn;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown; eReturn keeps its initial Fail value and only the
                // exception's message is kept.
                m_strErrorDesc = ex.Message.ToString();
            }
            finally
            {
                if (wsSEERSync != null) wsSEERSync = null;
                if (oOptions != null) oOptions = null;
                if (wpWebProxy != null) wpWebProxy = null;
                if (ncNetworkCrendentials != null) ncNetworkCrendentials = null;
            }

            // Runs after both the normal path and the exception path, so Succeded reflects the
            // latest call.
            m_blnSucceded = (eReturn == ExportStatus.Success);
            return eReturn;
        }

        public Boolean Succeded
        {
            get { return m_blnSucceded; }
        }

        public string ErrorDescription
        {
            get { return m_strErrorDesc; }
        }
    }
}
