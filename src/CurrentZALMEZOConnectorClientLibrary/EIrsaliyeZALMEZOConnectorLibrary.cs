/*
 * Wraps a WCF SOAP client for an electronic despatch-advice (irsaliye) service: it logs in, sends
 * and loads UBL despatch documents, queries, marks and archives them, answers received ones, and
 * writes downloaded content to disk. The constructor builds the binding, the port client and one
 * REQUEST_HEADERType object. Every later request reuses that object by reference, so the
 * SESSION_ID stored by ZALMEZOGetSession reaches all following calls. The intended order is:
 * construct, set ZALMEZOLogin and ZALMEZOPassw, call ZALMEZOGetSession, run operations, then call
 * ZALMEZOCloseSession. Outgoing UBL is deserialized, edited, reserialized, passed through
 * timeZoneRegex and base64-wrapped. The Test_* calls are timed through Measure and report failures
 * through NLog rather than throwing.
 */
using ConnectorClientSampleCommon.ZalmezoIrsaliyeService;
using elbelia.common.Ubltr.DespatchAdvice21;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using ReceiptAdvice = elbelia.common.Ubltr.ReceiptAdvice21;

namespace CurrentZALMEZOConnectorClientLibrary
{
    /// <summary>
    /// Each instance holds mutable state that every call reads and that login writes:
    /// _requestHeader and its SESSION_ID. One instance therefore serves one sequence of calls at a
    /// time, and two concurrent callers would share and overwrite the same header.
    /// </summary>
    public class EIrsaliyeZALMEZOConnectorLibrary
    {
        /// <summary>
        /// Created once in the constructor from the binding and endpoint built there, and never
        /// replaced. The URL, proxy and timeouts are fixed for the lifetime of the instance, and
        /// every service call in the class goes through this client.
        /// </summary>
        private EIrsaliyeZALMEZOPortClient _service;
        /// <summary>
        /// This single header object is assigned as REQUEST_HEADER on every request. Changes made
        /// to it, such as the SESSION_ID stored at login or the CHANNEL_NAME rewritten for non-PROD
        /// servers, carry over to all later calls.
        /// </summary>
        private REQUEST_HEADERType _requestHeader;
        private const string _incomingpath = @"C:\ZALMEZO";
        private const string _outgoingpath = @"C:\ZALMEZO";
        /// <summary>
        /// Serves only as the default value of the first parameter of ZALMEZOGetSession.
        /// </summary>
        private const int sessionTryCount = 2;
        /// <summary>
        /// The constructor overwrites this with its server argument. The value 5 is the only one
        /// that keeps the PROD channel naming; ZALMEZOGetSession checks it again on every login.
        /// </summary>
        public int ZALMEZOServer = 0; //TEST : 0 , 5:PROD
        public string ZALMEZOCorporate;
        /// <summary>
        /// Read at the moment ZALMEZOGetSession builds its LoginRequest, so both ZALMEZOLogin and
        /// ZALMEZOPassw must be assigned after construction and before login.
        /// </summary>
        public string ZALMEZOLogin;
        public string ZALMEZOPassw;
        public string ZALMEZOPostBox;

        public string ZALMEZOProxyServer;
        public string ZALMEZOProxyUser;
        public string ZALMEZOProxyPassw;

        /// <summary>
        /// Runs as a field initializer, before the constructor body, and reads the "Path" key from
        /// appSettings. A missing key makes the indexer return null, and the ToString call then
        /// throws NullReferenceException, so the instance cannot be built. The value is the folder
        /// that the listing files and downloaded contents are written to.
        /// </summary>
        private string _path = System.Configuration.ConfigurationSettings.AppSettings["Path"].ToString();
        private readonly string _sessionDestroyedMessage = "Aktif Session bulunamadi";
        public string ZALMEZOMessageResponseCaption = "ZALMEZO E-Dönüşüm::Uyarı";
        public string ZALMEZOMessageSystemCaption = "ZALMEZO E-Dönüşüm::Hata";
        /// <summary>
        /// A single static NLog logger shared by all instances; every Test_* method writes its
        /// progress and error details here.
        /// </summary>
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Matches a time of the form hh:mm:ss followed by a dot, exactly seven fractional digits,
        /// a sign and an hh:mm offset. Replacing the match with "$1" keeps only the hh:mm:ss part,
        /// so "10:15:30.1234567+03:00" becomes "10:15:30". A time with a different number of
        /// fractional digits, or without an offset, is left unchanged. The character class also
        /// admits a literal '|' in place of the sign.
        /// </summary>
        static Regex timeZoneRegex = new Regex(@"(\d{2}:\d{2}:\d{2})(\.\d{7}[\+|-]\d{2}:\d{2})");

        /// <summary>ZALMEZOServer ve ZALMEZOProxy* alanları kurucuda okunur: değerlerini buradan verin (server 5: PROD, diğerleri TEST).</summary>
        public EIrsaliyeZALMEZOConnectorLibrary(string url, int server = 0, string proxyServer = null, string proxyUser = null, string proxyPassw = null)
        {
            this.ZALMEZOServer = server;
            this.ZALMEZOProxyServer = proxyServer;
            this.ZALMEZOProxyUser = proxyUser;
            this.ZALMEZOProxyPassw = proxyPassw;
            // The binding is built in code rather than read from configuration, so each setting
            // below is fixed here. Each TimeSpan.Parse("00:01:00") gives one minute for close,
            // open, receive and send.
            BasicHttpBinding httpsbinding = new BasicHttpBinding();
            httpsbinding.Name = "IntegrationServiceSoap";
            httpsbinding.CloseTimeout = TimeSpan.Parse("00:01:00");
            httpsbinding.OpenTimeout = TimeSpan.Parse("00:01:00");
            httpsbinding.ReceiveTimeout = TimeSpan.Parse("00:01:00");
            httpsbinding.SendTimeout = TimeSpan.Parse("00:01:00");
            httpsbinding.AllowCookies = false;
            httpsbinding.BypassProxyOnLocal = false;
            httpsbinding.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
            // The buffer, pool, message and array limits are raised to int.MaxValue. Large
            // responses, such as downloaded PDF or ZIP contents, are then not rejected by the
            // default receive limit of 65536 bytes.
            httpsbinding.MaxBufferSize = int.MaxValue;
            httpsbinding.MaxBufferPoolSize = int.MaxValue;
            httpsbinding.MaxReceivedMessageSize = int.MaxValue;
            httpsbinding.MessageEncoding = WSMessageEncoding.Text;
            httpsbinding.TextEncoding = Encoding.UTF8;
            httpsbinding.TransferMode = TransferMode.Buffered;
            httpsbinding.UseDefaultWebProxy = true;
            httpsbinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            httpsbinding.ReaderQuotas.MaxBytesPerRead = 4096;
            httpsbinding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            // Transport security means the channel runs over HTTPS, and an http URL is rejected
            // when the channel is created. The server is authenticated by its certificate and the
            // client offers Windows credentials. The message-credential settings that follow apply
            // only in the message-based security modes.
            httpsbinding.Security.Mode = BasicHttpSecurityMode.Transport;
            httpsbinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
            httpsbinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            httpsbinding.Security.Transport.Realm = "";
            httpsbinding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.Certificate;
            httpsbinding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;

            // Builds the endpoint with no extra address headers. A null url throws
            // ArgumentNullException and a malformed one throws UriFormatException, either of which
            // stops construction before any client exists.
            System.ServiceModel.EndpointAddress endpoint = new System.ServiceModel.EndpointAddress(new Uri(url), new System.ServiceModel.Channels.AddressHeader[0]);
            // The proxy setup runs only when a proxy host is given; otherwise UseDefaultWebProxy
            // stays true and the system proxy settings apply.
            if (!string.IsNullOrEmpty(this.ZALMEZOProxyServer))
            {
                // A proxy user name selects Basic proxy authentication, and the credentials
                // themselves are attached to the client further down. Without a user name the
                // proxy is contacted without authentication.
                if (!string.IsNullOrEmpty(this.ZALMEZOProxyUser))
                    httpsbinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic; //Seçenekler None,Digest,NTml,Windows
                else
                    httpsbinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                httpsbinding.UseDefaultWebProxy = false;
                httpsbinding.ProxyAddress = new Uri($"http://{ZALMEZOProxyServer.Trim()}");
            }
            _service = new EIrsaliyeZALMEZOPortClient(httpsbinding, endpoint);
            // Proxy credentials go into ClientCredentials.UserName only when both the proxy host
            // and the proxy user are present. This matches the case in which Basic proxy
            // authentication was selected above.
            if (!string.IsNullOrEmpty(this.ZALMEZOProxyServer) && !string.IsNullOrEmpty(this.ZALMEZOProxyUser))
            {
                _service.ClientCredentials.UserName.UserName = ZALMEZOProxyUser;
                _service.ClientCredentials.UserName.Password = ZALMEZOProxyPassw;
            }

            // Starts the shared header. SESSION_ID is a "0" placeholder until ZALMEZOGetSession
            // replaces it. CLIENT_TXN_ID is one GUID set here; the shown code never renews it per
            // request.
            _requestHeader = new REQUEST_HEADERType();
            _requestHeader.SESSION_ID = "0";
            _requestHeader.CLIENT_TXN_ID = System.Guid.NewGuid().ToString();
            _requestHeader.APPLICATION_NAME = "ZALMEZO MINI CONNECTOR v1.0";
            // Yields "PROD company" when the server value is 5 and "TEST company" for any other
            // value. For non-PROD servers ZALMEZOGetSession later overwrites this with "TEST".
            _requestHeader.CHANNEL_NAME = $"{((this.ZALMEZOServer == 5) ? "PROD" : "TEST")} company";
            _requestHeader.HOSTNAME = "ZALMEZO MINI CONNECTOR v1.0";
            // ACTION_DATE is the construction time. Login refreshes it, but other calls send
            // whatever value was set last, so it can lag behind the actual request time.
            _requestHeader.ACTION_DATE = DateTime.Now;
            _requestHeader.ACTION_DATESpecified = true;
            _requestHeader.REASON = "E-fatura/E-Arşiv gönder-al-CANLI";
            _requestHeader.COMPRESSED = "N";
        }

