namespace CalvaDor.AccountancyBookingLibrary.MuisWebReference {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAdmInfo", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class GetAdmInfoRequest {
        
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
        
        public GetAdmInfoRequest() {
        }
        
        public GetAdmInfoRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Selectie, System.Data.DataSet Records, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Selectie = Selectie;
            this.Records = Records;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAdmInfoResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class GetAdmInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool GetAdmInfoResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Records;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public GetAdmInfoResponse() {
        }
        
        public GetAdmInfoResponse(bool GetAdmInfoResult, System.Data.DataSet Records, string Foutmelding) {
            this.GetAdmInfoResult = GetAdmInfoResult;
            this.Records = Records;
            this.Foutmelding = Foutmelding;
        }
    }
	
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateJournaalpost", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateJournaalpostRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Journaalpost;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string[] Primarykey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Foutmelding;
        
        public CreateJournaalpostRequest() {
        }
        
        public CreateJournaalpostRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Journaalpost, string[] Primarykey, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Journaalpost = Journaalpost;
            this.Primarykey = Primarykey;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateJournaalpostResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateJournaalpostResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CreateJournaalpostResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Journaalpost;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string[] Primarykey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Foutmelding;
        
        public CreateJournaalpostResponse() {
        }
        
        public CreateJournaalpostResponse(bool CreateJournaalpostResult, System.Data.DataSet Journaalpost, string[] Primarykey, string Foutmelding) {
            this.CreateJournaalpostResult = CreateJournaalpostResult;
            this.Journaalpost = Journaalpost;
            this.Primarykey = Primarykey;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSpitsConceptPdf", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class GetSpitsConceptPdfRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string SessionIdMWsys;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=6)]
        public System.Data.DataSet dsMutatie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=7)]
        public System.Data.DataSet dsDigdos;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=8)]
        public string Foutmelding;
        
        public GetSpitsConceptPdfRequest() {
        }
        
        public GetSpitsConceptPdfRequest(string PartnerKey, string Omgevingscode, string SessionId, string SessionIdMWsys, string Username, string Password, System.Data.DataSet dsMutatie, System.Data.DataSet dsDigdos, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.SessionIdMWsys = SessionIdMWsys;
            this.Username = Username;
            this.Password = Password;
            this.dsMutatie = dsMutatie;
            this.dsDigdos = dsDigdos;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSpitsConceptPdfResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class GetSpitsConceptPdfResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool GetSpitsConceptPdfResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet dsDigdos;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public GetSpitsConceptPdfResponse() {
        }
        
        public GetSpitsConceptPdfResponse(bool GetSpitsConceptPdfResult, System.Data.DataSet dsDigdos, string Foutmelding) {
            this.GetSpitsConceptPdfResult = GetSpitsConceptPdfResult;
            this.dsDigdos = dsDigdos;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetSpitsInstellingen", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class SetSpitsInstellingenRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string SessionIdMWsys;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=6)]
        public System.Data.DataSet dsMutatie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=7)]
        public string Foutmelding;
        
        public SetSpitsInstellingenRequest() {
        }
        
        public SetSpitsInstellingenRequest(string PartnerKey, string Omgevingscode, string SessionId, string SessionIdMWsys, string Username, string Password, System.Data.DataSet dsMutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.SessionIdMWsys = SessionIdMWsys;
            this.Username = Username;
            this.Password = Password;
            this.dsMutatie = dsMutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetSpitsInstellingenResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class SetSpitsInstellingenResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool SetSpitsInstellingenResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public SetSpitsInstellingenResponse() {
        }
        
        public SetSpitsInstellingenResponse(bool SetSpitsInstellingenResult, string Foutmelding) {
            this.SetSpitsInstellingenResult = SetSpitsInstellingenResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateSpitsFactuur", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateSpitsFactuurRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string SessionIdMWsys;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=6)]
        public System.Data.DataSet Verkooporder;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=7)]
        public int ORDNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=8)]
        public string SaveOrderMelding;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=9)]
        public string Foutmelding;
        
        public CreateSpitsFactuurRequest() {
        }
        
        public CreateSpitsFactuurRequest(string PartnerKey, string Omgevingscode, string SessionId, string SessionIdMWsys, string Username, string Password, System.Data.DataSet Verkooporder, int ORDNR, string SaveOrderMelding, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.SessionIdMWsys = SessionIdMWsys;
            this.Username = Username;
            this.Password = Password;
            this.Verkooporder = Verkooporder;
            this.ORDNR = ORDNR;
            this.SaveOrderMelding = SaveOrderMelding;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateSpitsFactuurResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateSpitsFactuurResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CreateSpitsFactuurResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Verkooporder;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public int ORDNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string SaveOrderMelding;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public CreateSpitsFactuurResponse() {
        }
        
        public CreateSpitsFactuurResponse(bool CreateSpitsFactuurResult, System.Data.DataSet Verkooporder, int ORDNR, string SaveOrderMelding, string Foutmelding) {
            this.CreateSpitsFactuurResult = CreateSpitsFactuurResult;
            this.Verkooporder = Verkooporder;
            this.ORDNR = ORDNR;
            this.SaveOrderMelding = SaveOrderMelding;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DupliceerSpitsFactuur", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DupliceerSpitsFactuurRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string SessionIdMWsys;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=6)]
        public System.Data.DataSet Mutatie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=7)]
        public string ORDNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=8)]
        public string Foutmelding;
        
        public DupliceerSpitsFactuurRequest() {
        }
        
        public DupliceerSpitsFactuurRequest(string PartnerKey, string Omgevingscode, string SessionId, string SessionIdMWsys, string Username, string Password, System.Data.DataSet Mutatie, string ORDNR, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.SessionIdMWsys = SessionIdMWsys;
            this.Username = Username;
            this.Password = Password;
            this.Mutatie = Mutatie;
            this.ORDNR = ORDNR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DupliceerSpitsFactuurResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DupliceerSpitsFactuurResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool DupliceerSpitsFactuurResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string ORDNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public DupliceerSpitsFactuurResponse() {
        }
        
        public DupliceerSpitsFactuurResponse(bool DupliceerSpitsFactuurResult, string ORDNR, string Foutmelding) {
            this.DupliceerSpitsFactuurResult = DupliceerSpitsFactuurResult;
            this.ORDNR = ORDNR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FactureerSpitsFactuur", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class FactureerSpitsFactuurRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string SessionIdMWsys;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=6)]
        public System.Data.DataSet Mutatie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=7)]
        public string FACTNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=8)]
        public string Foutmelding;
        
        public FactureerSpitsFactuurRequest() {
        }
        
        public FactureerSpitsFactuurRequest(string PartnerKey, string Omgevingscode, string SessionId, string SessionIdMWsys, string Username, string Password, System.Data.DataSet Mutatie, string FACTNR, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.SessionIdMWsys = SessionIdMWsys;
            this.Username = Username;
            this.Password = Password;
            this.Mutatie = Mutatie;
            this.FACTNR = FACTNR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FactureerSpitsFactuurResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class FactureerSpitsFactuurResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool FactureerSpitsFactuurResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string FACTNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public FactureerSpitsFactuurResponse() {
        }
        
        public FactureerSpitsFactuurResponse(bool FactureerSpitsFactuurResult, string FACTNR, string Foutmelding) {
            this.FactureerSpitsFactuurResult = FactureerSpitsFactuurResult;
            this.FACTNR = FACTNR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateVerkoopOrder", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateVerkoopOrderRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Verkooporder;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public int ORDNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Foutmelding;
        
        public CreateVerkoopOrderRequest() {
        }
        
        public CreateVerkoopOrderRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Verkooporder, int ORDNR, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Verkooporder = Verkooporder;
            this.ORDNR = ORDNR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateVerkoopOrderResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateVerkoopOrderResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CreateVerkoopOrderResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Verkooporder;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public int ORDNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Foutmelding;
        
        public CreateVerkoopOrderResponse() {
        }
        
        public CreateVerkoopOrderResponse(bool CreateVerkoopOrderResult, System.Data.DataSet Verkooporder, int ORDNR, string Foutmelding) {
            this.CreateVerkoopOrderResult = CreateVerkoopOrderResult;
            this.Verkooporder = Verkooporder;
            this.ORDNR = ORDNR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateVerkoopOfferte", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateVerkoopOfferteRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Verkoopofferte;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public int OFFNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Foutmelding;
        
        public CreateVerkoopOfferteRequest() {
        }
        
        public CreateVerkoopOfferteRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Verkoopofferte, int OFFNR, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Verkoopofferte = Verkoopofferte;
            this.OFFNR = OFFNR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateVerkoopOfferteResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateVerkoopOfferteResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CreateVerkoopOfferteResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Verkoopofferte;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public int OFFNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Foutmelding;
        
        public CreateVerkoopOfferteResponse() {
        }
        
        public CreateVerkoopOfferteResponse(bool CreateVerkoopOfferteResult, System.Data.DataSet Verkoopofferte, int OFFNR, string Foutmelding) {
            this.CreateVerkoopOfferteResult = CreateVerkoopOfferteResult;
            this.Verkoopofferte = Verkoopofferte;
            this.OFFNR = OFFNR;
            this.Foutmelding = Foutmelding;
        }
    }
}
