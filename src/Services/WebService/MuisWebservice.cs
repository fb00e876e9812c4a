/*
 * Posts accounting bookings to a SOAP web service using one shared session. ValidateConfigSettings
 * logs in, stores the session id and starts a timer that keeps the session alive, so it has to run
 * before any other remote call. Every later request sends the same key pair and session id.
 * DoBookingService first runs three lookups at once: the relation (created when missing), every
 * ledger of the booking rules, and the journal code. It posts the journal entry only when all
 * three pass. Logout ends the session and stops the timer, while Dispose stops the timer and
 * aborts the client without logging out.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Threading.Tasks;

using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.MuisWebReference;
using System.ServiceModel;
using System.Threading;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService
{
    /// <summary>
    /// Booking service that also takes a period and period year from its caller and can end its
    /// remote session through Logout; the journal entry uses the period and year as they stand when
    /// the booking is posted.
    /// </summary>
    internal class MuisWebservice : BookingService, IWebService, IDisposable, IHasPeriod, IHasPeriodYear, ILogOut
    {
        /// <summary>
        /// Environment code passed in by the constructor; it goes with every request as
        /// Omgevingscode.
        /// </summary>
        private readonly string AdministrationKey;
        private readonly string SubscriptionKey = "abcdefghijklmnopqrstuvwxyz";
        /// <summary>
        /// One SOAP client built in the constructor and shared by every call, including the timer
        /// callback.
        /// </summary>
        private readonly ws1SoapClient MuisClient;

        /// <summary>
        /// Session id set only by a successful login in ValidateConfigSettings; until then requests
        /// carry null.
        /// </summary>
        private string SessionID;

        /// <summary>
        /// Keep-alive timer, created on each successful login and disposed by Logout or Dispose.
        /// </summary>
        private Timer Timer;


        /// <summary>
        /// Both stay null until the setters are called, and are written as they are into the JR and
        /// PN columns of each journal row.
        /// </summary>
        private int? Period;
        private int? PeriodYear;

        public MuisWebservice(string administratieCode)
        {
            Name = SoftwareService.Muis_Webservice;

            this.AdministrationKey = administratieCode;

            // MUIS_URL overrides the default endpoint when it is set.
            string url = Environment.GetEnvironmentVariable("MUIS_URL") ?? "https://cloudswitch.imuisonline.com/ws1.asmx";
            // An https address gets transport-level security; any other scheme goes over plain
            // HTTP.
            BasicHttpBinding binding = new BasicHttpBinding(url.StartsWith("https") ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None);
            EndpointAddress endpoint = new EndpointAddress(url);
            this.MuisClient = new ws1SoapClient(binding, endpoint);

            // Switches the inherited validation rules for this service: journal code, book number
            // and BTW code are enabled, and the BTW card rule is disabled.
            this.Validation.EnableJournalCode();
            this.Validation.EnableBookNumber();
            this.Validation.EnableBtwCode();
            this.Validation.DisableBtwCard();
        }

        #region IBooking
        /// <summary>
        /// Checks the settings by actually logging in, so a valid result also leaves an open
        /// session and a running timer behind.
        /// </summary>
        public async override Task<Result> ValidateConfigSettings()
        {
            Result response = new Result { Valid = false };

            LoginResponse login = await MuisClient.LoginAsync(new LoginRequest
            {
                PartnerKey = SubscriptionKey,
                Omgevingscode = AdministrationKey
            });

            if (login.LoginResult)
            {
                response.Valid = true;
                SessionID = login.SessionId;
                // The due time of zero fires the first keep-alive at once, and then every 25
                // minutes after that.
                Timer = new Timer(KeepSessionAlive, "tick...", TimeSpan.Zero, TimeSpan.FromMinutes(25));
            }
            else
            {
                response.Errors.Add($"Een foutieve administratiesleutel ingevuld");
            }

            return response;
        }

        /// <summary>
        /// Returns the check errors without posting when the check fails; otherwise it returns the
        /// posting errors, if there are any.
        /// </summary>
        protected async override Task<Result> DoBookingService(Booking booking)
        {
            Result bookingResult = new Result { Valid = true };

            Result validateBooking = await Check(booking);
            if (validateBooking.Valid)
            {
                Result bookingStatus = await CreateBooking(booking);
                if (!bookingStatus.Valid)
                {
                    bookingResult.Valid = false;
                    bookingResult.Errors.AddRange(bookingStatus.Errors);
                }
            }
            else
            {
                bookingResult.Valid = false;
                bookingResult.Errors.AddRange(validateBooking.Errors);
            }

            return bookingResult;
        }

        #region setters

        public void SetPeriod(int? period)
        {
            this.Period = period;
        }

        public void SetPeriodYear(int? year)
        {
            this.PeriodYear = year;
        }
        #endregion


        #endregion
        #region private functions

        /// <summary>
        /// Builds a DataSet with one table named BOE and adds one row per booking rule. Every row
        /// repeats the booking-level fields (journal, relation code, book number, date,
        /// description, invoice number), and only the ledger, BTW code and amounts come from the
        /// rule. All rows are sent as a single journal entry.
        /// </summary>
        private async Task<Result> CreateBooking(Booking booking)
        {
            Result response = new Result { Valid = true };

            DataSet record = new DataSet();
            // BOE
            DataTable boe = new DataTable();
            boe.TableName = "BOE";
            boe.Columns.Add("JR", typeof(string));
            boe.Columns.Add("PN", typeof(string));
            boe.Columns.Add("DAGB", typeof(string));
            boe.Columns.Add("REK", typeof(string));
            boe.Columns.Add("TEGREK", typeof(string));
            boe.Columns.Add("BTW", typeof(string));
            boe.Columns.Add("BEDRBOEK", typeof(string));
            boe.Columns.Add("BEDRBTW", typeof(string));
            boe.Columns.Add("DAT", typeof(string));
            boe.Columns.Add("OMSCHR", typeof(string));
            boe.Columns.Add("BOEKSTUK", typeof(string));
            boe.Columns.Add("FACT", typeof(string));
            record.Tables.Add(boe);

            foreach (BookingRule bookingrule in booking.BookingRules)
            {
                DataRow boeData = boe.NewRow();
                boeData["JR"] = PeriodYear;
                boeData["PN"] = Period;
                boeData["DAGB"] = booking.JournalCode;               
                boeData["REK"] = booking.Relation.Code;                
                boeData["TEGREK"] = bookingrule.Ledger;
                boeData["BTW"] = bookingrule.Btw.Code;
                boeData["BEDRBOEK"] = bookingrule.PriceExclusive;
                boeData["BEDRBTW"] = bookingrule.Btw.Price;
                boeData["BOEKSTUK"] = booking.BookNumber;
                // The date is written as day-month-year, each part separated by a hyphen.
                boeData["DAT"] = string.Format("{0:dd-MM-yyyy}", booking.InvoiceDate);
                boeData["OMSCHR"] = booking.Description;
                boeData["FACT"] = booking.InvoiceNumber;
                boe.Rows.Add(boeData);
            }

            CreateJournaalpostResponse createJournaal = await MuisClient.CreateJournaalpostAsync(new CreateJournaalpostRequest
            {
                PartnerKey = SubscriptionKey,
                Omgevingscode = AdministrationKey,
                SessionId = SessionID,
                Journaalpost = record
            });

            // When posting fails, the fixed message comes first and the service's own error text
            // second.
            if (!createJournaal.CreateJournaalpostResult)
            {
                response.Errors.Add("Fout bij aanmaken journalpost");
                response.Errors.Add(createJournaal.Foutmelding);
                response.Valid = false;
            }
            
            return response;
        }

        /// <summary>
        /// Looks up the relation and creates it when the lookup fails. The lookup errors are copied
        /// into the result either way, but Valid turns false only when the create also fails. A
        /// newly added relation therefore gives a valid result that still carries errors, and Check
        /// shows those errors only when some other check fails.
        /// </summary>
        private async Task<Result> CheckCustomerAsync(Relation relation)
        {
            Result response = new Result { Valid = true };

            //serach customercode in relation holder
            Result checkCustomerCode = await CheckCustomerCodeAsync(relation.Code);
            if (!checkCustomerCode.Valid)
            {
                foreach (string error in checkCustomerCode.Errors)
                {
                    response.Errors.Add(error);
                }

                Result customerAdded = await AddCustomerAsync(relation);

                if (!customerAdded.Valid)
                {
                    foreach (string error in customerAdded.Errors)
                    {
                        response.Errors.Add(error);
                    }
                    response.Valid = false;
                }
            }

            return response;
        }



        /// <summary>
        /// Checks whether a relation with this exact code exists in the CRE table, or in the DEB
        /// table for sales bookings. An error is added both when the count is zero and when the
        /// call itself fails, and Valid is then set from the error count.
        /// </summary>
        private async Task<Result> CheckCustomerCodeAsync(string code)
        {
            Result response = new Result { Valid = true };

            string relationTable = "CRE";
            if (BookingType == Entities.BookingType.Sales)
            {
                relationTable = "DEB";
            }


            // The empty record set goes along with the request; the answer is read from the
            // Records of the response.
            DataSet record = new DataSet();
            DataSet tableStructure = new DataSet();

            //From https://www.imuis.nl/ahandleiding/www10/Webservice/v1/stamtabelrecords.html


            DataTable selectionData = new DataTable();
            // Each column carries its value as a default, so the single NewRow below picks up all
            // of the values as one selection row.
            selectionData.Columns.Add("TABLE", typeof(string)).DefaultValue = relationTable;
            // The tab separates the two field names that are selected.
            selectionData.Columns.Add("SELECTFIELDS", typeof(string)).DefaultValue = "NR\tNAAM";
            selectionData.Columns.Add("WHEREFIELDS", typeof(string)).DefaultValue = "NR";
            selectionData.Columns.Add("WHEREOPERATORS", typeof(string)).DefaultValue = "=";
            selectionData.Columns.Add("WHEREVALUES", typeof(string)).DefaultValue = code;
            selectionData.Columns.Add("ORDERBY", typeof(string)).DefaultValue = "NR";
            selectionData.Columns.Add("MAXRESULT", typeof(string)).DefaultValue = "0";
            selectionData.Columns.Add("PAGESIZE", typeof(string)).DefaultValue = "10000";
            selectionData.Columns.Add("SELECTPAGE", typeof(string)).DefaultValue = "1";
            selectionData.Rows.Add(selectionData.NewRow());
            tableStructure.Tables.Add(selectionData);


            GetStamtabelRecordsResponse checkcustomer = await MuisClient.GetStamtabelRecordsAsync(new GetStamtabelRecordsRequest
            {
                PartnerKey = SubscriptionKey,
                Omgevingscode = AdministrationKey,
                Selectie = tableStructure,
                Records = record,
                SessionId = SessionID
            });

            if (checkcustomer.GetStamtabelRecordsResult)
            {
                // The match count is read from the RECORDCOUNT field in the first row of the first
                // returned table.
                if (checkcustomer.Records.Tables[0].Rows[0].Field<int>("RECORDCOUNT") == 0)
                {
                    response.Errors.Add("Klantcode niet gevonden");
                }
            }
            else
            {
                response.Errors.Add("Fout bij opvragen klant neem contact op");
                response.Errors.Add(checkcustomer.Foutmelding);
            }

            if (response.Errors.Count > 0)
            {
                response.Valid = false;
            }
            return response;
        }


        /// <summary>
        /// Creates the relation in the same table that CheckCustomerCodeAsync searches. It sends a
        /// METADATA table that names the target table and a DATA table with one row of relation
        /// fields, both filled through column defaults.
        /// </summary>
        private async Task<Result> AddCustomerAsync(Relation relation)
        {
            Result response = new Result { Valid = true };

            string relationTable = "CRE";
            if (BookingType == Entities.BookingType.Sales)
            {
                relationTable = "DEB";
            }

            DataSet stamtabel = new DataSet();

            //From https://www.imuis.nl/ahandleiding/www10/Webservice/v1/createstamtabelrecord.html

            DataTable dataMeta = new DataTable();
            dataMeta.TableName = "METADATA";
            dataMeta.Columns.Add("TABLE", typeof(string)).DefaultValue = relationTable;
            dataMeta.Rows.Add(dataMeta.NewRow());


            DataTable data = new DataTable();
            data.TableName = "DATA";
            data.Columns.Add("NR", typeof(string)).DefaultValue = relation.Code;
            data.Columns.Add("ZKSL", typeof(string)).DefaultValue = relation.SearchCode;
            data.Columns.Add("NAAM", typeof(string)).DefaultValue = relation.Name;
            data.Columns.Add("STRAAT", typeof(string)).DefaultValue = relation.Street ;
            data.Columns.Add("HNR", typeof(string)).DefaultValue = relation.HouseNumber ;
            data.Columns.Add("POSTCD", typeof(string)).DefaultValue = relation.ZipCode;
            data.Columns.Add("PLAATS", typeof(string)).DefaultValue = relation.City;
            data.Columns.Add("LAND", typeof(string)).DefaultValue = relation.Country;
            data.Columns.Add("TEL", typeof(string)).DefaultValue = relation.Telephone;
            data.Columns.Add("FAX", typeof(string)).DefaultValue = relation.Fax;
            data.Columns.Add("EMAIL", typeof(string)).DefaultValue = relation.Email;
            data.Columns.Add("BNKIBAN", typeof(string)).DefaultValue = relation.Iban;

            //remove . from vatnumber.
            if(!string.IsNullOrEmpty(relation.VatNumber))
            {
                relation.VatNumber = relation.VatNumber.Replace(".", "");
            }

            data.Columns.Add("BTWNR", typeof(string)).DefaultValue = relation.VatNumber;
            data.Columns.Add("KVKNR", typeof(string)).DefaultValue = relation.Kvk;

            data.Rows.Add(data.NewRow());
            // The METADATA table is added before the DATA table.
            stamtabel.Tables.Add(dataMeta);
            stamtabel.Tables.Add(data);


            CreateStamTabelRecordResponse createcustomer = await MuisClient.CreateStamTabelRecordAsync(new CreateStamTabelRecordRequest
            {
                PartnerKey = SubscriptionKey,
                Omgevingscode = AdministrationKey,
                SessionId = SessionID,
                Stamtabel= stamtabel
            });

            if (!createcustomer.CreateStamTabelRecordResult)
            {
                response.Errors.Add("Fout bij aanmaken klant");
                response.Errors.Add(createcustomer.Foutmelding);
                response.Valid = false;
            }

            return response;
        }


        /// <summary>
        /// Runs one lookup per booking rule, one after another, against the GRB table. It gathers a
        /// not-found or call-failure error for each ledger and does not stop at the first problem.
        /// An empty rule list makes no calls and returns a valid result.
        /// </summary>
        private async Task<Result> GetLedgerCodeAsync(List<BookingRule> bookingRules)
        {
            Result response = new Result { Valid = true };

            foreach (BookingRule bookingrule in bookingRules)
            {
                DataSet record = new DataSet();
                DataSet tableStructure = new DataSet();

                //From https://www.imuis.nl/ahandleiding/www10/Webservice/v1/stamtabelrecords.html

                DataTable selectionData = new DataTable();

                selectionData.Columns.Add("TABLE", typeof(string)).DefaultValue = "GRB";
                selectionData.Columns.Add("SELECTFIELDS", typeof(string)).DefaultValue = "NR\tOMSCHR";
                selectionData.Columns.Add("WHEREFIELDS", typeof(string)).DefaultValue = "NR";
                selectionData.Columns.Add("WHEREOPERATORS", typeof(string)).DefaultValue = "=";
                selectionData.Columns.Add("WHEREVALUES", typeof(string)).DefaultValue = bookingrule.Ledger;
                selectionData.Columns.Add("ORDERBY", typeof(string)).DefaultValue = "NR";
                selectionData.Columns.Add("MAXRESULT", typeof(string)).DefaultValue = "2";
                selectionData.Columns.Add("PAGESIZE", typeof(string)).DefaultValue = "10000";
                selectionData.Columns.Add("SELECTPAGE", typeof(string)).DefaultValue = "1";
                selectionData.Rows.Add(selectionData.NewRow());
                tableStructure.Tables.Add(selectionData);


                // Each call uses a new selection and record set, so nothing carries over from one
                // rule to the next.
                GetStamtabelRecordsResponse checkLedger = await MuisClient.GetStamtabelRecordsAsync(new GetStamtabelRecordsRequest
                {
                    PartnerKey = SubscriptionKey,
                    Omgevingscode = AdministrationKey,
                    Selectie = tableStructure,
                    Records = record,
                    SessionId = SessionID
                });

                if (checkLedger.GetStamtabelRecordsResult)
                {
                    if (checkLedger.Records.Tables[0].Rows[0].Field<int>("RECORDCOUNT") == 0)
                    {
                        response.Errors.Add($"grootboek {bookingrule.Ledger} niet gevonden");
                    }

                }
                else
                {
                    response.Errors.Add("Fout bij opvragen grootboek neem contact op");
                    response.Errors.Add(checkLedger.Foutmelding);
                }

            }

            if (response.Errors.Count > 0)
            {
                response.Valid = false;
            }

            return response;
        }

        /// <summary>
        /// Same lookup pattern, against the DAGBOEK table, for the booking's journal code.
        /// </summary>
        private async Task<Result> GetJournalCodeAsync(string journalCode)
        {
            Result response = new Result { Valid = true };

            DataSet record = new DataSet();
            DataSet tableStructure = new DataSet();

            //From https://www.imuis.nl/ahandleiding/www10/Webservice/v1/stamtabelrecords.html

            DataTable selectionData = new DataTable();
            selectionData.Columns.Add("TABLE", typeof(string)).DefaultValue = "DAGBOEK";
            selectionData.Columns.Add("SELECTFIELDS", typeof(string)).DefaultValue = "NR\tOMSCHR";
            selectionData.Columns.Add("WHEREFIELDS", typeof(string)).DefaultValue = "NR";
            selectionData.Columns.Add("WHEREOPERATORS", typeof(string)).DefaultValue = "=";
            selectionData.Columns.Add("WHEREVALUES", typeof(string)).DefaultValue = journalCode;
            selectionData.Columns.Add("ORDERBY", typeof(string)).DefaultValue = "NR";
            selectionData.Columns.Add("MAXRESULT", typeof(string)).DefaultValue = "2";
            selectionData.Columns.Add("PAGESIZE", typeof(string)).DefaultValue = "10000";
            selectionData.Columns.Add("SELECTPAGE", typeof(string)).DefaultValue = "1";
            selectionData.Rows.Add(selectionData.NewRow());
            tableStructure.Tables.Add(selectionData);


            GetStamtabelRecordsResponse checkJournalCode = await MuisClient.GetStamtabelRecordsAsync(new GetStamtabelRecordsRequest
            {
                PartnerKey = SubscriptionKey,
                Omgevingscode = AdministrationKey,
                Selectie = tableStructure,
                Records = record,
                SessionId = SessionID
            });

            if (checkJournalCode.GetStamtabelRecordsResult)
            {
                // A count of zero means the journal code was not found; this is reported
                // separately from a failed call.
                if (checkJournalCode.Records.Tables[0].Rows[0].Field<int>("RECORDCOUNT") == 0)
                {
                    response.Errors.Add($"dagboek {journalCode} niet gevonden");
                }
            }
            else
            {
                response.Errors.Add("Fout bij opvragen dagboek neem contact op");
                response.Errors.Add(checkJournalCode.Foutmelding);
            }

            if (response.Errors.Count > 0)
            {
                response.Valid = false;
            }

            return response;
        }

        /// <summary>
        /// Starts all three checks before awaiting any of them, so their requests run at the same
        /// time on the shared client and session.
        /// </summary>
        private async Task<Result> Check(Booking booking)
        {
            Result response = new Result { Valid = false };

            Task<Result> customer = CheckCustomerAsync(booking.Relation);
            Task<Result> ledger = GetLedgerCodeAsync(booking.BookingRules);
            Task<Result> journalcode = GetJournalCodeAsync(booking.JournalCode);

            Task<Result>[] tasks = new Task<Result>[] { customer, ledger, journalcode };

            await Task.WhenAll(tasks);

            // When all three checks are valid, their errors are not copied, and that includes
            // relation-lookup errors left behind after a successful create.
            if(customer.Result.Valid && ledger.Result.Valid && journalcode.Result.Valid)
            {
                response.Valid = true;
            }
            else
            {
                // Errors are appended in a fixed order: relation first, then ledgers, then the
                // journal code.
                for (int i = 0; i < tasks.Length; i++)
                {
                    response.Errors.AddRange(tasks[i].Result.Errors);
                }
            }
            return response;
        }

        /// <summary>
        /// Timer callback that renews the current session. The state argument is not used, and any
        /// exception from the call is caught and dropped.
        /// </summary>
        private async void KeepSessionAlive(object state)
        {
            try
            {
                // Reads SessionID on every tick, so a later login's session is renewed without
                // creating a new client.
                KeepSessionResponse KeepAlive = await MuisClient.KeepSessionAsync(new KeepSessionRequest
                {
                    PartnerKey = SubscriptionKey,
                    Omgevingscode = AdministrationKey,
                    SessionId = SessionID
                });
            }
            catch (Exception)
            {
            }
        }

        #endregion

        /// <summary>
        /// Ends the remote session. The timer is disposed only when logout succeeds; on failure it
        /// keeps renewing the session and the service's error text is returned.
        /// </summary>
        public async Task<Result> Logout()
        {
            Result response = new Result { Valid = true };

            LogoutResponse logout = await MuisClient.LogoutAsync(new LogoutRequest
            {
                PartnerKey = SubscriptionKey,
                Omgevingscode = AdministrationKey,
                SessionId = SessionID
            });

            if (!logout.LogoutResult)
            {
                response.Valid = false;
                response.Errors.Add(logout.Foutmelding);
            }
            else
            {
                Timer?.Dispose();
            }

            return response;
        }

        /// <summary>
        /// Explicit interface member, so it is reached only through IDisposable, for example with a
        /// using statement.
        /// </summary>
        void IDisposable.Dispose()
        {
            Timer?.Dispose();
            // Abort drops the client connection at once instead of closing it gracefully, and no
            // logout is sent before it.
            MuisClient.Abort();
        }
    }
}