        /// <summary>
        /// E-Irsaliye ZALMEZO Endpointine login olur.
        /// </summary>
        /// <returns>SESSION_ID bilgisi gelir, hata durumunda hata mesajı gelir.</returns>
        public string ZALMEZOGetSession(int outOfFuncCount = sessionTryCount, int sessionExperimentCount = 0)
        {
            // Returns the new SESSION_ID on success and the exception message on any failure, both
            // as a string. A caller must therefore tell them apart by content. After a failure the
            // shared header keeps its previous SESSION_ID.
            Exception innerEx = null;
            string sessionid = String.Empty;
            try
            {
                LoginRequest request = new LoginRequest();
                request.USER_NAME = this.ZALMEZOLogin;
                request.PASSWORD = this.ZALMEZOPassw;
                // This assigns the shared header itself, not a copy, so the field assignments
                // below permanently change the header that every later request sends.
                request.REQUEST_HEADER = _requestHeader;
                request.REQUEST_HEADER.ACTION_DATE = DateTime.Now;
                request.REQUEST_HEADER.ACTION_DATESpecified = true;
                request.REQUEST_HEADER.APPLICATION_NAME = "ZALMEZO MINI CONNECTOR v1.0";
                // For any server value other than 5, the channel, compression flag, host name and
                // reason are overwritten with test values. Because the header is shared, those
                // values stay in place for all later calls of this instance.
                if (this.ZALMEZOServer != 5) // PROD'da kurucunun zarf bilgileri kalır
                {
                    request.REQUEST_HEADER.CHANNEL_NAME = "TEST";
                    request.REQUEST_HEADER.COMPRESSED = "N";
                    request.REQUEST_HEADER.HOSTNAME = "host01.example";
                    request.REQUEST_HEADER.REASON = "E-fatura/E-Arşiv gönder-al testleri için";
                }

                // The call is synchronous and is bounded by the one-minute send and receive
                // timeouts set in the constructor.
                LoginResponse response = _service.Login(request);
                // Storing the ID on the shared header is what authenticates every later operation.
                // If the response carries a null SESSION_ID, the header receives null.
                this._requestHeader.SESSION_ID = response.SESSION_ID;

                return response.SESSION_ID;
            }
            catch (System.ServiceModel.FaultException<REQUEST_ERRORType> requestError)
            {
                return requestError.Message;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                innerEx = ex;
                return ex.Message;
            }
            catch (System.Exception ex)
            {
                innerEx = ex;
                return ex.Message;
            }
        }

        /// <summary>
        /// E-Irsaliye ZALMEZO Endpointine login olduktan sonra kullanacağınız ZALMEZOGetSession() ile aldığınız SESSION_ID sonrasında işiniz bittiğinde ZALMEZO endpointinde ki sessionlarınızı sonlandırmak için kullanacağınız metod
        /// </summary>
        /// <returns>Başarılı ise 0, hata durumunda 1 gelir.</returns>
        public int ZALMEZOCloseSession()
        {
            // Sends the shared header, with its current SESSION_ID, in a logout request. Returns 0
            // when the call completes and 1 when any exception is raised; exceptions are not
            // passed on. SESSION_ID is not reset afterwards, so a new ZALMEZOGetSession call is
            // needed before further operations.
            Exception innerEx = null;
            int responsecode = 1;
            try
            {
                LogoutRequest request = new LogoutRequest();
                request.REQUEST_HEADER = this._requestHeader;

                LogoutResponse response = _service.Logout(request);
                return 0;
            }
            catch (FaultException<REQUEST_ERRORType> ex) { innerEx = ex; }
            catch (FaultException ex) { innerEx = ex; }
            catch (System.Exception ex) { innerEx = ex; }
            finally { }
            return responsecode;
        }

