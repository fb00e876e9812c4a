#pragma warning disable 1591

namespace CalvaDor.AccountancyBookingLibrary.MuisWebReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://cloudswitch.imuisonline.com/", ConfigurationName="MuisWebReference.ws1Soap")]
    public interface ws1Soap {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/GetURL", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetURLResponse GetURL(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetURLRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/GetURL", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetURLResponse> GetURLAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetURLRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/Login", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.LoginResponse Login(CalvaDor.AccountancyBookingLibrary.MuisWebReference.LoginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/Login", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.LoginResponse> LoginAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.LoginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/RunTask", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.RunTaskResponse RunTask(CalvaDor.AccountancyBookingLibrary.MuisWebReference.RunTaskRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/RunTask", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.RunTaskResponse> RunTaskAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.RunTaskRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/RunTaskOneWay", IsOneWay=true)]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void RunTaskOneWay(string PartnerKey, string Omgevingscode, System.Data.DataSet ds_input);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/RunTaskOneWay", IsOneWay=true)]
        System.Threading.Tasks.Task RunTaskOneWayAsync(string PartnerKey, string Omgevingscode, System.Data.DataSet ds_input);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/Login2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.Login2Response Login2(CalvaDor.AccountancyBookingLibrary.MuisWebReference.Login2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/Login2", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.Login2Response> Login2Async(CalvaDor.AccountancyBookingLibrary.MuisWebReference.Login2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/KeepSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.KeepSessionResponse KeepSession(CalvaDor.AccountancyBookingLibrary.MuisWebReference.KeepSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/KeepSession", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.KeepSessionResponse> KeepSessionAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.KeepSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/Logout", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.LogoutResponse Logout(CalvaDor.AccountancyBookingLibrary.MuisWebReference.LogoutRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/Logout", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.LogoutResponse> LogoutAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.LogoutRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/GetStamtabelRecords", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetStamtabelRecordsResponse GetStamtabelRecords(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetStamtabelRecordsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/GetStamtabelRecords", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetStamtabelRecordsResponse> GetStamtabelRecordsAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetStamtabelRecordsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/GetAdmInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetAdmInfoResponse GetAdmInfo(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetAdmInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/GetAdmInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetAdmInfoResponse> GetAdmInfoAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetAdmInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateJournaalpost", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateJournaalpostResponse CreateJournaalpost(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateJournaalpostRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateJournaalpost", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateJournaalpostResponse> CreateJournaalpostAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateJournaalpostRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/GetSpitsConceptPdf", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetSpitsConceptPdfResponse GetSpitsConceptPdf(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetSpitsConceptPdfRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/GetSpitsConceptPdf", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetSpitsConceptPdfResponse> GetSpitsConceptPdfAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetSpitsConceptPdfRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/SetSpitsInstellingen", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.SetSpitsInstellingenResponse SetSpitsInstellingen(CalvaDor.AccountancyBookingLibrary.MuisWebReference.SetSpitsInstellingenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/SetSpitsInstellingen", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.SetSpitsInstellingenResponse> SetSpitsInstellingenAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.SetSpitsInstellingenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateSpitsFactuur", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateSpitsFactuurResponse CreateSpitsFactuur(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateSpitsFactuurRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateSpitsFactuur", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateSpitsFactuurResponse> CreateSpitsFactuurAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateSpitsFactuurRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DupliceerSpitsFactuur", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.DupliceerSpitsFactuurResponse DupliceerSpitsFactuur(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DupliceerSpitsFactuurRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DupliceerSpitsFactuur", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.DupliceerSpitsFactuurResponse> DupliceerSpitsFactuurAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DupliceerSpitsFactuurRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/FactureerSpitsFactuur", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.FactureerSpitsFactuurResponse FactureerSpitsFactuur(CalvaDor.AccountancyBookingLibrary.MuisWebReference.FactureerSpitsFactuurRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/FactureerSpitsFactuur", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.FactureerSpitsFactuurResponse> FactureerSpitsFactuurAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.FactureerSpitsFactuurRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateVerkoopOrder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopOrderResponse CreateVerkoopOrder(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopOrderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateVerkoopOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopOrderResponse> CreateVerkoopOrderAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopOrderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateVerkoopOfferte", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopOfferteResponse CreateVerkoopOfferte(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopOfferteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateVerkoopOfferte", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopOfferteResponse> CreateVerkoopOfferteAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopOfferteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateInkoopOrder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateInkoopOrderResponse CreateInkoopOrder(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateInkoopOrderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateInkoopOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateInkoopOrderResponse> CreateInkoopOrderAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateInkoopOrderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateGoederenontvangst", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateGoederenontvangstResponse CreateGoederenontvangst(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateGoederenontvangstRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateGoederenontvangst", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateGoederenontvangstResponse> CreateGoederenontvangstAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateGoederenontvangstRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/GetTimeStamp", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetTimeStampResponse GetTimeStamp(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetTimeStampRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/GetTimeStamp", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetTimeStampResponse> GetTimeStampAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetTimeStampRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateInkoopfactuur", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateInkoopfactuurResponse CreateInkoopfactuur(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateInkoopfactuurRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateInkoopfactuur", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateInkoopfactuurResponse> CreateInkoopfactuurAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateInkoopfactuurRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteVerkooporder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkooporderResponse DeleteVerkooporder(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkooporderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteVerkooporder", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkooporderResponse> DeleteVerkooporderAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkooporderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteSpitsFactuur", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteSpitsFactuurResponse DeleteSpitsFactuur(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteSpitsFactuurRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteSpitsFactuur", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteSpitsFactuurResponse> DeleteSpitsFactuurAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteSpitsFactuurRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteVerkoopofferte", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopofferteResponse DeleteVerkoopofferte(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopofferteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteVerkoopofferte", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopofferteResponse> DeleteVerkoopofferteAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopofferteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteInkooporder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteInkooporderResponse DeleteInkooporder(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteInkooporderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteInkooporder", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteInkooporderResponse> DeleteInkooporderAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteInkooporderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateVerkooporderRegel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkooporderRegelResponse CreateVerkooporderRegel(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkooporderRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateVerkooporderRegel", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkooporderRegelResponse> CreateVerkooporderRegelAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkooporderRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateVerkoopofferteRegel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopofferteRegelResponse CreateVerkoopofferteRegel(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopofferteRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateVerkoopofferteRegel", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopofferteRegelResponse> CreateVerkoopofferteRegelAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopofferteRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateInkooporderRegel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateInkooporderRegelResponse CreateInkooporderRegel(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateInkooporderRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateInkooporderRegel", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateInkooporderRegelResponse> CreateInkooporderRegelAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateInkooporderRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateVerkooporderRegel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkooporderRegelResponse UpdateVerkooporderRegel(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkooporderRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateVerkooporderRegel", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkooporderRegelResponse> UpdateVerkooporderRegelAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkooporderRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateVerkoopofferteRegel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkoopofferteRegelResponse UpdateVerkoopofferteRegel(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkoopofferteRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateVerkoopofferteRegel", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkoopofferteRegelResponse> UpdateVerkoopofferteRegelAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkoopofferteRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateInkooporderRegel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateInkooporderRegelResponse UpdateInkooporderRegel(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateInkooporderRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateInkooporderRegel", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateInkooporderRegelResponse> UpdateInkooporderRegelAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateInkooporderRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateVerkooporderPickbon", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkooporderPickbonResponse CreateVerkooporderPickbon(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkooporderPickbonRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateVerkooporderPickbon", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkooporderPickbonResponse> CreateVerkooporderPickbonAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkooporderPickbonRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateVerkooporderPickBonGepakt", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkooporderPickBonGepaktResponse UpdateVerkooporderPickBonGepakt(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkooporderPickBonGepaktRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateVerkooporderPickBonGepakt", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkooporderPickBonGepaktResponse> UpdateVerkooporderPickBonGepaktAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkooporderPickBonGepaktRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateVerkooporderPickbonGereed", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkooporderPickbonGereedResponse UpdateVerkooporderPickbonGereed(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkooporderPickbonGereedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateVerkooporderPickbonGereed", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkooporderPickbonGereedResponse> UpdateVerkooporderPickbonGereedAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkooporderPickbonGereedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteVerkooporderRegel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkooporderRegelResponse DeleteVerkooporderRegel(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkooporderRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteVerkooporderRegel", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkooporderRegelResponse> DeleteVerkooporderRegelAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkooporderRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteVerkoopofferteRegel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopofferteRegelResponse DeleteVerkoopofferteRegel(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopofferteRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteVerkoopofferteRegel", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopofferteRegelResponse> DeleteVerkoopofferteRegelAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopofferteRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteInkooporderRegel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteInkooporderRegelResponse DeleteInkooporderRegel(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteInkooporderRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteInkooporderRegel", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteInkooporderRegelResponse> DeleteInkooporderRegelAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteInkooporderRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateVerkoopContract", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopContractResponse CreateVerkoopContract(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopContractRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateVerkoopContract", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopContractResponse> CreateVerkoopContractAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopContractRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteVerkoopContract", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopContractResponse DeleteVerkoopContract(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopContractRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteVerkoopContract", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopContractResponse> DeleteVerkoopContractAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopContractRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/VerlengVerkoopPeriodeContract", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.VerlengVerkoopPeriodeContractResponse VerlengVerkoopPeriodeContract(CalvaDor.AccountancyBookingLibrary.MuisWebReference.VerlengVerkoopPeriodeContractRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/VerlengVerkoopPeriodeContract", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.VerlengVerkoopPeriodeContractResponse> VerlengVerkoopPeriodeContractAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.VerlengVerkoopPeriodeContractRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateVerkoopContractRegel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkoopContractRegelResponse UpdateVerkoopContractRegel(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkoopContractRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateVerkoopContractRegel", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkoopContractRegelResponse> UpdateVerkoopContractRegelAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateVerkoopContractRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteVerkoopContractRegel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopContractRegelResponse DeleteVerkoopContractRegel(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopContractRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteVerkoopContractRegel", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopContractRegelResponse> DeleteVerkoopContractRegelAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteVerkoopContractRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateVerkoopContractRegel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopContractRegelResponse CreateVerkoopContractRegel(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopContractRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateVerkoopContractRegel", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopContractRegelResponse> CreateVerkoopContractRegelAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateVerkoopContractRegelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/SendEmailSpitsFactuur", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.SendEmailSpitsFactuurResponse SendEmailSpitsFactuur(CalvaDor.AccountancyBookingLibrary.MuisWebReference.SendEmailSpitsFactuurRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/SendEmailSpitsFactuur", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.SendEmailSpitsFactuurResponse> SendEmailSpitsFactuurAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.SendEmailSpitsFactuurRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UploadLogoSpitsfactuur", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.UploadLogoSpitsfactuurResponse UploadLogoSpitsfactuur(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UploadLogoSpitsfactuurRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UploadLogoSpitsfactuur", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.UploadLogoSpitsfactuurResponse> UploadLogoSpitsfactuurAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UploadLogoSpitsfactuurRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DownloadSpitsfactuurLogo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.DownloadSpitsfactuurLogoResponse DownloadSpitsfactuurLogo(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DownloadSpitsfactuurLogoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DownloadSpitsfactuurLogo", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.DownloadSpitsfactuurLogoResponse> DownloadSpitsfactuurLogoAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DownloadSpitsfactuurLogoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/WachtwoordVergeten", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.WachtwoordVergetenResponse WachtwoordVergeten(CalvaDor.AccountancyBookingLibrary.MuisWebReference.WachtwoordVergetenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/WachtwoordVergeten", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.WachtwoordVergetenResponse> WachtwoordVergetenAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.WachtwoordVergetenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateStamTabelRecord", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateStamTabelRecordResponse CreateStamTabelRecord(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateStamTabelRecordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CreateStamTabelRecord", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateStamTabelRecordResponse> CreateStamTabelRecordAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CreateStamTabelRecordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateJournaalpost", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateJournaalpostResponse UpdateJournaalpost(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateJournaalpostRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateJournaalpost", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateJournaalpostResponse> UpdateJournaalpostAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateJournaalpostRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteJournaalpost", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteJournaalpostResponse DeleteJournaalpost(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteJournaalpostRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteJournaalpost", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteJournaalpostResponse> DeleteJournaalpostAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteJournaalpostRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateStamtabelRecord", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateStamtabelRecordResponse UpdateStamtabelRecord(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateStamtabelRecordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/UpdateStamtabelRecord", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateStamtabelRecordResponse> UpdateStamtabelRecordAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.UpdateStamtabelRecordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteStamtabelRecord", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteStamtabelRecordResponse DeleteStamtabelRecord(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteStamtabelRecordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/DeleteStamtabelRecord", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteStamtabelRecordResponse> DeleteStamtabelRecordAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.DeleteStamtabelRecordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CheckToken", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.CheckTokenResponse CheckToken(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CheckTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CheckToken", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.CheckTokenResponse> CheckTokenAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.CheckTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/GetiMUISVersion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetiMUISVersionResponse GetiMUISVersion(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetiMUISVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/GetiMUISVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetiMUISVersionResponse> GetiMUISVersionAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetiMUISVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/GetLaatsteBoekingPeriode", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetLaatsteBoekingPeriodeResponse GetLaatsteBoekingPeriode(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetLaatsteBoekingPeriodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/GetLaatsteBoekingPeriode", ReplyAction="*")]
        System.Threading.Tasks.Task<CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetLaatsteBoekingPeriodeResponse> GetLaatsteBoekingPeriodeAsync(CalvaDor.AccountancyBookingLibrary.MuisWebReference.GetLaatsteBoekingPeriodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CheckConnection", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool CheckConnection();
        
        [System.ServiceModel.OperationContractAttribute(Action="https://cloudswitch.imuisonline.com/CheckConnection", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> CheckConnectionAsync();
    }
}

#pragma warning restore 1591
