namespace CalvaDor.AccountancyBookingLibrary.MuisWebReference {
    using System.Data;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateStamtabelRecord", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class UpdateStamtabelRecordRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Mutatie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public UpdateStamtabelRecordRequest() {
        }
        
        public UpdateStamtabelRecordRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateStamtabelRecordResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class UpdateStamtabelRecordResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool UpdateStamtabelRecordResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public UpdateStamtabelRecordResponse() {
        }
        
        public UpdateStamtabelRecordResponse(bool UpdateStamtabelRecordResult, string Foutmelding) {
            this.UpdateStamtabelRecordResult = UpdateStamtabelRecordResult;
            this.Foutmelding = Foutmelding;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteStamtabelRecord", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class DeleteStamtabelRecordRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Mutatie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public DeleteStamtabelRecordRequest() {
        }
        
        public DeleteStamtabelRecordRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteStamtabelRecordResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class DeleteStamtabelRecordResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool DeleteStamtabelRecordResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public DeleteStamtabelRecordResponse() {
        }
        
        public DeleteStamtabelRecordResponse(bool DeleteStamtabelRecordResult, string Foutmelding) {
            this.DeleteStamtabelRecordResult = DeleteStamtabelRecordResult;
            this.Foutmelding = Foutmelding;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckToken", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class CheckTokenRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string aTokenValue;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Foutmelding;
        
        public CheckTokenRequest() {
        }
        
        public CheckTokenRequest(string PartnerKey, string Omgevingscode, string aTokenValue, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.aTokenValue = aTokenValue;
            this.Foutmelding = Foutmelding;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckTokenResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class CheckTokenResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CheckTokenResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public CheckTokenResponse() {
        }
        
        public CheckTokenResponse(bool CheckTokenResult, string Foutmelding) {
            this.CheckTokenResult = CheckTokenResult;
            this.Foutmelding = Foutmelding;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetiMUISVersion", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class GetiMUISVersionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string aiMUISVersion;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Foutmelding;
        
        public GetiMUISVersionRequest() {
        }
        
        public GetiMUISVersionRequest(string PartnerKey, string Omgevingscode, string aiMUISVersion, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.aiMUISVersion = aiMUISVersion;
            this.Foutmelding = Foutmelding;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetiMUISVersionResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class GetiMUISVersionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool GetiMUISVersionResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string aiMUISVersion;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public GetiMUISVersionResponse() {
        }
        
        public GetiMUISVersionResponse(bool GetiMUISVersionResult, string aiMUISVersion, string Foutmelding) {
            this.GetiMUISVersionResult = GetiMUISVersionResult;
            this.aiMUISVersion = aiMUISVersion;
            this.Foutmelding = Foutmelding;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLaatsteBoekingPeriode", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class GetLaatsteBoekingPeriodeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Selectie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public System.Data.DataSet Records;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Foutmelding;
        
        public GetLaatsteBoekingPeriodeRequest() {
        }
        
        public GetLaatsteBoekingPeriodeRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Selectie, System.Data.DataSet Records, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Selectie = Selectie;
            this.Records = Records;
            this.Foutmelding = Foutmelding;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLaatsteBoekingPeriodeResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class GetLaatsteBoekingPeriodeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool GetLaatsteBoekingPeriodeResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Records;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public GetLaatsteBoekingPeriodeResponse() {
        }
        
        public GetLaatsteBoekingPeriodeResponse(bool GetLaatsteBoekingPeriodeResult, System.Data.DataSet Records, string Foutmelding) {
            this.GetLaatsteBoekingPeriodeResult = GetLaatsteBoekingPeriodeResult;
            this.Records = Records;
            this.Foutmelding = Foutmelding;
        }
    }
}
