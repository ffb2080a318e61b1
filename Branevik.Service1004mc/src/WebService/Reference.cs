namespace Branevik.Service1004mc.WebService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://1004mc.branevik.com/")]
    public partial class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetMlsDirectoryStatesListingOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMlsDirectoryListingOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateMarketConditionReportOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public Service() {
            this.Url = global::Branevik.Service1004mc.Properties.Settings.Default.Branevik_Service1004mc_WebService_Service;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event GetMlsDirectoryStatesListingCompletedEventHandler GetMlsDirectoryStatesListingCompleted;
        
        public event GetMlsDirectoryListingCompletedEventHandler GetMlsDirectoryListingCompleted;
        
        public event CreateMarketConditionReportCompletedEventHandler CreateMarketConditionReportCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://1004mc.branevik.com/GetMlsDirectoryStatesListing", RequestNamespace="http://1004mc.branevik.com/", ResponseNamespace="http://1004mc.branevik.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetMlsDirectoryStatesListingResult GetMlsDirectoryStatesListing(string userName, string sha1Password) {
            object[] results = this.Invoke("GetMlsDirectoryStatesListing", new object[] {
                        userName,
                        sha1Password});
            return ((GetMlsDirectoryStatesListingResult)(results[0]));
        }
        
        public void GetMlsDirectoryStatesListingAsync(string userName, string sha1Password) {
            this.GetMlsDirectoryStatesListingAsync(userName, sha1Password, null);
        }
        
        public void GetMlsDirectoryStatesListingAsync(string userName, string sha1Password, object userState) {
            if ((this.GetMlsDirectoryStatesListingOperationCompleted == null)) {
                this.GetMlsDirectoryStatesListingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMlsDirectoryStatesListingOperationCompleted);
            }
            this.InvokeAsync("GetMlsDirectoryStatesListing", new object[] {
                        userName,
                        sha1Password}, this.GetMlsDirectoryStatesListingOperationCompleted, userState);
        }
        
        private void OnGetMlsDirectoryStatesListingOperationCompleted(object arg) {
            if ((this.GetMlsDirectoryStatesListingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMlsDirectoryStatesListingCompleted(this, new GetMlsDirectoryStatesListingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://1004mc.branevik.com/GetMlsDirectoryListing", RequestNamespace="http://1004mc.branevik.com/", ResponseNamespace="http://1004mc.branevik.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetMlsDirectoryListingResult GetMlsDirectoryListing(string userName, string sha1Password, string state) {
            object[] results = this.Invoke("GetMlsDirectoryListing", new object[] {
                        userName,
                        sha1Password,
                        state});
            return ((GetMlsDirectoryListingResult)(results[0]));
        }
        
        public void GetMlsDirectoryListingAsync(string userName, string sha1Password, string state) {
            this.GetMlsDirectoryListingAsync(userName, sha1Password, state, null);
        }
        
        public void GetMlsDirectoryListingAsync(string userName, string sha1Password, string state, object userState) {
            if ((this.GetMlsDirectoryListingOperationCompleted == null)) {
                this.GetMlsDirectoryListingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMlsDirectoryListingOperationCompleted);
            }
            this.InvokeAsync("GetMlsDirectoryListing", new object[] {
                        userName,
                        sha1Password,
                        state}, this.GetMlsDirectoryListingOperationCompleted, userState);
        }
        
        private void OnGetMlsDirectoryListingOperationCompleted(object arg) {
            if ((this.GetMlsDirectoryListingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMlsDirectoryListingCompleted(this, new GetMlsDirectoryListingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://1004mc.branevik.com/CreateMarketConditionReport", RequestNamespace="http://1004mc.branevik.com/", ResponseNamespace="http://1004mc.branevik.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CreateMarketConditionReportResult CreateMarketConditionReport(string userName, string sha1Password, string mcLookupMlsName, bool mcLookupPendingSaleFlag, string base64MlsRawData, string base64MlsCondoRawData, string base64MlsTranslatedData, System.DateTime mcLookupDateOfAnalysis) {
            object[] results = this.Invoke("CreateMarketConditionReport", new object[] {
                        userName,
                        sha1Password,
                        mcLookupMlsName,
                        mcLookupPendingSaleFlag,
                        base64MlsRawData,
                        base64MlsCondoRawData,
                        base64MlsTranslatedData,
                        mcLookupDateOfAnalysis});
            return ((CreateMarketConditionReportResult)(results[0]));
        }
        
        public void CreateMarketConditionReportAsync(string userName, string sha1Password, string mcLookupMlsName, bool mcLookupPendingSaleFlag, string base64MlsRawData, string base64MlsCondoRawData, string base64MlsTranslatedData, System.DateTime mcLookupDateOfAnalysis) {
            this.CreateMarketConditionReportAsync(userName, sha1Password, mcLookupMlsName, mcLookupPendingSaleFlag, base64MlsRawData, base64MlsCondoRawData, base64MlsTranslatedData, mcLookupDateOfAnalysis, null);
        }
        
        public void CreateMarketConditionReportAsync(string userName, string sha1Password, string mcLookupMlsName, bool mcLookupPendingSaleFlag, string base64MlsRawData, string base64MlsCondoRawData, string base64MlsTranslatedData, System.DateTime mcLookupDateOfAnalysis, object userState) {
            if ((this.CreateMarketConditionReportOperationCompleted == null)) {
                this.CreateMarketConditionReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateMarketConditionReportOperationCompleted);
            }
            this.InvokeAsync("CreateMarketConditionReport", new object[] {
                        userName,
                        sha1Password,
                        mcLookupMlsName,
                        mcLookupPendingSaleFlag,
                        base64MlsRawData,
                        base64MlsCondoRawData,
                        base64MlsTranslatedData,
                        mcLookupDateOfAnalysis}, this.CreateMarketConditionReportOperationCompleted, userState);
        }
        
        private void OnCreateMarketConditionReportOperationCompleted(object arg) {
            if ((this.CreateMarketConditionReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateMarketConditionReportCompleted(this, new CreateMarketConditionReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class GetMlsDirectoryStatesListingResult {
        
        private LoginResult loginField;
        
        private string[] mlsStatesField;
        
        public LoginResult Login {
            get {
                return this.loginField;
            }
            set {
                this.loginField = value;
            }
        }
        
        public string[] MlsStates {
            get {
                return this.mlsStatesField;
            }
            set {
                this.mlsStatesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class LoginResult {
        
        private int lookupsRemainingField;
        
        private System.DateTime expireDateField;
        
        private string errorMessageField;
        
        public int LookupsRemaining {
            get {
                return this.lookupsRemainingField;
            }
            set {
                this.lookupsRemainingField = value;
            }
        }
        
        public System.DateTime ExpireDate {
            get {
                return this.expireDateField;
            }
            set {
                this.expireDateField = value;
            }
        }
        
        public string ErrorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class clsCountHighLowArray {
        
        private int countField;
        
        private int highField;
        
        private int lowField;
        
        public int count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
        
        public int high {
            get {
                return this.highField;
            }
            set {
                this.highField = value;
            }
        }
        
        public int low {
            get {
                return this.lowField;
            }
            set {
                this.lowField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class clsUrarDataArray {
        
        private clsCountHighLowArray listingsField;
        
        private clsCountHighLowArray salesField;
        
        public clsCountHighLowArray listings {
            get {
                return this.listingsField;
            }
            set {
                this.listingsField = value;
            }
        }
        
        public clsCountHighLowArray sales {
            get {
                return this.salesField;
            }
            set {
                this.salesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class clsExtraCommentsArray {
        
        private string summary_1004mcField;
        
        private string urar_commentsField;
        
        public string summary_1004mc {
            get {
                return this.summary_1004mcField;
            }
            set {
                this.summary_1004mcField = value;
            }
        }
        
        public string urar_comments {
            get {
                return this.urar_commentsField;
            }
            set {
                this.urar_commentsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class clsUrarResultsArray {
        
        private clsExtraCommentsArray extra_CommentsField;
        
        private clsUrarDataArray urar1004_DataField;
        
        public clsExtraCommentsArray Extra_Comments {
            get {
                return this.extra_CommentsField;
            }
            set {
                this.extra_CommentsField = value;
            }
        }
        
        public clsUrarDataArray Urar1004_Data {
            get {
                return this.urar1004_DataField;
            }
            set {
                this.urar1004_DataField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class GetMlsDirectoryListingResult {
        
        private LoginResult loginField;
        
        private clsMlsDirectoryArrayItem[] mlsDirectoryField;
        
        public LoginResult Login {
            get {
                return this.loginField;
            }
            set {
                this.loginField = value;
            }
        }
        
        public clsMlsDirectoryArrayItem[] MlsDirectory {
            get {
                return this.mlsDirectoryField;
            }
            set {
                this.mlsDirectoryField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class clsMlsDirectoryArrayItem {
        
        private string stateField;
        
        private string mls_full_nameField;
        
        private string mls_nameField;
        
        private string commentsField;
        
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string mls_full_name {
            get {
                return this.mls_full_nameField;
            }
            set {
                this.mls_full_nameField = value;
            }
        }
        
        public string mls_name {
            get {
                return this.mls_nameField;
            }
            set {
                this.mls_nameField = value;
            }
        }
        
        public string comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class CreateMarketConditionReportResult {
        
        private LoginResult loginField;
        
        private clsUrarResultsArray urarResultsField;
        
        private clsMarketResultsArray marketResultsField;
        
        private clsCondoResultsArray condoResultsField;
        
        private clsGraphArrayItem[] graphsField;
        
        public LoginResult Login {
            get {
                return this.loginField;
            }
            set {
                this.loginField = value;
            }
        }
        
        public clsUrarResultsArray UrarResults {
            get {
                return this.urarResultsField;
            }
            set {
                this.urarResultsField = value;
            }
        }
        
        public clsMarketResultsArray MarketResults {
            get {
                return this.marketResultsField;
            }
            set {
                this.marketResultsField = value;
            }
        }
        
        public clsCondoResultsArray CondoResults {
            get {
                return this.condoResultsField;
            }
            set {
                this.condoResultsField = value;
            }
        }
        
        public clsGraphArrayItem[] Graphs {
            get {
                return this.graphsField;
            }
            set {
                this.graphsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class clsMarketResultsArray {
        
        private clsInventoryAnalysisArray inventoryAnalysisField;
        
        private clsMedianSalesArray medianSalesField;
        
        public clsInventoryAnalysisArray InventoryAnalysis {
            get {
                return this.inventoryAnalysisField;
            }
            set {
                this.inventoryAnalysisField = value;
            }
        }
        
        public clsMedianSalesArray MedianSales {
            get {
                return this.medianSalesField;
            }
            set {
                this.medianSalesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class clsInventoryAnalysisArray {
        
        private clsAnalysisArray months1To3Field;
        
        private clsAnalysisArray months4To6Field;
        
        private clsAnalysisArray months7To12Field;
        
        public clsAnalysisArray Months1To3 {
            get {
                return this.months1To3Field;
            }
            set {
                this.months1To3Field = value;
            }
        }
        
        public clsAnalysisArray Months4To6 {
            get {
                return this.months4To6Field;
            }
            set {
                this.months4To6Field = value;
            }
        }
        
        public clsAnalysisArray Months7To12 {
            get {
                return this.months7To12Field;
            }
            set {
                this.months7To12Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class clsAnalysisArray {
        
        private int soldField;
        
        private float absorption_rateField;
        
        private int activeField;
        
        private float months_of_supplyField;
        
        public int sold {
            get {
                return this.soldField;
            }
            set {
                this.soldField = value;
            }
        }
        
        public float absorption_rate {
            get {
                return this.absorption_rateField;
            }
            set {
                this.absorption_rateField = value;
            }
        }
        
        public int active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
        
        public float months_of_supply {
            get {
                return this.months_of_supplyField;
            }
            set {
                this.months_of_supplyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class clsMedianSalesArray {
        
        private clsMedianSalesArrayItem months1To3Field;
        
        private clsMedianSalesArrayItem months4To6Field;
        
        private clsMedianSalesArrayItem months7To12Field;
        
        public clsMedianSalesArrayItem Months1To3 {
            get {
                return this.months1To3Field;
            }
            set {
                this.months1To3Field = value;
            }
        }
        
        public clsMedianSalesArrayItem Months4To6 {
            get {
                return this.months4To6Field;
            }
            set {
                this.months4To6Field = value;
            }
        }
        
        public clsMedianSalesArrayItem Months7To12 {
            get {
                return this.months7To12Field;
            }
            set {
                this.months7To12Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class clsMedianSalesArrayItem {
        
        private float sale_pricesField;
        
        private float real_domsField;
        
        private int list_pricesField;
        
        private float listing_daysField;
        
        private float ratiosField;
        
        public float sale_prices {
            get {
                return this.sale_pricesField;
            }
            set {
                this.sale_pricesField = value;
            }
        }
        
        public float real_doms {
            get {
                return this.real_domsField;
            }
            set {
                this.real_domsField = value;
            }
        }
        
        public int list_prices {
            get {
                return this.list_pricesField;
            }
            set {
                this.list_pricesField = value;
            }
        }
        
        public float listing_days {
            get {
                return this.listing_daysField;
            }
            set {
                this.listing_daysField = value;
            }
        }
        
        public float ratios {
            get {
                return this.ratiosField;
            }
            set {
                this.ratiosField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class clsCondoResultsArray {
        
        private clsInventoryAnalysisArray inventoryAnalysisField;
        
        public clsInventoryAnalysisArray InventoryAnalysis {
            get {
                return this.inventoryAnalysisField;
            }
            set {
                this.inventoryAnalysisField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://1004mc.branevik.com/")]
    public partial class clsGraphArrayItem {
        
        private string titleField;
        
        private string commentsField;
        
        private string chartField;
        
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
            }
        }
        
        public string chart {
            get {
                return this.chartField;
            }
            set {
                this.chartField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetMlsDirectoryStatesListingCompletedEventHandler(object sender, GetMlsDirectoryStatesListingCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetMlsDirectoryStatesListingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetMlsDirectoryStatesListingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GetMlsDirectoryStatesListingResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetMlsDirectoryStatesListingResult)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetMlsDirectoryListingCompletedEventHandler(object sender, GetMlsDirectoryListingCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetMlsDirectoryListingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetMlsDirectoryListingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GetMlsDirectoryListingResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetMlsDirectoryListingResult)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void CreateMarketConditionReportCompletedEventHandler(object sender, CreateMarketConditionReportCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CreateMarketConditionReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CreateMarketConditionReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public CreateMarketConditionReportResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CreateMarketConditionReportResult)(this.results[0]));
            }
        }
    }
}
