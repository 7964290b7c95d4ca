namespace SEERSync.com.garlarel.www
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SEERSyncSoap", Namespace="http://www.garlarel.com/")]
    public partial class SEERSync : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public SEERSync() {
            this.Url = global::System.Configuration.ConfigurationManager.AppSettings["SEERSync_com_garlarel_www_SEERSync"];
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garlarel.com/ProcessRecord", RequestNamespace="http://www.garlarel.com/", ResponseNamespace="http://www.garlarel.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ProcessRecord(string entryid, string email, string hashvalue, string customername, string address1, string address2, string customerid, string country, string comments, string meterserialno, string meterage, string meterrevenue, string metertypeid, string metermanufacturerid, string metersizeid, string metermaintenancehistory, string metervolumeusage, string meterpredictedaccuracy, string meterpotentialgain, string meternetgain, string replacementmetercost, string replacementstrainercost, string replacementinstallationcost, string replacementtestrepaircost, string importedmetersize, string importedmetertype, string version) {
            object[] results = this.Invoke("ProcessRecord", new object[] {entryid, email, hashvalue, customername, address1, address2, customerid, country, comments, meterserialno, meterage, meterrevenue, metertypeid, metermanufacturerid, metersizeid, metermaintenancehistory, metervolumeusage, meterpredictedaccuracy, meterpotentialgain, meternetgain, replacementmetercost, replacementstrainercost, replacementinstallationcost, replacementtestrepaircost, importedmetersize, importedmetertype, version});
            return ((string)(results[0]));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void HelloWorldCompletedEventHandler(object sender, HelloWorldCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void ProcessRecordCompletedEventHandler(object sender, ProcessRecordCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class HelloWorldCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal HelloWorldCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ProcessRecordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ProcessRecordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