        /// <summary>
        /// Birden fazla irsaliye UBL dosyasını SendDespatch ile gönderir.
        /// </summary>
        /// <param name="ubldir">UBL'lerin nerede olduğu.</param>
        /// <param name="ublfilepaths">DosyalarinYolu.</param>
        /// <param name="createUUID">default:true , ubl dosyasındaki UUID'ı değiştirmemek için false olarak set ediniz.</param>
        public void SendDespatchMultiple(string ubldir, string[] ublfilepaths, int multiplexcount = 1, bool createUUID = true, string invoiceid = null, string pk = null, string gb = null, string receiverMail = null, string receiverVKNTCKN = null, string senderVKNTCKN = null, string mobile = null, bool generateInvoiceID = false)
        {
            try
            {
                // Each file name yields one DESPATCH, and all of them travel in a single
                // SendDespatch request. A failure on any file therefore aborts the whole batch
                // before anything is sent.
                List<DESPATCH> lst = new List<DESPATCH>();
                foreach (string fileName in ublfilepaths)
                {
                    // Path.Combine returns fileName unchanged when it is already rooted, so an
                    // absolute entry in ublfilepaths ignores ubldir.
                    string filepath = Path.Combine(ubldir, fileName);
                    byte[] rawBytes = File.ReadAllBytes(filepath);
                    // The file bytes are decoded as UTF-8 and deserialized into the UBL object
                    // model, which is then edited in place before being serialized again.
                    DespatchAdviceType irsaliye = DespatchAdviceType.DeserializeF(Encoding.UTF8.GetString(rawBytes));
                    // With createUUID true, the default, every document gets a fresh GUID so it
                    // can be sent again as a new document. With false, the file's own UUID is
                    // kept. Either way the file must contain a UUID element, because UUID.Value is
                    // written or kept on it.
                    if (createUUID) irsaliye.UUID.Value = System.Guid.NewGuid().ToString();

                    if (irsaliye.ID == null) irsaliye.ID = new IDType();
                    // A non-empty invoiceid replaces the document ID. An ID element is created
                    // above so this assignment cannot fail on a document that has no ID.
                    if (!string.IsNullOrEmpty(invoiceid)) irsaliye.ID.Value = invoiceid;

                    // The receiver identifier comes from receiverVKNTCKN when given; otherwise it
                    // is the first customer PartyIdentification whose schemeID is "VKN" or "TCKN".
                    // When no such entry exists, First throws InvalidOperationException, the outer
                    // catch shows it, and no request is sent. The sender identifier is resolved
                    // the same way from the supplier party.
                    string fileReceiverVKNTCKN = !string.IsNullOrEmpty(receiverVKNTCKN) ? receiverVKNTCKN : irsaliye.DeliveryCustomerParty.Party.PartyIdentification.Where(t => t.ID.schemeID == "VKN" || t.ID.schemeID == "TCKN").First().ID.Value;
                    string fileSenderVKNTCKN = !string.IsNullOrEmpty(senderVKNTCKN) ? senderVKNTCKN : irsaliye.DespatchSupplierParty.Party.PartyIdentification.Where(t => t.ID.schemeID == "VKN" || t.ID.schemeID == "TCKN").First().ID.Value;

                    // Applied after the invoiceid override, so when generateInvoiceID is true this
                    // fixed ID wins over any invoiceid given.
                    if (generateInvoiceID) irsaliye.ID.Value = "ABC2009123456789";

                    CheckUserRequest checkUserRequest = new CheckUserRequest();
                    checkUserRequest.USER = new GIBUSER();
                    checkUserRequest.USER.IDENTIFIER = fileReceiverVKNTCKN;
                    checkUserRequest.REQUEST_HEADER = _requestHeader;
                    // One CheckUser round trip is made per file, with the resolved receiver
                    // identifier and the shared session header, before the DESPATCH is built.
                    GIBUSER[] kullanicilar = _service.CheckUser(checkUserRequest);

                    DESPATCH despatch = new DESPATCH();
                    // The envelope maps the resolved identifiers to SENDER and RECEIVER, and the
                    // gb and pk parameters to FROM and TO. If gb or pk are not given, FROM and TO
                    // stay null.
                    despatch.HEADER = new DESPATCHHEADER()
                    {
                        SENDER = fileSenderVKNTCKN,
                        FROM = gb,
                        RECEIVER = fileReceiverVKNTCKN,
                        TO = pk,
                        EARCHIVE = false,
                    };

                    string irsaliyeXML = irsaliye.SerializeF();
                    // Serialization can emit times with seven fractional digits and an offset. The
                    // regex strips both parts, so "14:05:09.0000000+03:00" is sent as "14:05:09".
                    // The stripped XML is then re-encoded as UTF-8 into the base64 content.
                    irsaliyeXML = timeZoneRegex.Replace(irsaliyeXML, "$1");
                    rawBytes = Encoding.UTF8.GetBytes(irsaliyeXML);
                    despatch.CONTENT = new base64Binary() { Value = rawBytes };

                    lst.Add(despatch);
                }

                // The request-level RECEIVER is taken from the first despatch only, so all files
                // in one call go to that identifier and alias. An empty ublfilepaths leaves lst
                // empty, lst[0] throws ArgumentOutOfRangeException, and the error is shown in a
                // message box.
                SendDespatchRequest request = new SendDespatchRequest();
                request.REQUEST_HEADER = _requestHeader;
                request.RECEIVER = new SendDespatchRequestRECEIVER()
                {
                    vkn = lst[0].HEADER.RECEIVER,
                    alias = lst[0].HEADER.TO
                };
                request.DESPATCH = lst.ToArray();

                // The response is not examined. From the caller's side, success shows only as the
                // absence of a message box.
                SendDespatchResponse response = _service.SendDespatch(request);
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                // Errors are shown in a modal Windows Forms message box, which blocks the calling
                // thread until it is dismissed, and nothing is passed back to the caller. This
                // method therefore needs an interactive desktop session.
                System.Windows.Forms.MessageBox.Show(requestError.ToString());
            }
            catch (System.ServiceModel.FaultException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Bir UBL dosyasından multiplexcount kadar irsaliye oluşturup hepsini tek bir LoadDespatch isteği ile yükler.
        /// </summary>
        /// <param name="ublfilefullpath">UBL dosyasının yeri ve adı.</param>
        /// <param name="multiplexcount">Gönderilecek toplam irsaliye UBL sayisi.</param>
        /// <param name="despatchUUID">default:null , ubl dosyasındaki UUID'ı burada belirleyebilirsiniz, boş ise her irsaliye için yeni UUID oluşturulur.</param>
        /// <param name="despatchid">default:null , ubl dosyasındaki ID'yi runtime da değiştirmek için kullanabilirsiniz.</param>
        /// <param name="receiverPostBox">default:urn:mail:defaultpk@edmbilisim.com.tr</param>
        /// <param name="receiverVkn">default:null , verilirse ubl'deki alıcı VKN/TCKN'si bununla değiştirilir.</param>
        /// <param name="senderPostBox">default:urn:mail:defaultgb@edmbilisim.com.tr</param>
        /// <param name="senderVkn">default:null</param>
        public void Test_LoadDespatchMultiTest(string ublfilefullpath, int multiplexcount = 1, string despatchUUID = null, string despatchid = null, string receiverPostBox = "urn:mail:defaultpk@edmbilisim.com.tr", string receiverVkn = null, string senderPostBox = "urn:mail:defaultgb@edmbilisim.com.tr", string senderVkn = null, bool? generateDespatchNumberOnLoad = null, string serialRequested = null)
        {
            // Loads one UBL file and turns it into multiplexcount DESPATCH entries, which go to
            // the service in one LoadDespatch call. With multiplexcount zero or negative, the loop
            // adds nothing and an empty array is sent.
            try
            {
                logger.Info("LoadDespatch from file test...");
                List<DESPATCH> lst = new List<DESPATCH>();

                byte[] fileBytes = File.ReadAllBytes(ublfilefullpath);
                // The file is deserialized once, and the loop mutates that same object. Each
                // iteration serializes a snapshot into its own byte array, so later changes do not
                // alter DESPATCH entries already added to the list.
                DespatchAdviceType t_ubl_despatch = DespatchAdviceType.DeserializeF(Encoding.UTF8.GetString(fileBytes));
                for (int i = 0; i < multiplexcount; i++)
                {
                    // With no despatchUUID, each copy gets its own GUID, so multiplexcount 3 gives
                    // three different UUIDs. With a despatchUUID, all three copies carry the same
                    // UUID. The IsNullOrWhiteSpace test already covers the empty case.
                    if (string.IsNullOrEmpty(despatchUUID) || string.IsNullOrWhiteSpace(despatchUUID))
                    {
                        t_ubl_despatch.UUID.Value = System.Guid.NewGuid().ToString();
                    }
                    else
                    {
                        t_ubl_despatch.UUID.Value = despatchUUID;
                    }
                    if (t_ubl_despatch.ID == null) t_ubl_despatch.ID = new IDType();

                    if (!string.IsNullOrEmpty(despatchid)) t_ubl_despatch.ID.Value = despatchid;

                    // A given receiverVkn overwrites the first VKN or TCKN identification of the
                    // delivery customer. Because the object is reused, the change stays for all
                    // copies. If no such identification exists, First throws and the whole call
                    // ends in the general catch.
                    if (receiverVkn != null)
                        t_ubl_despatch.DeliveryCustomerParty.Party.PartyIdentification
                            .Where(t => t.ID.schemeID == "VKN" || t.ID.schemeID == "TCKN")
                            .First().ID.Value = receiverVkn;
                    string ubltrxmlsource = t_ubl_despatch.SerializeF();
                    ubltrxmlsource = timeZoneRegex.Replace(ubltrxmlsource, @"$1");
                    fileBytes = Encoding.UTF8.GetBytes(ubltrxmlsource);
                    DESPATCH despatch = new DESPATCH();
                    // The envelope ID and UUID are copied from the object as it stands in this
                    // iteration, so they match the serialized content exactly.
                    despatch.ID = t_ubl_despatch.ID.Value;
                    despatch.UUID = t_ubl_despatch.UUID.Value;
                    // The envelope takes sender and receiver straight from the parameters, not
                    // from the UBL. When senderVkn or receiverVkn are not given they stay null,
                    // and the receiver override above is skipped too.
                    despatch.HEADER = new DESPATCHHEADER()
                    {
                        SENDER = senderVkn,
                        FROM = senderPostBox,
                        RECEIVER = receiverVkn,
                        TO = receiverPostBox,
                        DESPATCHSERIAL_REQUESTED = serialRequested
                    };
                    despatch.CONTENT = new base64Binary() { Value = fileBytes };
                    lst.Add(despatch);
                }
                LoadDespatchRequest request;
                request = new LoadDespatchRequest();
                request.REQUEST_HEADER = _requestHeader;
                request.DESPATCH = lst.ToArray();

                // The pattern test is true only when the nullable holds a value. For null,
                // GENERATEDESPATCHIDONLOAD keeps its default and no request field is set here.
                if (generateDespatchNumberOnLoad is bool)
                    request.GENERATEDESPATCHIDONLOAD = (bool)generateDespatchNumberOnLoad;

                // Measure runs the service call, prints its elapsed milliseconds to the console
                // and returns the response unchanged. An exception from the call skips the
                // printout and reaches the catches below.
                LoadDespatchResponse response = Measure<LoadDespatchRequest, LoadDespatchResponse>((r) =>
                {
                    return _service.LoadDespatch(r);
                }, request);
                // If the response has no REQUEST_RETURN, this line throws NullReferenceException,
                // which the general catch logs even though the load itself succeeded.
                logger.Info("Ok " + response.REQUEST_RETURN.INTL_TXN_ID.ToString());
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                // For a typed service fault, the fault detail is serialized to XML and the long
                // error description is logged.
                var xmlreqError = xmlSerializeObject(requestError.Detail);
                logger.Error($"requestError ERROR_LONG_DES:" + requestError.Detail.ERROR_LONG_DES);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                // Any other SOAP fault is logged field by field: code, data, message, reason, and
                // finally the full exception text with its stack trace.
                logger.Error($"FaultException catched:");
                logger.Error($"FaultException fault code:" + ex.Code?.ToString());
                logger.Error($"FaultException fault details:" + ex.Data?.ToString());
                logger.Error($"FaultException fault message:" + ex.Message?.ToString());
                logger.Error($"FaultException fault reason:" + ex.Reason?.ToString());
                logger.Error($"FaultException :" + ex.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception catched:");
                logger.Error($"Exception data:" + ex.Data?.ToString());
                logger.Error($"Exception message:" + ex.ToString());
            }
        }

        /// <summary>
        /// İrsaliyeleri get et
        /// </summary>
        /// <param name="uuid">irsaliye uuid'si eğer listelenmesini istiyorsanız buraya yazınız. default:""</param>
        /// <param name="contenttype">default:"XML", xml haricinde PDF ve ZIP desteklenmektedir.</param>
        /// <param name="direction">default: OUT</param>
        /// <param name="limit">default: 10</param>
        /// <returns>Gelen irsaliyeler.</returns>
        public DESPATCH[] Test_GetDespatch(bool downloadcontent = false, string uuid = "", string contenttype = "XML", bool read_included =true, string direction = "OUT", int limit = 10, string irsaliyeno = null, string irsaliyeuuid = null)
        {
            // Returns the despatches found, or null when the service call itself fails. If a later
            // step fails, for example a file write, the catch logs it and the array already
            // fetched is still returned.
            DESPATCH[] lst = null;
            try
            {
                logger.Info("GetDespatch test...");
                GetDespatchRequest request = new GetDespatchRequest();
                // Both the issue-date window and the creation-date (CR_) window run from 200 days
                // before today's midnight to tomorrow's midnight, so everything dated today is
                // included. LIMIT caps the count, and UUID narrows the search when it is not
                // empty.
                request.DESPATCH_SEARCH_KEY = new GetDespatchRequestDESPATCH_SEARCH_KEY()
                {
                    DIRECTION = direction,
                    START_DATE = DateTime.Now.Date.AddDays(-200),
                    START_DATESpecified = true,
                    END_DATE = DateTime.Now.Date.AddDays(1),
                    END_DATESpecified = true,
                    CR_START_DATE = DateTime.Now.Date.AddDays(-200),
                    CR_START_DATESpecified = true,
                    CR_END_DATE = DateTime.Now.Date.AddDays(1),
                    CR_END_DATESpecified = true,
                    LIMIT = limit,
                    UUID = uuid
                };
                // With downloadcontent false, the default, "Y" is sent, CONTENT comes back null,
                // and the file-writing branch below is skipped for every item.
                request.HEADER_ONLY = downloadcontent ? "N" : "Y"; //if Y yollayacak olursa zarf xml ve content gelmeyecek..
                // The comparison is exact and case-sensitive, so "pdf" or any unknown value falls
                // back to XML.
                request.DESPATCH_CONTENT_TYPE = contenttype == "XML" ? DESPATCH_CONTENT_TYPE.XML :
                                                contenttype == "PDF" ? DESPATCH_CONTENT_TYPE.PDF :
                                                contenttype == "ZIP" ? DESPATCH_CONTENT_TYPE.ZIP :
                                                DESPATCH_CONTENT_TYPE.XML;

                request.REQUEST_HEADER = _requestHeader;

                // The lambda ignores its parameter and closes over request. Since Measure passes
                // in that same object, the call is the same either way.
                lst = Measure<GetDespatchRequest, DESPATCH[]>((r) =>
                {
                    return _service.GetDespatch(request);
                }, request);

                // A null result from the service makes Count throw ArgumentNullException, which
                // the general catch logs, and the method then returns null.
                logger.Info($"{lst.Count()} adet, OK");

                var results = new StringBuilder();
                var results2 = new StringBuilder();
                foreach (DESPATCH item in lst)
                {
                    if (item.CONTENT != null)
                    {
                        string extension = ".xml";
                        // The extension is chosen by substring of the content type:
                        // "application/pdf" gives .pdf, a value containing "zip" gives .zip, and
                        // anything else gives .xml. A null contentType throws
                        // NullReferenceException and ends the loop for all remaining items.
                        if (item.CONTENT.contentType.Contains("pdf"))
                            extension = ".pdf";
                        else if (item.CONTENT.contentType.Contains("zip"))
                            extension = ".zip";

                        // The file name is the document ID plus the extension, resolved inside
                        // _path. An ID that would escape that folder, such as one containing
                        // "..\", is logged as a warning and not saved. An existing file with the
                        // same name is overwritten.
                        string outputFile = ResolveOutputFile(item.ID + extension);
                        if (outputFile != null)
                            File.WriteAllBytes(outputFile, item.CONTENT.Value);
                        else
                            logger.Warn($"Dosya adı çıktı klasörü dışında, kaydedilmedi: {item.ID}");
                    }
                    // One tab-separated line per document goes into the list file. The added
                    // "\r\n" on top of AppendLine leaves an empty line after each entry. A null
                    // HEADER throws here.
                    results.AppendLine("UUID=" + item.UUID + "\tID=" + item.ID + "\tSTATUS=" + item.HEADER.STATUS + "\tSTATUS_DESCRIPTION=" + item.HEADER.STATUS_DESCRIPTION + "\tFROM=" + item.HEADER.FROM + "\tTO=" + item.HEADER.TO + "\tSUPPLIER=" + item.HEADER.SUPPLIER + "\tCUSTOMER=" + item.HEADER.CUSTOMER + "\tSENDER=" + item.HEADER.SENDER + "\tRECEIVER=" + item.HEADER.RECEIVER + "\r\n");
                    results2.AppendLine("--------------------------------------------------------------------------------------------------------");
                }

                // Both text files are rewritten from scratch on every call, directly under _path.
                // Only the first holds data; the second receives one separator line per document.
                File.WriteAllBytes(Path.Combine(_path, "GetDespatch - List.txt"), Encoding.UTF8.GetBytes(results.ToString()));
                File.WriteAllBytes(Path.Combine(_path, "GetDespatch - Response.txt"), Encoding.UTF8.GetBytes(results2.ToString()));
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                var xmlreqError = xmlSerializeObject(requestError.Detail);
                logger.Error($"FaultException with RequestFault catched:");
                logger.Error($"requestError XML:" + xmlreqError);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                logger.Error($"FaultException catched:");
                logger.Error($"FaultException fault code:" + ex.Code?.ToString());
                logger.Error($"FaultException fault details:" + ex.Data?.ToString());
                logger.Error($"FaultException fault message:" + ex.Message?.ToString());
                logger.Error($"FaultException fault reason:" + ex.Reason?.ToString());
                logger.Error($"FaultException :" + ex.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception catched:");
                logger.Error($"Exception data:" + ex.Data?.ToString());
                logger.Error($"Exception message:" + ex.ToString());
            }
            return lst;
        }

        public void Test_GetDespatchStatus(string faturaNo)
        {
            try
            {
                // The request identifies the document only by the UUID written into it below and
                // by the OUT direction, and logs the returned status code and its description.
                logger.Info("GetDespatchStatus test...");
                GetDespatchStatusRequest request = new GetDespatchStatusRequest()
                {
                    REQUEST_HEADER = _requestHeader,
                    DESPATCH = new DESPATCH()
                    {
                        UUID = "406d6ee2-a549-46d6-8891-b5cab81b3cae",
                        HEADER = new DESPATCHHEADER()
                        {
                            DIRECTION = "OUT"
                        }
                    }
                };
                GetDespatchStatusResponse response = Measure<GetDespatchStatusRequest, GetDespatchStatusResponse>((r) =>
                {
                    return _service.GetDespatchStatus(request);
                }, request);
                // A response without DESPATCH_STATUS throws NullReferenceException here, which the
                // general catch logs.
                logger.Info($"Ok {response.DESPATCH_STATUS.STATUS} ({response.DESPATCH_STATUS.STATUS_DESCRIPTION})");
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                var xmlreqError = xmlSerializeObject(requestError.Detail);
                logger.Error($"FaultException with RequestFault catched:");
                logger.Error($"requestError XML:" + xmlreqError);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                logger.Error($"FaultException catched:");
                logger.Error($"FaultException fault code:" + ex.Code?.ToString());
                logger.Error($"FaultException fault details:" + ex.Data?.ToString());
                logger.Error($"FaultException fault message:" + ex.Message?.ToString());
                logger.Error($"FaultException fault reason:" + ex.Reason?.ToString());
                logger.Error($"FaultException :" + ex.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception catched:");
                logger.Error($"Exception data:" + ex.Data?.ToString());
                logger.Error($"Exception message:" + ex.ToString());
            }
        }

        public void Test_MarkDespatch_asRead()
        {
            try
            {
                logger.Info("MARK Despatch test...");
                // Marks the listed despatch, identified by its ID only, as READ. valueSpecified
                // must be true, or the serializer omits the value.
                MarkDespatchRequest request = new MarkDespatchRequest()
                {
                    REQUEST_HEADER = _requestHeader,
                    MARK = new MarkDespatchRequestMARK()
                    {
                        valueSpecified = true,
                        value = MarkDespatchRequestMARKValue.READ,
                        DESPATCH = new DESPATCH[] {
                            new DESPATCH()
                            {
                                ID="ARD2020000000001"
                            }
                        }
                    }
                };
                MarkDespatchResponse response = Measure<MarkDespatchRequest, MarkDespatchResponse>((r) =>
                {
                    return _service.MarkDespatch(r);
                }, request);
                logger.Info("Ok");

                // The same request object is sent a second time, and "Ok2" is logged only if the
                // repeat also succeeds. If the first call throws, the second is never attempted.
                response = Measure<MarkDespatchRequest, MarkDespatchResponse>((r) =>
                {
                    return _service.MarkDespatch(r);
                }, request);
                logger.Info("Ok2");
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                var xmlreqError = xmlSerializeObject(requestError.Detail);
                logger.Error($"FaultException with RequestFault catched:");
                logger.Error($"requestError XML:" + xmlreqError);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                logger.Error($"FaultException catched:");
                logger.Error($"FaultException fault code:" + ex.Code?.ToString());
                logger.Error($"FaultException fault details:" + ex.Data?.ToString());
                logger.Error($"FaultException fault message:" + ex.Message?.ToString());
                logger.Error($"FaultException fault reason:" + ex.Reason?.ToString());
                logger.Error($"FaultException :" + ex.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception catched:");
                logger.Error($"Exception data:" + ex.Data?.ToString());
                logger.Error($"Exception message:" + ex.ToString());
            }
        }

        public void Test_MarkDespatch_asUnread()
        {
            try
            {
                logger.Info("UNMARK Despatch test...");
                // Marks three despatches as UNREAD in one request. A fault for any of them ends
                // the whole call in the catches below.
                MarkDespatchRequest request = new MarkDespatchRequest()
                {
                    REQUEST_HEADER = _requestHeader,
                    MARK = new MarkDespatchRequestMARK()
                    {
                        valueSpecified = true,
                        value = MarkDespatchRequestMARKValue.UNREAD,
                        DESPATCH = new DESPATCH[] {
                            new DESPATCH()
                            {
                                ID="ZALMEZO2015000000039"
                            },
                            new DESPATCH()
                            {
                                ID="ZALMEZO2015000000038"
                            },
                            new DESPATCH()
                            {
                                ID="ZALMEZO2015000000037"
                            }
                        }
                    }
                };
                MarkDespatchResponse response = Measure<MarkDespatchRequest, MarkDespatchResponse>((r) =>
                {
                    return _service.MarkDespatch(r);
                }, request);
                logger.Info("Ok");
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                var xmlreqError = xmlSerializeObject(requestError.Detail);
                logger.Error($"FaultException with RequestFault catched:");
                logger.Error($"requestError XML:" + xmlreqError);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                logger.Error($"FaultException catched:");
                logger.Error($"FaultException fault code:" + ex.Code?.ToString());
                logger.Error($"FaultException fault details:" + ex.Data?.ToString());
                logger.Error($"FaultException fault message:" + ex.Message?.ToString());
                logger.Error($"FaultException fault reason:" + ex.Reason?.ToString());
                logger.Error($"FaultException :" + ex.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception catched:");
                logger.Error($"Exception data:" + ex.Data?.ToString());
                logger.Error($"Exception message:" + ex.ToString());
            }
        }

        public void Test_ArchiveDespatch()
        {
            try
            {
                logger.Info("ARCHIVE Despatch test...");
                // ARCHIVE takes a mix of references: one entry gives only an ID, the other only a
                // UUID, and both go in the same request.
                ArchiveDespatchRequest request = new ArchiveDespatchRequest()
                {
                    REQUEST_HEADER = _requestHeader,
                    ARCHIVE = new ArchiveDespatchRequestARCHIVE()
                    {
                        valueSpecified = true,
                        value = ArchiveDespatchRequestARCHIVEValue.ARCHIVE,
                        DESPATCH = new DESPATCH[] {
                            new DESPATCH()
                            {
                                ID="YSN2017000000004"
                            },
                            new DESPATCH()
                            {
                                UUID="63e00f3b-5741-430d-b43a-7e4e0ae8021d"
                            }
                        }
                    }
                };
                ArchiveDespatchResponse response = Measure<ArchiveDespatchRequest, ArchiveDespatchResponse>((r) =>
                {
                    return _service.ArchiveDespatch(r);
                }, request);
                logger.Info("Ok");
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                var xmlreqError = xmlSerializeObject(requestError.Detail);
                logger.Error($"FaultException with RequestFault catched:");
                logger.Error($"requestError XML:" + xmlreqError);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                logger.Error($"FaultException catched:");
                logger.Error($"FaultException fault code:" + ex.Code?.ToString());
                logger.Error($"FaultException fault details:" + ex.Data?.ToString());
                logger.Error($"FaultException fault message:" + ex.Message?.ToString());
                logger.Error($"FaultException fault reason:" + ex.Reason?.ToString());
                logger.Error($"FaultException :" + ex.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception catched:");
                logger.Error($"Exception data:" + ex.Data?.ToString());
                logger.Error($"Exception message:" + ex.ToString());
            }
        }

        public void Test_DeArchiveDespatch()
        {
            try
            {
                logger.Info("DEARCHIVE Despatch test...");
                // Identical to Test_ArchiveDespatch except for the DEARCHIVE value, so running it
                // after the archive test targets the same two documents.
                ArchiveDespatchRequest request = new ArchiveDespatchRequest()
                {
                    REQUEST_HEADER = _requestHeader,
                    ARCHIVE = new ArchiveDespatchRequestARCHIVE()
                    {
                        valueSpecified = true,
                        value = ArchiveDespatchRequestARCHIVEValue.DEARCHIVE,
                        DESPATCH = new DESPATCH[] {
                            new DESPATCH()
                            {
                                ID="YSN2017000000004"
                            },
                            new DESPATCH()
                            {
                                UUID="63e00f3b-5741-430d-b43a-7e4e0ae8021d"
                            }
                        }
                    }
                };
                ArchiveDespatchResponse response = Measure<ArchiveDespatchRequest, ArchiveDespatchResponse>((r) =>
                {
                    return _service.ArchiveDespatch(r);
                }, request);
                logger.Info("Ok");
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                var xmlreqError = xmlSerializeObject(requestError.Detail);
                logger.Error($"FaultException with RequestFault catched:");
                logger.Error($"requestError XML:" + xmlreqError);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                logger.Error($"FaultException catched:");
                logger.Error($"FaultException fault code:" + ex.Code?.ToString());
                logger.Error($"FaultException fault details:" + ex.Data?.ToString());
                logger.Error($"FaultException fault message:" + ex.Message?.ToString());
                logger.Error($"FaultException fault reason:" + ex.Reason?.ToString());
                logger.Error($"FaultException :" + ex.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception catched:");
                logger.Error($"Exception data:" + ex.Data?.ToString());
                logger.Error($"Exception message:" + ex.ToString());
            }
        }

        public void Test_SendDespatchResponseWithServerSign_KABUL(string uuid = "")
        {
            try
            {
                logger.Info("SendDespatchResponseWithServerSign for KABUL test...");
                // Sends a single "KABUL" answer for the despatch with the given UUID, without line
                // details, and the service signs it. With the default empty uuid, an empty UUID is
                // sent.
                SendDespatchResponseWithServerSignRequest request = new SendDespatchResponseWithServerSignRequest()
                {
                    REQUEST_HEADER = _requestHeader,
                    DESPATCHLINERESPONSE = new DESPATCHLINERESPONSE[] {
                        new DESPATCHLINERESPONSE()
                        {
                            STATUS = "KABUL",
                            UUID = uuid
                        }
                    }
                };

                SendDespatchResponseWithServerSignResponse response = Measure<SendDespatchResponseWithServerSignRequest, SendDespatchResponseWithServerSignResponse>((r) =>
                {
                    return _service.SendDespatchResponseWithServerSign(r);
                }, request);
                logger.Info("Ok");
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                var xmlreqError = xmlSerializeObject(requestError.Detail);
                logger.Error($"FaultException with RequestFault catched:");
                logger.Error($"requestError XML:" + xmlreqError);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                logger.Error($"FaultException catched:");
                logger.Error($"FaultException fault code:" + ex.Code?.ToString());
                logger.Error($"FaultException fault details:" + ex.Data?.ToString());
                logger.Error($"FaultException fault message:" + ex.Message?.ToString());
                logger.Error($"FaultException fault reason:" + ex.Reason?.ToString());
                logger.Error($"FaultException :" + ex.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception catched:");
                logger.Error($"Exception data:" + ex.Data?.ToString());
                logger.Error($"Exception message:" + ex.ToString());
            }
        }

        public void Test_SendDespatchResponseWithServerSign_RED(string uuid = "")
        {
            try
            {
                logger.Info("SendDespatchResponseWithServerSign for RED test...");
                // Sends a "RED" answer whose one response line gives line number "1" and a
                // rejection reason. The line is matched by LINENUMBER, unlike the partial answer
                // below, which uses DESPATCHLINEID.
                SendDespatchResponseWithServerSignRequest request = new SendDespatchResponseWithServerSignRequest()
                {
                    REQUEST_HEADER = _requestHeader,
                    DESPATCHLINERESPONSE = new DESPATCHLINERESPONSE[]{
                        new DESPATCHLINERESPONSE()
                        {
                            STATUS = "RED",
                            UUID = uuid,
                            RESPONSELINES = new DESPATCHRESPONSELINE[] {
                                new DESPATCHRESPONSELINE()
                                {
                                    LINENUMBER="1",
                                    REJECTREASON="COK FENA RED EDERIZ"
                                },
                            }
                        }
                    }
                };
                SendDespatchResponseWithServerSignResponse response = Measure<SendDespatchResponseWithServerSignRequest, SendDespatchResponseWithServerSignResponse>((r) =>
                {
                    return _service.SendDespatchResponseWithServerSign(r);
                }, request);
                logger.Info("Ok");
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                var xmlreqError = xmlSerializeObject(requestError.Detail);
                logger.Error($"FaultException with RequestFault catched:");
                logger.Error($"requestError XML:" + xmlreqError);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                logger.Error($"FaultException catched:");
                logger.Error($"FaultException fault code:" + ex.Code?.ToString());
                logger.Error($"FaultException fault details:" + ex.Data?.ToString());
                logger.Error($"FaultException fault message:" + ex.Message?.ToString());
                logger.Error($"FaultException fault reason:" + ex.Reason?.ToString());
                logger.Error($"FaultException :" + ex.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception catched:");
                logger.Error($"Exception data:" + ex.Data?.ToString());
                logger.Error($"Exception message:" + ex.ToString());
            }
        }

        public void Test_SendDespatchResponseWithServerSign_KISMIKABUL(string uuid = "")
        {
            try
            {
                logger.Info("SendDespatchResponseWithServerSign for KISMIKABUL test...");
                // A partial answer is sent with status "KABUL" plus per-line quantities. Line "1"
                // accepts 100, and line "2" rejects 50 with a reason. Every quantity field is set,
                // including zeros, so each line states accepted, rejected, oversupply and short
                // amounts.
                SendDespatchResponseWithServerSignRequest request = new SendDespatchResponseWithServerSignRequest()
                {
                    REQUEST_HEADER = _requestHeader,
                    DESPATCHLINERESPONSE = new DESPATCHLINERESPONSE[] { new DESPATCHLINERESPONSE()
                    {
                        STATUS = "KABUL",
                        UUID = uuid,
                        RESPONSELINES = new DESPATCHRESPONSELINE[]
                        {
                            new DESPATCHRESPONSELINE()
                            {
                                DESPATCHLINEID="1",
                                ACCEPTEDQUANTITY=100,
                                REJECTEDQUANTITY=0,
                                REJECTREASON=null,
                                OVERSUPPLYQUANTITY=0,
                                SHORTQUANTITY=0,
                            },
                             new DESPATCHRESPONSELINE()
                            {
                                DESPATCHLINEID="2",
                                ACCEPTEDQUANTITY=0,
                                REJECTEDQUANTITY=50,
                                REJECTREASON="yolda kırılmış",
                                OVERSUPPLYQUANTITY=0,
                                SHORTQUANTITY=0,
                            }
                        }
                    }}
                };
                SendDespatchResponseWithServerSignResponse response = Measure<SendDespatchResponseWithServerSignRequest, SendDespatchResponseWithServerSignResponse>((r) =>
                {
                    return _service.SendDespatchResponseWithServerSign(r);
                }, request);
                logger.Info("Ok");
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                var xmlreqError = xmlSerializeObject(requestError.Detail);
                logger.Error($"FaultException with RequestFault catched:");
                logger.Error($"requestError XML:" + xmlreqError);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                logger.Error($"FaultException catched:");
                logger.Error($"FaultException fault code:" + ex.Code?.ToString());
                logger.Error($"FaultException fault details:" + ex.Data?.ToString());
                logger.Error($"FaultException fault message:" + ex.Message?.ToString());
                logger.Error($"FaultException fault reason:" + ex.Reason?.ToString());
                logger.Error($"FaultException :" + ex.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception catched:");
                logger.Error($"Exception data:" + ex.Data?.ToString());
                logger.Error($"Exception message:" + ex.ToString());
            }
        }

        public void Test_SendDespatchUblResponse(string despatchuuid, string responsecode, string ublresponsefilefullpath = "")
        {
            try
            {
                // The file must hold a receipt-advice UBL document. With the default empty path,
                // ReadAllBytes throws ArgumentException, the general catch logs it, and nothing is
                // sent.
                byte[] fileBytes = File.ReadAllBytes(ublresponsefilefullpath);
                ReceiptAdvice.ReceiptAdviceType applicationResponse = ReceiptAdvice.ReceiptAdviceType.Deserialize(Encoding.UTF8.GetString(fileBytes));
                //SendDespatchUblResponse'da ublle birlikte bunlara ihtiyaç var

                GetDespatchRequest gdreq = new GetDespatchRequest()
                {
                    DESPATCH_SEARCH_KEY = new GetDespatchRequestDESPATCH_SEARCH_KEY()
                    {
                        START_DATE = DateTime.Now.Date.AddMonths(-2),
                        START_DATESpecified = true,
                        END_DATE = DateTime.Now.Date.AddDays(1),
                        END_DATESpecified = true,
                        UUID = despatchuuid,
                        ISARCHIVEDSpecified = false,
                        ISARCHIVED = false
                    },
                    HEADER_ONLY = "Y"
                };
                // The lookup reuses the shared session header and asks for headers only, searching
                // from two months before today to tomorrow for the given despatch UUID.
                gdreq.REQUEST_HEADER = _requestHeader;
                DESPATCH[] despatches = _service.GetDespatch(gdreq);
                // The first match supplies the ID, UUID and issue date copied into the answer. No
                // match makes First throw InvalidOperationException, which ends the method in the
                // general catch.
                DESPATCH su_ubl_despatch = despatches.First();

                // The answer always gets a new UUID, whatever the file held, so the same template
                // file can be reused for several answers.
                applicationResponse.UUID.Value = System.Guid.NewGuid().ToString();

                string firstpart = "IRY";
                // The ID is "IRY" plus the first 13 characters of the UUID without dashes. For
                // "0a1b2c3d-4e5f-6789-abcd-ef0123456789" the stripped string starts
                // "0a1b2c3d4e5f6", giving the 16-character ID "IRY0a1b2c3d4e5f6".
                string secondpart = applicationResponse.UUID.Value.Replace("-", "").Substring(0, 13);
                applicationResponse.ID = new ReceiptAdvice.IDType() { Value = string.Concat(firstpart, secondpart) };
                // The issue date is today's midnight, and the issue time carries the full current
                // timestamp.
                applicationResponse.IssueDate.Value = DateTime.Now.Date;
                applicationResponse.IssueTime.Value = DateTime.Now;

                // The despatch document reference carries the despatch UUID as its ID together
                // with the despatch's issue date. The additional reference below carries the
                // despatch number instead.
                applicationResponse.DespatchDocumentReference.ID.Value = su_ubl_despatch.UUID;
                applicationResponse.DespatchDocumentReference.IssueDate.Value = su_ubl_despatch.HEADER.ISSUE_DATE;

                // The template must contain an additional document reference whose type code is
                // "DespatchAdviceID". Otherwise FirstOrDefault returns null, the next line throws
                // NullReferenceException, and nothing is sent.
                ReceiptAdvice.DocumentReferenceType dr = applicationResponse.AdditionalDocumentReference.Where(t => t.DocumentTypeCode.Value == "DespatchAdviceID").FirstOrDefault();

                dr.ID.Value = su_ubl_despatch.ID;
                dr.IssueDate.Value = su_ubl_despatch.HEADER.ISSUE_DATE;

                string ublresponseserialized = applicationResponse.SerializeF();

                logger.Info("SendDespatchUblResponse for UBL YANIT test...");
                SendDespatchResponseRequest request = new SendDespatchResponseRequest()
                {
                    REQUEST_HEADER = _requestHeader,
                    DESPATCHUBLRESPONSE = new DESPATCHUBLRESPONSE[]
                    {
                        new DESPATCHUBLRESPONSE()
                        {
                            // UUID here is the despatch being answered, not the new UUID of the
                            // answer document, which travels inside CONTENT as text/xml.
                            UUID=despatchuuid,
                            CONTENT = new base64Binary() {
                                contentType="text/xml",
                                Value = Encoding.UTF8.GetBytes(ublresponseserialized)
                            }
                        }
                    }
                };

                SendDespatchResponseResponse response = Measure<SendDespatchResponseRequest, SendDespatchResponseResponse>((r) =>
                {
                    return _service.SendDespatchUblResponse(r);
                }, request);

                logger.Info("Ok");
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                var xmlreqError = xmlSerializeObject(requestError.Detail);
                logger.Error($"FaultException with RequestFault catched:");
                logger.Error($"requestError XML:" + xmlreqError);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                logger.Error($"FaultException catched:");
                logger.Error($"FaultException fault code:" + ex.Code?.ToString());
                logger.Error($"FaultException fault details:" + ex.Data?.ToString());
                logger.Error($"FaultException fault message:" + ex.Message?.ToString());
                logger.Error($"FaultException fault reason:" + ex.Reason?.ToString());
                logger.Error($"FaultException :" + ex.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception catched:");
                logger.Error($"Exception data:" + ex.Data?.ToString());
                logger.Error($"Exception message:" + ex.ToString());
            }
        }

        public DESPATCHRESPONSE[] Test_GetDespatchResponse(bool downloadcontent = false, string contenttype = "XML", bool read_included = true, string direction = "OUT", int limit = 10, string irsaliyeyanitino = null, string irsaliyeyanitiuuid = null)
        {
            DESPATCHRESPONSE[] lst = null;
            try
            {
                logger.Info("GetDespatchResponse test...");
                GetDespatchResponseRequest request = new GetDespatchResponseRequest();
                // The search filters on a fixed TO alias and RECEIVER identifier, the direction,
                // and a window from two months ago to tomorrow. ID and UUID stay null, and
                // therefore unfiltered, unless they are given.
                request.DESPATCHRESPONSE_SEARCH_KEY = new GetDespatchResponseRequestDESPATCHRESPONSE_SEARCH_KEY()
                {
                    ID = irsaliyeyanitino,
                    UUID = irsaliyeyanitiuuid,
                    TO = "urn:mail:defaultgb@edmbilisim.com.tr",
                    RECEIVER = "3230512384",
                    DIRECTION = direction,
                    START_DATE = DateTime.Now.Date.AddMonths(-2),
                    START_DATESpecified = true,
                    END_DATE = DateTime.Now.Date.AddDays(1),
                    END_DATESpecified = true,
                };
                request.HEADER_ONLY = downloadcontent ? "N" : "Y"; //if Y yollayacak olursa zarf xml ve content gelmeyecek..
                request.DESPATCHRESPONSE_CONTENT_TYPE = contenttype == "XML" ? DESPATCH_CONTENT_TYPE.XML :
                                                        contenttype == "PDF" ? DESPATCH_CONTENT_TYPE.PDF :
                                                        contenttype == "ZIP" ? DESPATCH_CONTENT_TYPE.ZIP :
                                                        DESPATCH_CONTENT_TYPE.XML;

                request.REQUEST_HEADER = _requestHeader;

                // Called directly without Measure, so no timing is printed. A fault leaves lst
                // null, which is what the method then returns.
                lst = _service.GetDespatchResponse(request);
                logger.Info($"{lst.Count()} adet, OK");

                var results = new StringBuilder();
                var results2 = new StringBuilder();
                foreach (DESPATCHRESPONSE item in lst)
                {
                    if (item.CONTENT != null)
                    {
                        string extension = ".xml";
                        if (item.CONTENT.contentType.Contains("pdf"))
                            extension = ".pdf";
                        else if (item.CONTENT.contentType.Contains("zip"))
                            extension = ".zip";

                        // Content files follow the same rules as in Test_GetDespatch: the
                        // extension comes from the content type, and the name is checked by
                        // ResolveOutputFile to stay inside _path.
                        string outputFile = ResolveOutputFile(item.ID + extension);
                        if (outputFile != null)
                            File.WriteAllBytes(outputFile, item.CONTENT.Value);
                        else
                            logger.Warn($"Dosya adı çıktı klasörü dışında, kaydedilmedi: {item.ID}");
                    }
                    // The listing reports GIB_STATUS_CODE instead of the STATUS fields used for
                    // despatches. A null HEADER throws here and stops the loop.
                    results.AppendLine("UUID=" + item.UUID + "\tID=" + item.ID + "\tGIB_STATUS_CODE=" + item.HEADER.GIB_STATUS_CODE.ToString() + "\tFROM=" + item.HEADER.FROM + "\tTO=" + item.HEADER.TO + "\tSUPPLIER=" + item.HEADER.SUPPLIER + "\tCUSTOMER=" + item.HEADER.CUSTOMER + "\tSENDER=" + item.HEADER.SENDER + "\tRECEIVER=" + item.HEADER.RECEIVER + "\r\n");
                    results2.AppendLine("--------------------------------------------------------------------------------------------------------");
                }

                // Both files are rewritten on every call under their own names, so they do not
                // overwrite the Test_GetDespatch output.
                File.WriteAllBytes(Path.Combine(_path, "GetDespatchResponse - List.txt"), Encoding.UTF8.GetBytes(results.ToString()));
                File.WriteAllBytes(Path.Combine(_path, "GetDespatchResponse - Response.txt"), Encoding.UTF8.GetBytes(results2.ToString()));
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                var xmlreqError = xmlSerializeObject(requestError.Detail);
                logger.Error($"FaultException with RequestFault catched:");
                logger.Error($"requestError XML:" + xmlreqError);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                logger.Error($"FaultException catched:");
                logger.Error($"FaultException fault code:" + ex.Code?.ToString());
                logger.Error($"FaultException fault details:" + ex.Data?.ToString());
                logger.Error($"FaultException fault message:" + ex.Message?.ToString());
                logger.Error($"FaultException fault reason:" + ex.Reason?.ToString());
                logger.Error($"FaultException :" + ex.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception catched:");
                logger.Error($"Exception data:" + ex.Data?.ToString());
                logger.Error($"Exception message:" + ex.ToString());
            }
            return lst;
        }

        public void Test_MarkDespatchResponse_asRead()
        {
            try
            {
                logger.Info("MARK DespatchResponse test...");
                MarkDespatchResponseRequest request = new MarkDespatchResponseRequest()
                {
                    REQUEST_HEADER = _requestHeader,
                    MARK = new MarkDespatchResponseRequestMARK()
                    {
                        valueSpecified = true,
                        value = MarkDespatchResponseRequestMARKValue.READ,
                        DESPATCHRESPONSE = new DESPATCHRESPONSE[] {
                            new DESPATCHRESPONSE()
                            {
                                ID="IRSsadlkfjhaps"
                            }
                        }
                    }
                };
                MarkDespatchResponseResponse response = Measure<MarkDespatchResponseRequest, MarkDespatchResponseResponse>((r) =>
                {
                    return _service.MarkDespatchResponse(r);
                }, request);
                logger.Info("Ok");

                // A fresh request with the same content is built and sent again, so "Ok2" confirms
                // that marking an already-read response again also succeeds.
                request = new MarkDespatchResponseRequest()
                {
                    REQUEST_HEADER = _requestHeader,
                    MARK = new MarkDespatchResponseRequestMARK()
                    {
                        valueSpecified = true,
                        value = MarkDespatchResponseRequestMARKValue.READ,
                        DESPATCHRESPONSE = new DESPATCHRESPONSE[] {
                            new DESPATCHRESPONSE()
                            {
                                ID="IRSsadlkfjhaps"
                            }
                        }
                    }
                };
                response = Measure<MarkDespatchResponseRequest, MarkDespatchResponseResponse>((r) =>
                {
                    return _service.MarkDespatchResponse(r);
                }, request);
                logger.Info("Ok2");
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                var xmlreqError = xmlSerializeObject(requestError.Detail);
                logger.Error($"FaultException with RequestFault catched:");
                logger.Error($"requestError XML:" + xmlreqError);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                logger.Error($"FaultException catched:");
                logger.Error($"FaultException fault code:" + ex.Code?.ToString());
                logger.Error($"FaultException fault details:" + ex.Data?.ToString());
                logger.Error($"FaultException fault message:" + ex.Message?.ToString());
                logger.Error($"FaultException fault reason:" + ex.Reason?.ToString());
                logger.Error($"FaultException :" + ex.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception catched:");
                logger.Error($"Exception data:" + ex.Data?.ToString());
                logger.Error($"Exception message:" + ex.ToString());
            }
        }

        public void Test_MarkDespatchResponse_asUnread()
        {
            try
            {
                logger.Info("UNMARK DespatchResponse test...");
                // All three entries carry the same ID, so a single response is marked UNREAD with
                // a request listing it three times.
                MarkDespatchResponseRequest request = new MarkDespatchResponseRequest()
                {
                    REQUEST_HEADER = _requestHeader,
                    MARK = new MarkDespatchResponseRequestMARK()
                    {
                        valueSpecified = true,
                        value = MarkDespatchResponseRequestMARKValue.UNREAD,
                        DESPATCHRESPONSE = new DESPATCHRESPONSE[] {
                            new DESPATCHRESPONSE()
                            {
                                ID="IRSaefaefr"
                            },
                            new DESPATCHRESPONSE()
                            {
                                ID="IRSaefaefr"
                            },
                            new DESPATCHRESPONSE()
                            {
                                ID="IRSaefaefr"
                            }
                        }
                    }
                };
                MarkDespatchResponseResponse response = Measure<MarkDespatchResponseRequest, MarkDespatchResponseResponse>((r) =>
                {
                    return _service.MarkDespatchResponse(r);
                }, request);
                logger.Info("Ok");
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                var xmlreqError = xmlSerializeObject(requestError.Detail);
                logger.Error($"FaultException with RequestFault catched:");
                logger.Error($"requestError XML:" + xmlreqError);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                logger.Error($"FaultException catched:");
                logger.Error($"FaultException fault code:" + ex.Code?.ToString());
                logger.Error($"FaultException fault details:" + ex.Data?.ToString());
                logger.Error($"FaultException fault message:" + ex.Message?.ToString());
                logger.Error($"FaultException fault reason:" + ex.Reason?.ToString());
                logger.Error($"FaultException :" + ex.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error($"Exception catched:");
                logger.Error($"Exception data:" + ex.Data?.ToString());
                logger.Error($"Exception message:" + ex.ToString());
            }
        }

        #region private methods

        /// <summary>
        /// Returns the absolute path for fileName when it lies inside the output folder, and null
        /// otherwise. Callers skip the write on null. The folder is _path, or the current directory
        /// when _path is empty.
        /// </summary>
        private string ResolveOutputFile(string fileName)
        {
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(_path) ? "." : _path);
            // GetFullPath collapses ".." segments before the check. With _path "C:\data", the name
            // "..\x.xml" becomes "C:\x.xml" and is refused. A rooted name makes Path.Combine drop
            // baseDir, and the check below refuses it too.
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            // The trailing separator stops a sibling folder that shares the prefix from passing.
            // Without it, "C:\data2\x.xml" would start with "C:\data".
            string prefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseDir : baseDir + Path.DirectorySeparatorChar;
            // The comparison ignores case, matching how Windows paths compare.
            return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }

        string xmlSerializeObject(object Object)
        {
            // The serializer is always built for REQUEST_ERRORType, whatever the argument's
            // runtime type. Every caller here passes the typed fault's Detail, which is of that
            // type; any other type would make Serialize throw InvalidOperationException.
            var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(REQUEST_ERRORType));
            using (StringWriter textWriter = new StringWriter())
            {
                xmlSerializer.Serialize(textWriter, Object);
                return textWriter.ToString();
            }
        }

        protected List<DespatchAdviceType> CreateDespatchAdviceTypeTestObject(string serial, int startdespatchserial, int count)
        {
            List<DespatchAdviceType> lines = new List<DespatchAdviceType>();
            // Builds count sample despatch advices numbered from startdespatchserial up to
            // startdespatchserial + count - 1; with count 0 or less the list is empty. Each ID is
            // serial + current year + number padded to 9 digits, so serial "ABC" and number 5 give
            // "ABC", the year, then "000000005".
            for (int despatchserial = startdespatchserial; despatchserial < startdespatchserial + count; despatchserial++)
            {
                var despatch = new DespatchAdviceType
                {
                    UBLExtensions = new[]
                    {
                        new UBLExtensionType
                        {
                            ExtensionContent = new ExtensionContentType()
                        }
                    },
                    UBLVersionID = new UBLVersionIDType { Value = "2.1" },
                    CustomizationID = new CustomizationIDType { Value = "TR1.2" },
                    CopyIndicator = new CopyIndicatorType { Value = false },
                    ProfileID = new ProfileIDType { Value = "TEMELIRSALIYE" },
                    ID = new IDType { Value = string.Format("{0}{1}{2}", serial, DateTime.Now.Year, despatchserial.ToString().PadLeft(9, '0')) },
                    UUID = new UUIDType { Value = System.Guid.NewGuid().ToString() },
                    IssueDate = new IssueDateType { Value = DateTime.Now },
                    DespatchAdviceTypeCode = new DespatchAdviceTypeCodeType { Value = "SEVK" },
                    Note = ((Func<NoteType[]>)(() =>
                    {
                        var notes = new List<NoteType>();
                        notes.Add(new NoteType { Value = "Ticaret Sicil No.:888376, İşletme Merkezi: ISTANBUL" });

                        return notes.ToArray();
                    }))()
                };
                // The signature block points at "#Signature_" plus the document ID. This works
                // only because ID was set in the object initializer above before this assignment
                // runs.
                despatch.Signature = new[]
                        {
                            new SignatureType1{
                                ID=new IDType(){schemeID="VKN_TCKN",Value="3230512384"},
                                SignatoryParty=new PartyType()
                                {
                                    PartyIdentification=new[]
                                        {
                                            new PartyIdentificationType(){ID=new IDType(){schemeID="VKN",Value="3230512384"}}
                                        },
                                    PartyName = new PartyNameType { Name = new NameType1 { Value = null } },
                                    PartyTaxScheme = new PartyTaxSchemeType{TaxScheme= new TaxSchemeType { Name = new NameType1 { Value = null }}},
                                    PostalAddress = new AddressType
                                    {
                                        StreetName = new StreetNameType { Value = "Örnek İşhanı No:1 Merkez" },
                                        CitySubdivisionName = new CitySubdivisionNameType { Value = "Şişli" },
                                        CityName = new CityNameType { Value = "İstanbul" },
                                        Country = new CountryType
                                        {
                                            IdentificationCode = new IdentificationCodeType { Value = "TR" },
                                            Name = new NameType1 { Value = "Türkiye" }
                                        }
                                    },
                                },
                                DigitalSignatureAttachment = new AttachmentType
                                {
                                    ExternalReference = ((Func<ExternalReferenceType>)(() =>
                                    {
                                        var externalreference = new ExternalReferenceType();
                                        var urivalue = new URIType() { Value = "#Signature_" + despatch.ID.Value };
                                        externalreference.URI = urivalue;

                                        return externalreference;
                                    }))(),
                                }
                            }
                        };
                // The XSLT attachment is read from "default.xslt" in the current working directory
                // on every iteration. A missing file throws FileNotFoundException out of this
                // method.
                despatch.AdditionalDocumentReference = new[] {
                        new DocumentReferenceType
                        {
                            ID = new IDType { Value = Guid.NewGuid().ToString() },
                            IssueDate = new IssueDateType { Value = DateTime.Now},
                            Attachment = new AttachmentType
                            {
                                EmbeddedDocumentBinaryObject = new EmbeddedDocumentBinaryObjectType
                                {
                                    filename = despatch.ID.Value+".xslt",
                                    characterSetCode="UTF-8",
                                    encodingCode = "Base64",
                                    mimeCode = "application/xml",
                                    Value = File.ReadAllBytes("default.xslt")
                                }
                            },
                        },
                    };
                // The supplier and the delivery customer below carry the same sample
                // identifications. Their "VKN" entry is the one the sending methods pick when they
                // look for VKN or TCKN.
                despatch.DespatchSupplierParty = new SupplierPartyType
                    {
                        Party = new PartyType
                        {
                            PartyIdentification = new[]
                            {
                                new PartyIdentificationType{ID=new IDType{schemeID="VKN",Value="3230512384"}},
                                new PartyIdentificationType{ID=new IDType{schemeID="MERSISNO",Value="0000000000000000"}},
                                new PartyIdentificationType{ID=new IDType{schemeID="TICARETSICILNO",Value="12345678"}},
                            },
                            PartyName = new PartyNameType
                            {
                                Name = new NameType1
                                {
                                    Value = "ZALMEZO Bilişim Sistemleri ve Danışmanlık Hizmetleri A.Ş."
                                }
                            },
                            PostalAddress = new AddressType
                            {
                                StreetName = new StreetNameType { Value = "Örnek İşhanı No:1 Merkez" },
                                CitySubdivisionName = new CitySubdivisionNameType { Value = "Şişli" },
                                CityName = new CityNameType { Value = "İstanbul" },
                                Country = new CountryType
                                {
                                    IdentificationCode = new IdentificationCodeType { Value = "TR" },
                                    Name = new NameType1 { Value = "Türkiye" }
                                }
                            },
                            PartyTaxScheme = new PartyTaxSchemeType
                            {
                                TaxScheme = new TaxSchemeType
                                {
                                    Name = new NameType1 { Value = "Büyük Mükellefler" }
                                }
                            },
                            WebsiteURI=new WebsiteURIType { Value = "www.edmbilisim.com.tr" },
                            Contact=new ContactType
                            {
                                Telephone= new TelephoneType { Value = "+90 111 222 3344" }
                            }
                        }
                    };
                despatch.DeliveryCustomerParty = new CustomerPartyType
                    {
                        Party = new PartyType
                        {
                            PartyIdentification = new[]
                            {
                                new PartyIdentificationType{ID=new IDType{schemeID="VKN",Value="3230512384"}},
                                new PartyIdentificationType{ID=new IDType{schemeID="MERSISNO",Value="0000000000000000"}},
                                new PartyIdentificationType{ID=new IDType{schemeID="TICARETSICILNO",Value="12345678"}},
                            },
                            PartyName = new PartyNameType
                            {
                                Name = new NameType1
                                {
                                    Value = "ZALMEZO Bilişim Sistemleri ve Danışmanlık Hizmetleri A.Ş."
                                }
                            },
                            PostalAddress = new AddressType
                            {
                                StreetName = new StreetNameType { Value = "Örnek İşhanı No:1 Merkez" },
                                CitySubdivisionName = new CitySubdivisionNameType { Value = "Şişli" },
                                CityName = new CityNameType { Value = "İstanbul" },
                                Country = new CountryType
                                {
                                    IdentificationCode = new IdentificationCodeType { Value = "TR" },
                                    Name = new NameType1 { Value = "Türkiye" }
                                }
                            },
                            PartyTaxScheme = new PartyTaxSchemeType
                            {
                                TaxScheme = new TaxSchemeType
                                {
                                    Name = new NameType1 { Value = "Büyük Mükellefler" }
                                }
                            },
                            WebsiteURI=new WebsiteURIType { Value = "www.edmbilisim.com.tr" },
                            Contact=new ContactType
                            {
                                Telephone= new TelephoneType { Value = "+90 111 222 3344" }
                            }
                        }
                    };
                // A single order reference, dated ten days before today.
                despatch.OrderReference = new[]
                    {
                        new OrderReferenceType
                        {
                            ID = new IDType { Value = "sip-0001" },
                            IssueDate = new IssueDateType { Value = DateTime.Now.Date.AddDays(-10) }
                        }
                    };
                // When this lambda runs, the Shipment property has not been assigned yet, so the
                // lambda creates despatch.Shipment itself and fills it in place. The value it
                // returns is that same object, which makes the outer assignment store what is
                // already there. The repeated null guards inside become no-ops after the first
                // one.
                despatch.Shipment = ((Func<ShipmentType>)(() =>
                    {
                        if (despatch.Shipment == null) despatch.Shipment = new ShipmentType { ID = new IDType { Value = "" } };

                        if (despatch.Shipment.Delivery == null)
                            despatch.Shipment.Delivery = new DeliveryType();
                        if (despatch.Shipment.Delivery.Despatch == null)
                            despatch.Shipment.Delivery.Despatch= new DespatchType();

                        // One timestamp five days from now serves as both the actual despatch date
                        // and the actual despatch time.
                        var actualdespatchDateTime=DateTime.Now.AddDays(5);

                        despatch.Shipment.Delivery.Despatch.ActualDespatchDate = new ActualDespatchDateType { Value = actualdespatchDateTime };
                        despatch.Shipment.Delivery.Despatch.ActualDespatchTime = new ActualDespatchTimeType { Value = actualdespatchDateTime };

                        if(despatch.Shipment ==null) despatch.Shipment = new ShipmentType { ID = new IDType { Value = "" } };
                        if (despatch.Shipment.Delivery == null) despatch.Shipment.Delivery = new DeliveryType();
                        if (despatch.Shipment.Delivery.CarrierParty == null) despatch.Shipment.Delivery.CarrierParty = new PartyType();

                        despatch.Shipment.Delivery.CarrierParty.PostalAddress = new AddressType
                        {
                            CitySubdivisionName = new CitySubdivisionNameType { Value = "" },
                            CityName = new CityNameType { Value = "" },
                            Country = new CountryType
                            {
                                Name = new NameType1 { Value = "" }
                            }
                        };
                        // The carrier identifier's scheme follows its length: 10 characters give
                        // "VKN" and any other length gives "TCKN". This 10-character value
                        // therefore becomes "VKN".
                        var numberidentification = "1231231231";
                        despatch.Shipment.Delivery.CarrierParty.PartyIdentification = new[] { 
                            new PartyIdentificationType { ID = new IDType { Value = numberidentification.Trim(), schemeID = numberidentification.Trim().Length == 10 ? "VKN" : "TCKN" } }
                        };

                        despatch.Shipment.Delivery.CarrierParty.PartyName = new PartyNameType() { Name= new NameType1 { Value = "Taşıyan Firma Ltd." } };

                        if (despatch.Shipment == null) despatch.Shipment = new ShipmentType { ID = new IDType { Value = "" } };
                        if (despatch.Shipment.ShipmentStage == null) despatch.Shipment.ShipmentStage = new[] { new ShipmentStageType() };

                        if (despatch.Shipment.ShipmentStage[0].TransportMeans == null) despatch.Shipment.ShipmentStage[0].TransportMeans = new TransportMeansType();
                        if (despatch.Shipment.ShipmentStage[0].TransportMeans.RoadTransport == null) despatch.Shipment.ShipmentStage[0].TransportMeans.RoadTransport = new RoadTransportType();
                        if (despatch.Shipment.ShipmentStage[0].TransportMeans.RoadTransport.LicensePlateID == null)
                            despatch.Shipment.ShipmentStage[0].TransportMeans.RoadTransport.LicensePlateID = new LicensePlateIDType { Value = "96 TTT 69", schemeID = "PLAKA" };

                        if (despatch.Shipment == null)
                            despatch.Shipment = new ShipmentType { ID = new IDType { Value = "" } };

                        if (despatch.Shipment.GoodsItem == null) despatch.Shipment.GoodsItem = new[] { new GoodsItemType() };

                        if (despatch.Shipment.GoodsItem[0].ValueAmount == null)
                            despatch.Shipment.GoodsItem[0].ValueAmount = new ValueAmountType { Value = 7700, currencyID = "TRY" };

                        if (despatch.Shipment == null)
                            despatch.Shipment = new ShipmentType { ID = new IDType { Value = "" } };

                        if (despatch.Shipment.ShipmentStage == null) despatch.Shipment.ShipmentStage = new[] { new ShipmentStageType() };

                        List<PersonType> driverPersons = new List<PersonType>();
                        // Adds three sample drivers named with suffixes 1, 2 and 3, all attached
                        // to the first shipment stage.
                        for (int i = 0, driverindex = 0; i < 3; i++, driverindex++)
                        {
                            var driverName = string.Format("şoför_adı_{0}", driverindex + 1);
                            var driverSurname = string.Format("şoför_soyadı_{0}", driverindex + 1);
                            // The national ID is 11 copies of the first digit of the driver index:
                            // index 0 gives "00000000000" and index 2 gives "22222222222". At 11
                            // characters, each gets schemeID "TCKN".
                            var driverTCKN = new string(driverindex.ToString().ToCharArray().First(), 11);
                            // With the names and ID built above, both sides of this condition are
                            // always true, so all three drivers are added.
                            if (!(string.IsNullOrEmpty(driverName) && string.IsNullOrEmpty(driverSurname)) || !string.IsNullOrEmpty(driverTCKN))
                            {
                                driverPersons.Add(new PersonType
                                {
                                    FirstName = new FirstNameType { Value = driverName },
                                    FamilyName = new FamilyNameType { Value = driverSurname },
                                    NationalityID = new NationalityIDType { Value = driverTCKN, schemeID = driverTCKN == null ? null : driverTCKN.Length == 10 ? "VKN" : "TCKN" },
                                    Title = new TitleType { Value = "Şoför" }
                                });
                            }
                        }

                        despatch.Shipment.ShipmentStage[0].DriverPerson = driverPersons.ToArray();

                        if (despatch.Shipment == null )
                            despatch.Shipment = new ShipmentType { ID = new IDType { Value = "" } };

                        if (despatch.Shipment.TransportHandlingUnit == null)
                            despatch.Shipment.TransportHandlingUnit = new[] { new TransportHandlingUnitType() };

                        var transportEquipments = new List<TransportEquipmentType>();

                        for (int i = 0; i < 2; i++)
                        {
                            // Trailer plates are composed from the loop counter: i = 0 gives "12
                            // AA 21" and i = 1 gives "23 AA 32". Both are stored under scheme
                            // "DORSEPLAKA".
                            var transportEquipmentId = string.Format("{0}{1} AA {1}{0}", i + 1, i + 2);
                            if (!string.IsNullOrEmpty(transportEquipmentId))
                            {
                                transportEquipments.Add(new TransportEquipmentType
                                {
                                    ID = new IDType
                                    {
                                        Value = transportEquipmentId,
                                        schemeID = "DORSEPLAKA"
                                    }
                                });
                            }
                        }

                        despatch.Shipment.TransportHandlingUnit[0].TransportEquipment = transportEquipments.ToArray();

                        // The delivery address is set last and replaces any address that was there
                        // before.
                        despatch.Shipment.Delivery.DeliveryAddress = new AddressType
                        {
                            BuildingName = new BuildingNameType { Value = "detauylı teslim adresi.." },
                            CitySubdivisionName = new CitySubdivisionNameType { Value = "ilçe.." },
                            CityName = new CityNameType { Value = "il adı.." },
                            Country = new CountryType
                            {
                                Name = new NameType1 { Value = "Türkiye" },
                                IdentificationCode = new IdentificationCodeType { Value = "TR" }
                            }
                        };

                        return despatch.Shipment;
                    }))();
                despatch.DespatchLine = ((Func<DespatchLineType[]>)(() =>
                    {
                        var despatchLines = new List<DespatchLineType>();
                        for (int i = 0; i < 10; i++)
                        {
                            // Ten lines numbered 1 to 10. Line i has delivered quantity i*100 and,
                            // at a price of 50, a line amount of i*100*50, so the fourth line (i =
                            // 3) ships 300 units worth 15000 TRY, and the first ships 0.
                            var line = new DespatchLineType
                            {
                                ID = new IDType { Value = (i + 1).ToString() },
                                DeliveredQuantity = new DeliveredQuantityType { Value = i*100, unitCode = "NIU" },
                                OrderLineReference = new OrderLineReferenceType { LineID = new LineIDType {  Value = "1"} },
                                Item = new ItemType { Name = new NameType1 { Value = string.Format("urun_{0}", i + 1) } },
                                Shipment = new[]
                                {
                                    new ShipmentType
                                        {
                                            ID = new IDType { Value = "" },
                                            GoodsItem = new[]
                                            {
                                                new GoodsItemType
                                                {
                                                    InvoiceLine = new[]
                                                    {
                                                        new InvoiceLineType
                                                        {
                                                            ID=new IDType{Value="" },
                                                            InvoicedQuantity = new InvoicedQuantityType{Value=0m},
                                                            LineExtensionAmount = new LineExtensionAmountType{Value=i*100*50,currencyID="TRY"},
                                                            Item=new ItemType{Name=new NameType1{Value="" }},
                                                            Price=new PriceType { PriceAmount = new PriceAmountType { Value = 50, currencyID = "TRY" } }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                }
                            };

                            despatchLines.Add(line);
                        }

                        return despatchLines.ToArray();
                    }))();
                // LineCountNumeric is derived from the lines just built, which here is always 10,
                // so the count and the lines cannot disagree.
                despatch.LineCountNumeric = new LineCountNumericType { Value = despatch.DespatchLine.Count() };

                lines.Add(despatch);
            }

            return lines;
        }

        /// <summary>
        /// TimeMeasure için lazım. 
        /// Measure(AddData, "", 1000000);
        /// MSDN example: //http://msdn.microsoft.com/en-us/library/system.diagnostics.stopwatch.aspx *
        /// </summary>
        public static long Measure(Action<string, int> action, string s, int c)
        {
            // Times action(s, c) with a Stopwatch, prints the elapsed milliseconds together with
            // the delegate's method name to the console, and returns them. If the action throws,
            // nothing is printed and the exception propagates.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            action(s, c);
            sw.Stop();
            Console.WriteLine(" * Measure(" + action.Method.Name + "):" + sw.ElapsedMilliseconds + " msec\n");
            return sw.ElapsedMilliseconds;
        }
        /// <summary>
        /// TimeMeasure için lazım. //Auto generic deduction of input/output http://stackoverflow.com/questions/11296269/generic-arguments-please-explain-tstuff-fgenerica-objecttstuff-tio
        /// </summary>
        public static TO Measure<TI, TO>(Func<TI, TO> action, TI o)
        {
            // Unlike the other two overloads, this one returns the action's result and not the
            // elapsed time, which appears only on the console. The Test_* methods use it to wrap a
            // single service call without changing its response.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            TO returnObject = action(o);
            sw.Stop();
            Console.WriteLine(" * Measure (" + action.Method.Name + "):" + sw.ElapsedMilliseconds + " msec\n");
            return returnObject;
        }
        /// <summary>
        /// TimeMeasure için lazım. 
        /// Measure(AddData);
        /// </summary>
        public static long Measure(Action action)
        {
            // Times a parameterless action, prints the elapsed milliseconds and returns them; an
            // exception from the action skips the printout.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            action();
            sw.Stop();
            Console.WriteLine(" * Measure(" + action.Method.Name + "):" + sw.ElapsedMilliseconds + " msec\n");
            return sw.ElapsedMilliseconds;
        }
        #endregion
    }
}
