namespace Branevik.TraMap.WebService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://riskmeter.branevik.com/")]
    public partial class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public Service() {
            this.Url = "https://riskmeter.branevik.com/Service.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://riskmeter.branevik.com/Login", RequestNamespace="http://riskmeter.branevik.com/", ResponseNamespace="http://riskmeter.branevik.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LoginResultProxy Login(string userName, string password) {
            object[] results = this.Invoke("Login", new object[] {
                        userName,
                        password});
            return ((LoginResultProxy)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://riskmeter.branevik.com/Geocode", RequestNamespace="http://riskmeter.branevik.com/", ResponseNamespace="http://riskmeter.branevik.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeoCodeResultProxyWrapper Geocode(string userName, string password, string street, string city, string state, string zip, string plus4) {
            object[] results = this.Invoke("Geocode", new object[] {
                        userName,
                        password,
                        street,
                        city,
                        state,
                        zip,
                        plus4});
            return ((GeoCodeResultProxyWrapper)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://riskmeter.branevik.com/AskRiskMeter", RequestNamespace="http://riskmeter.branevik.com/", ResponseNamespace="http://riskmeter.branevik.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RiskMeterResultProxyWrapper AskRiskMeter(string userName, string password, string street, string city, string state, string zip, string plus4, double lon, double lat, string geoCode, string firm, string censusBlockId, string precision, int mapWidth, int mapHeight, double zoom) {
            object[] results = this.Invoke("AskRiskMeter", new object[] {
                        userName,
                        password,
                        street,
                        city,
                        state,
                        zip,
                        plus4,
                        lon,
                        lat,
                        geoCode,
                        firm,
                        censusBlockId,
                        precision,
                        mapWidth,
                        mapHeight,
                        zoom});
            return ((RiskMeterResultProxyWrapper)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://riskmeter.branevik.com/ChangePassword", RequestNamespace="http://riskmeter.branevik.com/", ResponseNamespace="http://riskmeter.branevik.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LoginResultProxy ChangePassword(string userName, string password, string newPassword) {
            object[] results = this.Invoke("ChangePassword", new object[] {
                        userName,
                        password,
                        newPassword});
            return ((LoginResultProxy)(results[0]));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://riskmeter.branevik.com/")]
    public partial class LoginResultProxy {
        
        private bool loginIsValidField;
        
        private int mapsRemainingAtLoginField;
        
        private int mapsRemainingAfterOpField;
        
        private bool expiredField;
        
        private System.DateTime expireDateField;
        
        private string errorMessageField;
        
        public bool LoginIsValid {
            get {
                return this.loginIsValidField;
            }
            set {
                this.loginIsValidField = value;
            }
        }
        
        public int MapsRemainingAtLogin {
            get {
                return this.mapsRemainingAtLoginField;
            }
            set {
                this.mapsRemainingAtLoginField = value;
            }
        }
        
        public int MapsRemainingAfterOp {
            get {
                return this.mapsRemainingAfterOpField;
            }
            set {
                this.mapsRemainingAfterOpField = value;
            }
        }
        
        public bool Expired {
            get {
                return this.expiredField;
            }
            set {
                this.expiredField = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://riskmeter.branevik.com/")]
    public partial class GeoCodeResultProxyWrapper {
        
        private LoginResultProxy loginField;
        
        private GeoCodeResultProxy geoResultField;
        
        public LoginResultProxy Login {
            get {
                return this.loginField;
            }
            set {
                this.loginField = value;
            }
        }
        
        public GeoCodeResultProxy GeoResult {
            get {
                return this.geoResultField;
            }
            set {
                this.geoResultField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://riskmeter.branevik.com/")]
    public partial class GeoCodeResultProxy {
        
        private string cdErrorsField;
        
        private string locationNameField;
        
        private RiskMeterCandidateProxy[] candidatesField;
        
        public string CdErrors {
            get {
                return this.cdErrorsField;
            }
            set {
                this.cdErrorsField = value;
            }
        }
        
        public string LocationName {
            get {
                return this.locationNameField;
            }
            set {
                this.locationNameField = value;
            }
        }
        
        public RiskMeterCandidateProxy[] Candidates {
            get {
                return this.candidatesField;
            }
            set {
                this.candidatesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://riskmeter.branevik.com/")]
    public partial class RiskMeterCandidateProxy {
        
        private string streetField;
        
        private string cityField;
        
        private string stateField;
        
        private string zipField;
        
        private string plus4Field;
        
        private double lonField;
        
        private double latField;
        
        private string geoCodeField;
        
        private string firmField;
        
        private string censusBlockIdField;
        
        private string precisionField;
        
        private string nameField;
        
        public string Street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
            }
        }
        
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string Zip {
            get {
                return this.zipField;
            }
            set {
                this.zipField = value;
            }
        }
        
        public string Plus4 {
            get {
                return this.plus4Field;
            }
            set {
                this.plus4Field = value;
            }
        }
        
        public double Lon {
            get {
                return this.lonField;
            }
            set {
                this.lonField = value;
            }
        }
        
        public double Lat {
            get {
                return this.latField;
            }
            set {
                this.latField = value;
            }
        }
        
        public string GeoCode {
            get {
                return this.geoCodeField;
            }
            set {
                this.geoCodeField = value;
            }
        }
        
        public string Firm {
            get {
                return this.firmField;
            }
            set {
                this.firmField = value;
            }
        }
        
        public string CensusBlockId {
            get {
                return this.censusBlockIdField;
            }
            set {
                this.censusBlockIdField = value;
            }
        }
        
        public string Precision {
            get {
                return this.precisionField;
            }
            set {
                this.precisionField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://riskmeter.branevik.com/")]
    public partial class RiskMeterResultProxyWrapper {
        
        private LoginResultProxy loginField;
        
        private RiskMeterResultProxy rmResultField;
        
        public LoginResultProxy Login {
            get {
                return this.loginField;
            }
            set {
                this.loginField = value;
            }
        }
        
        public RiskMeterResultProxy RmResult {
            get {
                return this.rmResultField;
            }
            set {
                this.rmResultField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://riskmeter.branevik.com/")]
    public partial class RiskMeterResultProxy {
        
        private string cdErrorsField;
        
        private RiskMeterFloodTestProxy floodTestField;
        
        private RiskMeterMapProxy rmMapField;
        
        public string CdErrors {
            get {
                return this.cdErrorsField;
            }
            set {
                this.cdErrorsField = value;
            }
        }
        
        public RiskMeterFloodTestProxy FloodTest {
            get {
                return this.floodTestField;
            }
            set {
                this.floodTestField = value;
            }
        }
        
        public RiskMeterMapProxy RmMap {
            get {
                return this.rmMapField;
            }
            set {
                this.rmMapField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://riskmeter.branevik.com/")]
    public partial class RiskMeterFloodTestProxy {
        
        private string cdErrorsField;
        
        private string sfhaField;
        
        private string nearbyField;
        
        private string fzDdPhraseField;
        
        private string censusTractField;
        
        private string mapNumberField;
        
        private string communityField;
        
        private string communityNameField;
        
        private string zoneField;
        
        private string panelNumberField;
        
        private string panelDateField;
        
        private string fipsField;
        
        public string CdErrors {
            get {
                return this.cdErrorsField;
            }
            set {
                this.cdErrorsField = value;
            }
        }
        
        public string Sfha {
            get {
                return this.sfhaField;
            }
            set {
                this.sfhaField = value;
            }
        }
        
        public string Nearby {
            get {
                return this.nearbyField;
            }
            set {
                this.nearbyField = value;
            }
        }
        
        public string FzDdPhrase {
            get {
                return this.fzDdPhraseField;
            }
            set {
                this.fzDdPhraseField = value;
            }
        }
        
        public string CensusTract {
            get {
                return this.censusTractField;
            }
            set {
                this.censusTractField = value;
            }
        }
        
        public string MapNumber {
            get {
                return this.mapNumberField;
            }
            set {
                this.mapNumberField = value;
            }
        }
        
        public string Community {
            get {
                return this.communityField;
            }
            set {
                this.communityField = value;
            }
        }
        
        public string CommunityName {
            get {
                return this.communityNameField;
            }
            set {
                this.communityNameField = value;
            }
        }
        
        public string Zone {
            get {
                return this.zoneField;
            }
            set {
                this.zoneField = value;
            }
        }
        
        public string PanelNumber {
            get {
                return this.panelNumberField;
            }
            set {
                this.panelNumberField = value;
            }
        }
        
        public string PanelDate {
            get {
                return this.panelDateField;
            }
            set {
                this.panelDateField = value;
            }
        }
        
        public string Fips {
            get {
                return this.fipsField;
            }
            set {
                this.fipsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://riskmeter.branevik.com/")]
    public partial class RiskMeterMapProxy {
        
        private double locPtXField;
        
        private double locPtYField;
        
        private string mapUrlField;
        
        public double LocPtX {
            get {
                return this.locPtXField;
            }
            set {
                this.locPtXField = value;
            }
        }
        
        public double LocPtY {
            get {
                return this.locPtYField;
            }
            set {
                this.locPtYField = value;
            }
        }
        
        public string MapUrl {
            get {
                return this.mapUrlField;
            }
            set {
                this.mapUrlField = value;
            }
        }
    }
}
