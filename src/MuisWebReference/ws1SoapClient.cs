namespace CalvaDor.AccountancyBookingLibrary.MuisWebReference {
    using System.Threading.Tasks;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetURL", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class GetURLRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        public GetURLRequest() {
        }
        
        public GetURLRequest(string PartnerKey, string Omgevingscode) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetURLResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class GetURLResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string GetURLResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public GetURLResponse() {
        }
        
        public GetURLResponse(string GetURLResult, string Foutmelding) {
            this.GetURLResult = GetURLResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Login", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class LoginRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        public LoginRequest() {
        }
        
        public LoginRequest(string PartnerKey, string Omgevingscode) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ws1SoapClient : System.ServiceModel.ClientBase<CalvaDor.AccountancyBookingLibrary.MuisWebReference.ws1Soap> {
        
        public ws1SoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.LoginResponse> LoginAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.LoginRequest request) {
            return Task.Run(() => base.Channel.Login(request));
        }
        
        public Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.KeepSessionResponse> KeepSessionAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.KeepSessionRequest request) {
            return Task.Run(() => base.Channel.KeepSession(request));
        }
        
        public Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.LogoutResponse> LogoutAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.LogoutRequest request) {
            return Task.Run(() => base.Channel.Logout(request));
        }
        
        public Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetStamtabelRecordsResponse> GetStamtabelRecordsAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetStamtabelRecordsRequest request) {
            return Task.Run(() => base.Channel.GetStamtabelRecords(request));
        }
        
        public Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateStamTabelRecordResponse> CreateStamTabelRecordAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateStamTabelRecordRequest request) {
            return Task.Run(() => base.Channel.CreateStamTabelRecord(request));
        }
        
        public Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateJournaalpostResponse> CreateJournaalpostAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateJournaalpostRequest request) {
            return Task.Run(() => base.Channel.CreateJournaalpost(request));
        }
    }
}
