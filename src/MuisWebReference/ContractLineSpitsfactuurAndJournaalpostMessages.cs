#pragma warning disable 1591

namespace CalvaDor.AccountancyBookingLibrary.MuisWebReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="VerlengVerkoopPeriodeContractResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class VerlengVerkoopPeriodeContractResponse {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool VerlengVerkoopPeriodeContractResult;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Mutatie;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public VerlengVerkoopPeriodeContractResponse() {
        }
        
        public VerlengVerkoopPeriodeContractResponse(bool VerlengVerkoopPeriodeContractResult, System.Data.DataSet Mutatie, string Foutmelding) {
            this.VerlengVerkoopPeriodeContractResult = VerlengVerkoopPeriodeContractResult;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateVerkoopContractRegel", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class UpdateVerkoopContractRegelRequest {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Mutatie;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public UpdateVerkoopContractRegelRequest() {
        }
        
        public UpdateVerkoopContractRegelRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateVerkoopContractRegelResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class UpdateVerkoopContractRegelResponse {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool UpdateVerkoopContractRegelResult;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public UpdateVerkoopContractRegelResponse() {
        }
        
        public UpdateVerkoopContractRegelResponse(bool UpdateVerkoopContractRegelResult, string Foutmelding) {
            this.UpdateVerkoopContractRegelResult = UpdateVerkoopContractRegelResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteVerkoopContractRegel", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DeleteVerkoopContractRegelRequest {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Mutatie;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public DeleteVerkoopContractRegelRequest() {
        }
        
        public DeleteVerkoopContractRegelRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteVerkoopContractRegelResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DeleteVerkoopContractRegelResponse {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool DeleteVerkoopContractRegelResult;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public DeleteVerkoopContractRegelResponse() {
        }
        
        public DeleteVerkoopContractRegelResponse(bool DeleteVerkoopContractRegelResult, string Foutmelding) {
            this.DeleteVerkoopContractRegelResult = DeleteVerkoopContractRegelResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateVerkoopContractRegel", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateVerkoopContractRegelRequest {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet ContractRegels;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public CreateVerkoopContractRegelRequest() {
        }
        
        public CreateVerkoopContractRegelRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet ContractRegels, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.ContractRegels = ContractRegels;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateVerkoopContractRegelResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateVerkoopContractRegelResponse {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CreateVerkoopContractRegelResult;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet ContractRegels;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public CreateVerkoopContractRegelResponse() {
        }
        
        public CreateVerkoopContractRegelResponse(bool CreateVerkoopContractRegelResult, System.Data.DataSet ContractRegels, string Foutmelding) {
            this.CreateVerkoopContractRegelResult = CreateVerkoopContractRegelResult;
            this.ContractRegels = ContractRegels;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendEmailSpitsFactuur", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class SendEmailSpitsFactuurRequest {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string SessionIdMWsys;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Username;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Password;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=6)]
        public System.Data.DataSet Mutatie;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=7)]
        public string Foutmelding;
        
        public SendEmailSpitsFactuurRequest() {
        }
        
        public SendEmailSpitsFactuurRequest(string PartnerKey, string Omgevingscode, string SessionId, string SessionIdMWsys, string Username, string Password, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.SessionIdMWsys = SessionIdMWsys;
            this.Username = Username;
            this.Password = Password;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendEmailSpitsFactuurResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class SendEmailSpitsFactuurResponse {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool SendEmailSpitsFactuurResult;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public SendEmailSpitsFactuurResponse() {
        }
        
        public SendEmailSpitsFactuurResponse(bool SendEmailSpitsFactuurResult, string Foutmelding) {
            this.SendEmailSpitsFactuurResult = SendEmailSpitsFactuurResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadLogoSpitsfactuur", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class UploadLogoSpitsfactuurRequest {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string SessionIdMWsys;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Username;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Password;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=6)]
        public System.Data.DataSet dsData;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=7)]
        public string Foutmelding;
        
        public UploadLogoSpitsfactuurRequest() {
        }
        
        public UploadLogoSpitsfactuurRequest(string PartnerKey, string Omgevingscode, string SessionId, string SessionIdMWsys, string Username, string Password, System.Data.DataSet dsData, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.SessionIdMWsys = SessionIdMWsys;
            this.Username = Username;
            this.Password = Password;
            this.dsData = dsData;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadLogoSpitsfactuurResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class UploadLogoSpitsfactuurResponse {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool UploadLogoSpitsfactuurResult;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public UploadLogoSpitsfactuurResponse() {
        }
        
        public UploadLogoSpitsfactuurResponse(bool UploadLogoSpitsfactuurResult, string Foutmelding) {
            this.UploadLogoSpitsfactuurResult = UploadLogoSpitsfactuurResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadSpitsfactuurLogo", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DownloadSpitsfactuurLogoRequest {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string SessionIdMWsys;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Username;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Password;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=6)]
        public System.Data.DataSet Records;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=7)]
        public string Foutmelding;
        
        public DownloadSpitsfactuurLogoRequest() {
        }
        
        public DownloadSpitsfactuurLogoRequest(string PartnerKey, string Omgevingscode, string SessionId, string SessionIdMWsys, string Username, string Password, System.Data.DataSet Records, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.SessionIdMWsys = SessionIdMWsys;
            this.Username = Username;
            this.Password = Password;
            this.Records = Records;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadSpitsfactuurLogoResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DownloadSpitsfactuurLogoResponse {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool DownloadSpitsfactuurLogoResult;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Records;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public DownloadSpitsfactuurLogoResponse() {
        }
        
        public DownloadSpitsfactuurLogoResponse(bool DownloadSpitsfactuurLogoResult, System.Data.DataSet Records, string Foutmelding) {
            this.DownloadSpitsfactuurLogoResult = DownloadSpitsfactuurLogoResult;
            this.Records = Records;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="WachtwoordVergeten", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class WachtwoordVergetenRequest {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string SessionIdMWsys;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string hstpak;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Username;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=6)]
        public string Password;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=7)]
        public System.Data.DataSet dsData;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=8)]
        public string Foutmelding;
        
        public WachtwoordVergetenRequest() {
        }
        
        public WachtwoordVergetenRequest(string PartnerKey, string Omgevingscode, string SessionId, string SessionIdMWsys, string hstpak, string Username, string Password, System.Data.DataSet dsData, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.SessionIdMWsys = SessionIdMWsys;
            this.hstpak = hstpak;
            this.Username = Username;
            this.Password = Password;
            this.dsData = dsData;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="WachtwoordVergetenResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class WachtwoordVergetenResponse {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool WachtwoordVergetenResult;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public WachtwoordVergetenResponse() {
        }
        
        public WachtwoordVergetenResponse(bool WachtwoordVergetenResult, string Foutmelding) {
            this.WachtwoordVergetenResult = WachtwoordVergetenResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateStamTabelRecord", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateStamTabelRecordRequest {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Stamtabel;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Primarykey;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Foutmelding;
        
        public CreateStamTabelRecordRequest() {
        }
        
        public CreateStamTabelRecordRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Stamtabel, string Primarykey, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Stamtabel = Stamtabel;
            this.Primarykey = Primarykey;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateStamTabelRecordResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateStamTabelRecordResponse {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CreateStamTabelRecordResult;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Primarykey;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public CreateStamTabelRecordResponse() {
        }
        
        public CreateStamTabelRecordResponse(bool CreateStamTabelRecordResult, string Primarykey, string Foutmelding) {
            this.CreateStamTabelRecordResult = CreateStamTabelRecordResult;
            this.Primarykey = Primarykey;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateJournaalpost", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class UpdateJournaalpostRequest {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Primarykey;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public System.Data.DataSet Journaalpost;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Foutmelding;
        
        public UpdateJournaalpostRequest() {
        }
        
        public UpdateJournaalpostRequest(string PartnerKey, string Omgevingscode, string SessionId, string Primarykey, System.Data.DataSet Journaalpost, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Primarykey = Primarykey;
            this.Journaalpost = Journaalpost;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateJournaalpostResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class UpdateJournaalpostResponse {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool UpdateJournaalpostResult;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public UpdateJournaalpostResponse() {
        }
        
        public UpdateJournaalpostResponse(bool UpdateJournaalpostResult, string Foutmelding) {
            this.UpdateJournaalpostResult = UpdateJournaalpostResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteJournaalpost", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DeleteJournaalpostRequest {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Primarykey;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public DeleteJournaalpostRequest() {
        }
        
        public DeleteJournaalpostRequest(string PartnerKey, string Omgevingscode, string SessionId, string Primarykey, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Primarykey = Primarykey;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteJournaalpostResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DeleteJournaalpostResponse {
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool DeleteJournaalpostResult;
        
        [ System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public DeleteJournaalpostResponse() {
        }
        
        public DeleteJournaalpostResponse(bool DeleteJournaalpostResult, string Foutmelding) {
            this.DeleteJournaalpostResult = DeleteJournaalpostResult;
            this.Foutmelding = Foutmelding;
        }
    }
}

#pragma warning restore 1591
