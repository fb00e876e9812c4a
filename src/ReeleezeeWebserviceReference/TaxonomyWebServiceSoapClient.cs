namespace CalvaDor.AccountancyBookingLibrary.ReeleezeeWebserviceReference {
    using System.Threading.Tasks;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Import", WrapperNamespace="http://reeleezee.com/webservices/", IsWrapped=true)]
    public class ImportRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://reeleezee.com/webservices/", Order=0)]
        public string userName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://reeleezee.com/webservices/", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://reeleezee.com/webservices/", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] data;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://reeleezee.com/webservices/", Order=3)]
        public bool validateOnly;
        
        public ImportRequest() {
        }
        
        public ImportRequest(string userName, string password, byte[] data, bool validateOnly) {
            this.userName = userName;
            this.password = password;
            this.data = data;
            this.validateOnly = validateOnly;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ImportResponse", WrapperNamespace="http://reeleezee.com/webservices/", IsWrapped=true)]
    public class ImportResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://reeleezee.com/webservices/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] ImportResult;
        
        public ImportResponse() {
        }
        
        public ImportResponse(byte[] ImportResult) {
            this.ImportResult = ImportResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TaxonomyWebServiceSoapClient : System.ServiceModel.ClientBase<CalvaDor.AccountancyBookingLibrary.ReeleezeeWebserviceReference.TaxonomyWebServiceSoap> {
        
        public TaxonomyWebServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Task<CalvaDor.AccountancyBookingLibrary.ReeleezeeWebserviceReference.ImportResponse> ImportAsync(string userName, string password, byte[] data, bool validateOnly) {
            return Task.Run(() => base.Channel.Import(new CalvaDor.AccountancyBookingLibrary.ReeleezeeWebserviceReference.ImportRequest(userName, password, data, validateOnly)));
        }
    }
}
