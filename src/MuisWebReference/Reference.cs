namespace CalvaDor.AccountancyBookingLibrary.MuisWebReference {
    using System.Data;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="LoginResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class LoginResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool LoginResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public LoginResponse() {
        }
        
        public LoginResponse(bool LoginResult, string SessionId, string Foutmelding) {
            this.LoginResult = LoginResult;
            this.SessionId = SessionId;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RunTask", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class RunTaskRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public System.Data.DataSet ds_input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet ds_output;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public RunTaskRequest() {
        }
        
        public RunTaskRequest(string PartnerKey, string Omgevingscode, System.Data.DataSet ds_input, System.Data.DataSet ds_output, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.ds_input = ds_input;
            this.ds_output = ds_output;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RunTaskResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class RunTaskResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool RunTaskResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet ds_output;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public RunTaskResponse() {
        }
        
        public RunTaskResponse(bool RunTaskResult, System.Data.DataSet ds_output, string Foutmelding) {
            this.RunTaskResult = RunTaskResult;
            this.ds_output = ds_output;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Login2", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class Login2Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public System.Data.DataSet ds_sessie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=6)]
        public string Foutmelding;
        
        public Login2Request() {
        }
        
        public Login2Request(string PartnerKey, string Omgevingscode, string Username, string Password, string SessionId, System.Data.DataSet ds_sessie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.Username = Username;
            this.Password = Password;
            this.SessionId = SessionId;
            this.ds_sessie = ds_sessie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Login2Response", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class Login2Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool Login2Result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public System.Data.DataSet ds_sessie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Foutmelding;
        
        public Login2Response() {
        }
        
        public Login2Response(bool Login2Result, string SessionId, System.Data.DataSet ds_sessie, string Foutmelding) {
            this.Login2Result = Login2Result;
            this.SessionId = SessionId;
            this.ds_sessie = ds_sessie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="KeepSession", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class KeepSessionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Foutmelding;
        
        public KeepSessionRequest() {
        }
        
        public KeepSessionRequest(string PartnerKey, string Omgevingscode, string SessionId, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="KeepSessionResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class KeepSessionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool KeepSessionResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public KeepSessionResponse() {
        }
        
        public KeepSessionResponse(bool KeepSessionResult, string Foutmelding) {
            this.KeepSessionResult = KeepSessionResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Logout", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class LogoutRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Foutmelding;
        
        public LogoutRequest() {
        }
        
        public LogoutRequest(string PartnerKey, string Omgevingscode, string SessionId, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="LogoutResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class LogoutResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool LogoutResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public LogoutResponse() {
        }
        
        public LogoutResponse(bool LogoutResult, string Foutmelding) {
            this.LogoutResult = LogoutResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStamtabelRecords", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class GetStamtabelRecordsRequest {
        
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
        
        public GetStamtabelRecordsRequest() {
        }
        
        public GetStamtabelRecordsRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Selectie, System.Data.DataSet Records, string Foutmelding) {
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
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStamtabelRecordsResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class GetStamtabelRecordsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool GetStamtabelRecordsResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Records;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public GetStamtabelRecordsResponse() {
        }
        
        public GetStamtabelRecordsResponse(bool GetStamtabelRecordsResult, System.Data.DataSet Records, string Foutmelding) {
            this.GetStamtabelRecordsResult = GetStamtabelRecordsResult;
            this.Records = Records;
            this.Foutmelding = Foutmelding;
        }
    }
}
