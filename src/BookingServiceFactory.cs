/*
 * Maps each SoftwareService value to a newly constructed BookingService, passing on the untyped
 * config argument converted to whatever that service's constructor takes. Most file services take
 * nothing. Web services take a config object or a string, and two of them, AfasSB and Twinfield,
 * also take the HttpRequest when one is given. Each call constructs a new instance.
 */
using System;
using System.Web;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using CalvaDor.AccountancyBookingLibrary.Services.FileService;
using CalvaDor.AccountancyBookingLibrary.Services.FileService.Exact;
using CalvaDor.AccountancyBookingLibrary.Services.FileService.ExactOnline;
using CalvaDor.AccountancyBookingLibrary.Services.RelationServicesOnly;
using CalvaDor.AccountancyBookingLibrary.Services.WebService;
using CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB;

namespace CalvaDor.AccountancyBookingLibrary
{
    public static class BookingServiceFactory
    {
        /// <summary>
        /// config is typed object so that one method serves every package. A config of the wrong
        /// type is not rejected here; it becomes null or a default below, for example a string
        /// passed for Twinfield_Webservice reaches TwinfieldWebservice as null.
        /// </summary>
        public static BookingService Create(SoftwareService software, object config = null, HttpRequest request = null)
        {
            switch (software)
            {
                case SoftwareService.cashfile:
                    return new CashFileService();
                case SoftwareService.Snelstart_CSV_FileService:
                    return new SnelstartFileService(FileType.csv);
                case SoftwareService.Snelstart_Excel_FileService:
                    return new SnelstartFileService(FileType.Excel);
                case SoftwareService.ExactOnline_XML_FileService:
                    // The config-taking constructor is picked only for a real
                    // ExactOnlineFileServiceConfig; anything else, including null, falls back to
                    // the bool constructor with false.
                    return config is ExactOnlineFileServiceConfig exactOnlineConfig ? new ExactOnlineFileService(exactOnlineConfig) : new ExactOnlineFileService(false);
                case SoftwareService.ExactOnline_MDL_XML_FileService:
                    // config as bool? unboxes a boxed bool; null or any non-bool object gives
                    // false, so a boxed true is the only way to pass true.
                    return new ExactOnlineMDLFileService(config as bool? ?? false);
                case SoftwareService.ExactOnline_Dorvinix_XML_FileService:
                    return config is ExactOnlineFileServiceConfig dorvinixConfig ? new ExactOnlineDorvinixFileService(dorvinixConfig) : new ExactOnlineDorvinixFileService(false);
                case SoftwareService.Abab_XML_FileService:
                    // Abab always gets a config object: a missing or mistyped one is replaced by a
                    // new default AbabFileServiceConfig.
                    return new AbabFileService(config as AbabFileServiceConfig ?? new AbabFileServiceConfig());
                case SoftwareService.ExactGlobe_XML_FileService:
                    return new ExactGlobeFileService(config as bool? ?? false);
                case SoftwareService.KingBusinessSoftware_XML_FileService:
                    return new KingBusinessSoftwareFileService();
                case SoftwareService.KingWijntjes_XML_FileService:
                    return new KingWijntjesFileService();
                case SoftwareService.Twinfield_Excel_FileService:
                    return new TwinfieldFileService();
                case SoftwareService.VismaEaccounting_CSV_FileService:
                    return new VismaEaccountingFileService();
                case SoftwareService.TsAgro_CSV_FileService:
                    return new TsAgroFileService();
                case SoftwareService.Yob_XML_FileService:
                    return new YobFileService();
                case SoftwareService.Afas_CSV_FileService:
                    return new AfasFileService();
                case SoftwareService.Reeleezee:
                    return new ReeleezeeSoftwareFileService();
                case SoftwareService.Exact_CSV_FileService:
                    return new ExactFileService();
                case SoftwareService.Exact_Inc_CSV_FileService:
                    return new ExactInclFileService();
                case SoftwareService.Exact_Dorvinix_CSV_FileService:
                    return new ExactDorvinixFileService();
                case SoftwareService.Afas_Compaxo_CSV_FileService:
                    return new AfasCompaxoFileService();
                case SoftwareService.Muis_XML_FileService:
                    return new MuisFileService();
                case SoftwareService.Accountview_CSV_FileService:
                    return new AccountviewFileService();
                case SoftwareService.AfasOnline_WebService:
                    // Unlike Abab, the web services get their config through as with no default,
                    // so a missing or mistyped config reaches their constructor as null.
                    return new AfasOnlineWebservice(config as AfasOnlineConfig);
                case SoftwareService.AfasSB_WebService:
                    // The request-taking constructor is used only when the caller passes an
                    // HttpRequest; callers without one get the single-argument constructor.
                    return request == null ? new AfasSBWebservice(config as AfasSBConfig) : new AfasSBWebservice(config as AfasSBConfig, request);
                case SoftwareService.ExactGlobe_AB_WebService:
                    return new ExactGlobeABWebservice(config as ExactGlobeABWebServiceConfig);
                case SoftwareService.Muis_Webservice:
                    // Muis and SnelStart web services take their config as a string; any other
                    // object becomes null.
                    return new MuisWebservice(config as string);
                case SoftwareService.Reeleezee_webservice:
                    return new ReeleezeeWebservice(config as ReeleezeeWebServiceConfig);
                case SoftwareService.Twinfield_Webservice:
                    return request == null ? new TwinfieldWebservice(config as TwinfieldWebServiceConfig) : new TwinfieldWebservice(config as TwinfieldWebServiceConfig, request);
                case SoftwareService.snelstart_WebService:
                    return new SnelStartWebservice(config as string);
                default:
                    // Any value without a case, including an integer cast to the enum outside its
                    // range, throws NotSupportedException naming the value.
                    throw new NotSupportedException($"Boekhoudpakket {software} wordt niet ondersteund");
            }
        }
    }
}
