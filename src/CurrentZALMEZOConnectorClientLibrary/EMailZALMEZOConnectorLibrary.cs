/*
 * Wraps a SOAP client for a ZALMEZO e-document service, handling session login and logout,
 * retrieval of invoice-type e-mail records, and Windows Forms message boxes for errors. The
 * constructor builds the HTTPS binding, optional proxy settings and a single request header object
 * that every later call reuses. ZALMEZOGetSession must run first, after ZALMEZOLogin and
 * ZALMEZOPassw are set, because it writes the returned session id into that shared header.
 * GetEMail and ZALMEZOCloseSession then send the same header. When GetEMail gets a session-lost
 * fault, it calls ZALMEZOGetSession again and retries. A helper also builds sample UBL 2.1
 * invoices with fixed party and tax data, and another times a delegate call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

// service refrence
using System.ServiceModel;
using ConnectorClientSampleCommon.ZalmezoMessageService;
using System.Windows.Forms;
using System.IO;
using elbelia.common.Ubltr.Invoice21;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using ConnectorClientSampleCommon.Entities;
using NLog;
using System.IO.Compression;

namespace CurrentZALMEZOConnectorClientLibrary
{
    /// <summary>
    /// Holds one service client and one mutable request header per instance, so calls on one
    /// instance share session state and should not run concurrently on different threads.
    /// </summary>
    public class EMailZALMEZOConnectorLibrary
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        private static Regex timeZoneRegex = new Regex(@"(\d{2}:\d{2}:\d{2})(\.\d{7}[\+|-]\d{2}:\d{2})");
        #region Fields
        // Providers
        private ConnectorClientSampleCommon.ZalmezoMessageService.EMessageZALMEZOPortClient _service;

        /// <summary>
        /// Shared envelope header sent with every request. Login stores the session id here, and
        /// GetEMail and Logout send this same object, so any change made to it carries into all
        /// later calls.
        /// </summary>
        private ConnectorClientSampleCommon.ZalmezoMessageService.REQUEST_HEADERType _requestHeader;

        // fields
        private const string _incomingpath = @"C:\ZALMEZO";
        private const string _outgoingpath = @"C:\ZALMEZO";

        /// <summary>    
        /// Deklere edilen sayıda denenmesi istenen değer
        /// </summary>    
        private const int sessionTryCount = 2;

        /// <summary>
        /// Read only by the constructor and by ZALMEZOGetSession. The value 5 selects the PROD
        /// header values, and any other value selects TEST. Changing it after construction affects
        /// only the login header edits, not the binding.
        /// </summary>
        public int ZALMEZOServer;
        
        public string ZALMEZOCorporate;

        /// <summary>
        /// ZALMEZOLogin and ZALMEZOPassw are never set by the constructor and must be assigned
        /// before ZALMEZOGetSession, or the login request is sent with null credentials.
        /// </summary>
        public string ZALMEZOLogin;

        public string ZALMEZOPassw;

        public string ZALMEZOPostBox;
        
        public string ZALMEZOProxyServer;

        public string ZALMEZOProxyUser;

        public string ZALMEZOProxyPassw;

        /// <summary>
        /// Matched with string.Contains against the fault message in GetEMail to tell a lost
        /// session, which triggers a re-login and retry, from any other response error.
        /// </summary>
        private readonly string _sessionDestroyedMessage = "Aktif Session bulunamadi";
        // captions
        public string ZALMEZOMessageResponseCaption = "ZALMEZO E-Dönüşüm::Uyarı";
        public string ZALMEZOMessageSystemCaption = "ZALMEZO E-Dönüşüm::Hata";

        #endregion Fields
        #region Constructor

        /// <summary>ZALMEZOServer ve ZALMEZOProxy* alanları kurucuda okunur: değerlerini buradan verin (server 5: PROD, diğerleri TEST).</summary>
        public EMailZALMEZOConnectorLibrary(string url, int server = 0, string proxyServer = null, string proxyUser = null, string proxyPassw = null)
        {
            // The proxy fields are copied first because the binding and credential steps below
            // read the fields, not the parameters.
            ZALMEZOServer = server;
            ZALMEZOProxyServer = proxyServer;
            ZALMEZOProxyUser = proxyUser;
            ZALMEZOProxyPassw = proxyPassw;
            // Timeouts are one minute each. The size limits are set to int.MaxValue so that large
            // e-document responses are not rejected for size, and buffered transfer keeps each
            // whole message in memory.
            var httpsbinding = new BasicHttpBinding
            {
                Name = "IntegrationServiceSoap",
                CloseTimeout = TimeSpan.Parse("00:01:00"),
                OpenTimeout = TimeSpan.Parse("00:01:00"),
                ReceiveTimeout = TimeSpan.Parse("00:01:00"),
                SendTimeout = TimeSpan.Parse("00:01:00"),
                AllowCookies = false,
                BypassProxyOnLocal = false,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                MaxBufferSize = int.MaxValue,
                MaxBufferPoolSize = Int32.MaxValue,
                MaxReceivedMessageSize = Int32.MaxValue,
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = Encoding.UTF8,
                TransferMode = TransferMode.Buffered,
                UseDefaultWebProxy = true,
                ReaderQuotas =
                {
                    MaxArrayLength = int.MaxValue,
                    MaxBytesPerRead = 4096,
                    MaxNameTableCharCount = int.MaxValue
                },
                Security =
                {
                    Mode = BasicHttpSecurityMode.Transport,
                    Transport =
                    {
                        ClientCredentialType = HttpClientCredentialType.Windows,
                        ProxyCredentialType =
                            HttpProxyCredentialType.None,
                        Realm = string.Empty
                    },
                    Message =
                    {
                        ClientCredentialType =
                            BasicHttpMessageCredentialType.Certificate,
                        AlgorithmSuite =
                            System.ServiceModel.Security.SecurityAlgorithmSuite.Default
                    }
                }
            };

            // Adds a handler to the process-wide ServicePointManager callback that accepts a
            // server certificate only when there are no SSL policy errors. Each constructed
            // instance adds one more handler.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += delegate(object se,
            System.Security.Cryptography.X509Certificates.X509Certificate cert,
            System.Security.Cryptography.X509Certificates.X509Chain chain,
            System.Net.Security.SslPolicyErrors sslerror)
            {
                return sslerror == System.Net.Security.SslPolicyErrors.None;
            };
            // The url must be an absolute URI. new Uri throws UriFormatException otherwise, before
            // any service client exists.
            var endpoint = new EndpointAddress(new Uri(url));
            // Proxy settings apply only when a proxy server name is given. With no user, the proxy
            // credential type stays None, and with a user, Basic is used.
            if (!string.IsNullOrEmpty(ZALMEZOProxyServer))
            {
                // Proxy basic identity check
                if (!string.IsNullOrEmpty(ZALMEZOProxyUser))
                    httpsbinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;
                else
                    httpsbinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;

                // UseDefaultWebProxy false zorunlu..
                httpsbinding.UseDefaultWebProxy = false;
                httpsbinding.ProxyAddress = new Uri(string.Format("http://{0}", ZALMEZOProxyServer.Trim()));
            }
            // Service instance creation
            _service = new EMessageZALMEZOPortClient(httpsbinding, endpoint);
            // Proxy için kullanıcı şifre bilgisi.
            if (!string.IsNullOrEmpty(ZALMEZOProxyServer) && !string.IsNullOrEmpty(ZALMEZOProxyUser))
            {
                // These credentials are set only when both a proxy server and a proxy user exist.
                // A null ZALMEZOProxyPassw is passed on as it is.
                _service.ClientCredentials.UserName.UserName = ZALMEZOProxyUser;
                _service.ClientCredentials.UserName.Password = ZALMEZOProxyPassw;
            }
            // Service için temel zarf bilgileri
            _requestHeader = new ConnectorClientSampleCommon.ZalmezoMessageService.REQUEST_HEADERType();
            // Stays "0" until ZALMEZOGetSession gets a non-empty SESSION_ID from Login and
            // overwrites it.
            _requestHeader.SESSION_ID = "0"; // Login ile açıldığı için şart değildir.. Zarfta boş olmalı
            // Generated once per instance and reused unchanged for every request sent through this
            // header.
            _requestHeader.CLIENT_TXN_ID = Guid.NewGuid().ToString();
            _requestHeader.APPLICATION_NAME = "ZALMEZO MINI CONNECTOR v1.0";
            // With server 5 this gives "PROD company", and with any other value it gives "TEST
            // company". For non-5 servers, ZALMEZOGetSession later overwrites it with "TEST".
            _requestHeader.CHANNEL_NAME = string.Format("{0} company", ZALMEZOServer == 5 ? "PROD" : "TEST");
            _requestHeader.HOSTNAME = "ZALMEZO MINI CONNECTOR v1.0";
            // Set once here. ZALMEZOGetSession refreshes it before each login, but GetEMail and
            // Logout send whatever value was last stored.
            _requestHeader.ACTION_DATE = DateTime.Now;
            _requestHeader.ACTION_DATESpecified = true;
            _requestHeader.REASON = "E-fatura/E-Arşiv gönder-al-CANLI";
            // COMPRESSED is a string flag, with "N" meaning the payload is not compressed.
            _requestHeader.COMPRESSED = "N"; // NOT COMPRESSED string ifade
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// ZALMEZO BIRDIRECT web servis erişimi için Session
        /// büyük servisler üzeri body alanlarında sadece bu id'yi
        /// papoştura geçerek işlem yapar.
        /// Sık tekrar edilmesi, gereksiz maliyete neden olur.
        /// Web servis cross-platform gerekliliği session bilgisi
        /// büyük veri dökümlerinde tek id olduğu için kullanılmıştır
        /// uzun mesai gerektirmez.
        /// geriye SessionId döndürür.. Login servisi girdisi gerektirdiğinden, cihazların rapid switch etkisiyle
        /// sorunu ortadan kaldırmak için geçici geiştirme yapıldı.Her Servisin kendi içinde oturum güncelleştirmesi burada belirtildi
        /// </summary>
        /// <returns></returns>
        public string ZALMEZOGetSession(int outOfFuncCount = sessionTryCount, int sessionExperimentCount = 0)
        {
            // Returns the new session id, or an empty string when the call fails or Login returns
            // an empty SESSION_ID. outOfFuncCount and sessionExperimentCount decide only whether
            // error boxes are shown. Called with its defaults, it reports any error. GetEMail
            // passes its attempt number so that messages appear only on the last attempt.
            Exception exp = null;
            //try login
            string data = string.Empty;
            try
            {

                LoginRequest loginReq = new LoginRequest();
                loginReq.USER_NAME = ZALMEZOLogin;
                loginReq.PASSWORD = ZALMEZOPassw;
                // The request reuses the shared header object itself, so the field changes below
                // also change _requestHeader for every later request.
                loginReq.REQUEST_HEADER = _requestHeader;
                loginReq.REQUEST_HEADER.ACTION_DATE = DateTime.Now;
                loginReq.REQUEST_HEADER.ACTION_DATESpecified = true;
                loginReq.REQUEST_HEADER.APPLICATION_NAME = "ZALMEZO MINI CONNECTOR v1.0";
                // For non-PROD servers, the channel, compression flag, hostname and reason are
                // replaced with test values. These stay in the shared header after login.
                if (ZALMEZOServer != 5) // PROD'da kurucunun zarf bilgileri kalır
                {
                    loginReq.REQUEST_HEADER.CHANNEL_NAME = "TEST";
                    loginReq.REQUEST_HEADER.COMPRESSED = "N";
                    loginReq.REQUEST_HEADER.HOSTNAME = "client01.example";
                    loginReq.REQUEST_HEADER.REASON = "E-fatura/E-Arşiv gönder-al testleri için";
                }
                // If Login throws, control goes to the matching catch, and the finally block
                // decides whether to show a message. An empty SESSION_ID with no exception falls
                // through and returns an empty string silently.
                LoginResponse resp = _service.Login(loginReq);
                // Only a non-empty id replaces the stored SESSION_ID. On failure, the previous
                // value, "0" or an older session, stays in the header.
                if (!string.IsNullOrEmpty(resp.SESSION_ID))
                {
                    // Session'ı yapılan her istekte Request.RequestHeader.SessionId alanında taşımamız gerekir.
                    _requestHeader.SESSION_ID = resp.SESSION_ID;
                    data = resp.SESSION_ID;
                    return data;
                }
            }
            catch (FaultException<REQUEST_ERRORType> ex)
            {
                // To be sure that there is an error
                // writing should be process independently
                exp = ex;
                // The typed fault detail is serialized to XML and stored in
                // CustomEntity.ResponseErrorDetail, so callers can read the last service error
                // after this method returns.
                CustomEntity.ResponseErrorDetail = xmlSerializeObject(ex.Detail);
            }
            catch (FaultException ex)
            {
                exp = ex;
            }
            catch (Exception ex)
            {
                exp = ex;
            }
            finally
            {
                // Messages appear only when outOfFuncCount equals sessionTryCount (2). Calls from
                // GetEMail on attempt 1 pass 1 and stay silent.
                if (outOfFuncCount == sessionTryCount)
                {
                    // The caught error is shown only when this is not flagged as the final retry.
                    // From GetEMail's attempt 2, sessionExperimentCount is 1, so only the fixed
                    // message below is shown, even if this login succeeded.
                    if (exp != null && sessionExperimentCount < 1)
                    {

                        ShowSystemErrMessage(exp);
                    }
                    if (sessionExperimentCount > 0)
                    {
                        ShowSystemErrMessage(new Exception("Oturum denemeleri sona erdi"));
                    }
                }
            }
            // Reached after any exception, or after a response whose SESSION_ID is empty. In both
            // cases data is still the empty string.
            return data;
        }

        /// <summary>
        /// ZALMEZO BIRDIRECT web servis erişim oturumu
        /// büyük servisler üzeri body alanlarında sadece bu id'yi
        /// papoştura geçerek işlem yapar.
        /// Sık tekrar edilmesi, gereksiz maliyete neden olur.
        /// Web servis cross-platform gerekliliği session bilgisi
        /// büyük veri dökümlerinde tek id olduğu için kullanılmıştır
        /// uzun mesai gerektirmez
        /// </summary>
        /// <returns></returns>
        public int ZALMEZOCloseSession()
        {
            // Returns 0 when Logout completes without an exception and -1 after any exception.
            // Every exception path sets exp, so the initial 1 is replaced and never returned.
            Exception exp = null;
            int maxreturn = 1;

            try
            {
                // Logout sends the shared header with the current SESSION_ID. This method does not
                // clear the stored id afterwards.
                LogoutRequest request = new LogoutRequest();
                // Session'ı yapılan her istekte Request.RequestHeader.SessionId alanında taşımamız gerekir.
                request.REQUEST_HEADER = _requestHeader;
                LogoutResponse resp = _service.Logout(request);

                // The return still runs the finally block, but exp is null there, so no message is
                // shown and 0 is returned.
                return 0;
            }
            catch (FaultException<REQUEST_ERRORType> ex)
            {
                // To be sure that there is an error
                // writing should be process independently
                exp = ex;
                CustomEntity.ResponseErrorDetail = xmlSerializeObject(ex.Detail);
            }
            catch (FaultException ex)
            {
                exp = ex;
            }
            catch (Exception ex)
            {
                exp = ex;
            }
            finally
            {
                if (exp != null)
                {
                    ShowSystemErrMessage(exp);
                }
                // Any caught exception has already been shown above, and it turns the result into
                // -1.
                maxreturn = exp == null ? maxreturn : -1;
            }
            return maxreturn;
        }

        /// <summary>
        /// Fatura türündeki e-posta kayıtlarını getirir ve her birinin
        /// durum bilgilerini mesaj kutusunda gösterir..
        /// </summary>
        /// <returns></returns>
        public int GetEMail()
        {
            // Returns 0 when the records are fetched and shown, 1 for a response fault or when
            // both attempts hit a lost session, and -1 for any other exception. exp holds a typed
            // service fault, and expsys holds anything else.
            int maxreturn = 1;
            Exception exp = null;//exp!=null maxreturn = 1
            Exception expsys = null;//expsys!=null maxreturn = -1

            // Up to sessionTryCount (2) attempts are made. A later attempt happens only after a
            // lost-session fault, which triggers a re-login in between.
            for (int i = 1; i <= sessionTryCount; i++)
            {
                try
                {
                    GetEMailRequest request = new GetEMailRequest();
                    GetEMailRequestEMAIL_SEARCH_KEY getEMailRequestEMAIL_SEARCH_KEY = new GetEMailRequestEMAIL_SEARCH_KEY();
                    // DOCUMENT_TYPESpecified must be true, or the serializer leaves DOCUMENT_TYPE
                    // out of the request. The search asks only for INVOICE records.
                    getEMailRequestEMAIL_SEARCH_KEY.DOCUMENT_TYPESpecified = true;
                    getEMailRequestEMAIL_SEARCH_KEY.DOCUMENT_TYPE = DocumentTypeType.INVOICE;

                    request.EMAIL_SEARCH_KEY = getEMailRequestEMAIL_SEARCH_KEY;
                    // The shared header is used, so the request carries whatever SESSION_ID the
                    // latest successful login stored.
                    request.REQUEST_HEADER = _requestHeader;

                    // The stopwatch is never stopped. The elapsed time is read once, right after
                    // GetEMail returns.
                    System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                    stopwatch.Start();
                    EMAIL[] getRes = _service.GetEMail(request);
                    // Integer division truncates whole seconds, so 2500 ms shows as 2 and anything
                    // under 1000 ms shows as 0. This box appears before any record is shown.
                    MessageBox.Show("GetInvoice Total second:" + (stopwatch.ElapsedMilliseconds / 1000).ToString());

                    // Shows one blocking message box per record, so N records need N dismissals. A
                    // null array would throw inside the try and be handled as a system error with
                    // result -1.
                    foreach (EMAIL email in getRes)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("Campaign Type Desc: "+ email.CAMPAIGN_TYPE_DESC);
                        sb.AppendLine("Read Date: "+ email.READ_DATE);
                        sb.AppendLine("Undelivery Reason: "+ email.UNDELIVERY_REASON);
                        sb.AppendLine("Relay Status: "+ email.RELAY_STATUS);
                        sb.AppendLine("Relay Status Desc: "+ email.RELAY_STATUS_DESC);
                        sb.AppendLine("Delivery Status: "+ email.DELIVERY_STATUS);
                        sb.AppendLine("Delivery Status Desc: "+ email.DELIVERY_STATUS_DESC);
                        sb.AppendLine("Document Type: "+ email.DOCUMENT_TYPE);
                        sb.AppendLine("Document Type Desc: "+ email.DOCUMENT_TYPE_DESC);
                        sb.AppendLine("Package Error Desc: "+ email.PACKAGE_ERROR_DESC);
                        sb.AppendLine("Package Status Desc: "+ email.PACKAGE_STATUS_DESC);
                        sb.AppendLine("Supplier Alias: "+ email.SUPPLIER_ALIAS);
                        sb.AppendLine("Supplier Tax Number: "+ email.SUPPLIER_TAX_NUMBER);
                        sb.AppendLine("Supplier Name: "+ email.SUPPLIER_NAME);
                        sb.AppendLine("Company Tax Number: "+ email.COMPANY_TAX_NUMBER);
                        sb.AppendLine("Company Name: "+ email.COMPANY_NAME);
                        sb.AppendLine("Document Id: "+ email.DOCUMENT_ID);
                        sb.AppendLine("Document UUID: "+ email.DOCUMENT_UUID);
                        MessageBox.Show(sb.ToString());
                    }

                    //exit while
                    maxreturn = 0;
                    // Success sets 0 and leaves the loop, so no second attempt or re-login
                    // happens.
                    break;
                }
                catch (FaultException<REQUEST_ERRORType> ex)//response error
                {
                    exp = ex;
                    CustomEntity.ResponseErrorDetail = xmlSerializeObject(ex.Detail);
                }
                catch (FaultException ex)//system error
                {
                    expsys = ex;
                }
                catch (Exception ex)
                {
                    expsys = ex;
                }

                if (exp != null)
                {
                    // Only a fault whose message contains the lost-session text is retried.
                    // Clearing exp lets the next iteration start fresh, and the loop then repeats
                    // the request with the new session id.
                    if (exp.Message.Contains(_sessionDestroyedMessage))
                    {
                        exp = null;
                        // On attempt 1 the call passes (1, 0), and ZALMEZOGetSession shows no box.
                        // On attempt 2 it passes (2, 1), which shows the "attempts ended" box. The
                        // loop then ends with maxreturn still 1.
                        ZALMEZOGetSession(i, (i == sessionTryCount ? 1 : 0));
                    }
                    else
                    {
                        // Any other response fault ends the loop with result 1 after a warning
                        // box. Its detail has already been stored in
                        // CustomEntity.ResponseErrorDetail.
                        maxreturn = 1;
                        //kullanıcıyı belli et
                        ShowResponseErrMessage(exp);
                        break;
                    }
                }
                if (expsys != null)
                {
                    // exception not catched exception handling
                    if (expsys != null)
                    {
                        // Non-typed faults and other exceptions are not retried. They end the loop
                        // with -1 after an error box.
                        maxreturn = -1;
                        //kullanıcıyı belli et
                        ShowSystemErrMessage(expsys);
                        break;
                    }
                }

            }
            // The value is 0 for success, 1 for a response fault or for lost sessions on both
            // attempts, and -1 for a system error.
            return maxreturn;
        }



        /// <summary>
        /// Hata mesajı gösterir
        /// </summary>
        public void ShowSystemErrMessage(Exception exp)
        {
            // The code label is left empty. The description is the full exp.ToString(), including
            // the exception type, message and stack trace. A null exp would throw a
            // NullReferenceException here.
            string s = "Hata Kodu: " +
                       "\rHata Açıklaması: " + exp.ToString();

            MessageBox.Show
                 (
                     s,
                     ZALMEZOMessageSystemCaption,
                     MessageBoxButtons.OK,
                     MessageBoxIcon.Error,
                     MessageBoxDefaultButton.Button1
                 );
        }

        /// <summary>
        /// Uyarı mesajı gösterir
        /// </summary>
        public void ShowResponseErrMessage(Exception exp)
        {
            // This is the same layout as the system error box, but with a warning icon and the
            // response caption. It is used for service faults that are not lost-session errors.
            string s = "Uyarı Kodu: " +
                       "\rUyarı Açıklaması: " + exp.ToString();

            MessageBox.Show
                 (
                     s,
                     ZALMEZOMessageResponseCaption,
                     MessageBoxButtons.OK,
                     MessageBoxIcon.Warning,
                     MessageBoxDefaultButton.Button1
                 );
        }

        /// <summary>
        /// Used only for FaultException&lt;REQUEST_ERRORType&gt;.Detail values. The serializer is
        /// always built for REQUEST_ERRORType, so an object of another type would make Serialize
        /// throw.
        /// </summary>
        private string xmlSerializeObject(object Object)
        {
            // A new XmlSerializer is created on each call. The XML is written to an in-memory
            // StringWriter and returned as a string.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(REQUEST_ERRORType));
            StringWriter textWriter = new StringWriter();
            xmlSerializer.Serialize(textWriter, Object);

            return textWriter.ToString();
        }

        #endregion Methods

        #region Test Miscs

        /// <summary>
        /// Builds count invoices numbered from startinvoiceserial to startinvoiceserial + count -
        /// 1. When count is 0 or less, the loop does not run and an empty list is returned. Every
        /// invoice has the same parties and amounts, and differs only in its ID, UUIDs and
        /// timestamps.
        /// </summary>
        protected List<InvoiceType> CreateInvoiceTypeTestObject(string serial, int startinvoiceserial, int count)
        {
            var testInvoices = new List<InvoiceType>();

            // Each invoice ID is serial + current year + the counter padded to 9 digits. For
            // example, serial "ABC" with i = 5 gives "ABC" + year + "000000005".
            for (int i = startinvoiceserial; i < ((startinvoiceserial + count)); i++)
            {

                // The initializer sets the fields that do not depend on the ID. Signature and the
                // document reference are assigned afterwards because both read invoice.ID.Value.
                InvoiceType invoice = new InvoiceType()
                {
                    UBLExtensions = new UBLExtensionType[]
                       {
                                new UBLExtensionType()
                                {
                                    ExtensionContent = new ExtensionContentType()
                                }
                       },
                    UBLVersionID = new UBLVersionIDType() { Value = "2.1" },
                    CustomizationID = new CustomizationIDType() { Value = "TR1.2" },
                    ProfileID = new ProfileIDType() { Value = "TICARIFATURA" },
                    ID = new IDType() { Value = string.Format("{0}{1}{2}", serial, DateTime.Now.Year, i.ToString().PadLeft(9, '0')) },
                    CopyIndicator = new CopyIndicatorType() { Value = false },
                    UUID = new UUIDType() { Value = Guid.NewGuid().ToString() },
                    IssueDate = new IssueDateType() { Value = DateTime.Now },
                    InvoiceTypeCode = new InvoiceTypeCodeType() { Value = "SATIS" },
                    Note = new List<NoteType>() { new NoteType() { Value = "Ticaret Sicil No.:888376, İşletme Merkezi: ISTANBUL" } }.ToArray(),

                    DocumentCurrencyCode = new DocumentCurrencyCodeType() { Value = "TRY" }
                };
                // The signature reference URI is "#Signature_" followed by the invoice ID. The
                // signatory party's name and tax scheme name are left null.
                invoice.Signature = new SignatureType1[]
                   {
                        new SignatureType1()
                        {
                            ID=new IDType()
                            {
                                schemeID="VKN_TCKN",
                                Value="3230512384"
                            },
                            SignatoryParty=new PartyType()
                            {
                                PartyIdentification=new PartyIdentificationType[]
                                {
                                    new PartyIdentificationType(){ID=new IDType(){ schemeID="VKN",Value="3230512384"}},
                                },
                                PartyName = new PartyNameType()
                                {
                                    Name = new NameType1() { Value = null }
                                },
                                PostalAddress = new AddressType()
                                {
                                    StreetName = new StreetNameType() { Value = @"Örnek Sokak No:1/1 Merkez" },
                                    CitySubdivisionName = new CitySubdivisionNameType() { Value = "Şişli" },
                                     CityName = new CityNameType() { Value = "İstanbul" },
                                    Country = new CountryType()
                                                         {
                                                             IdentificationCode = new IdentificationCodeType() { Value = "TR" },
                                                             Name = new NameType1() { Value="Türkiye"}
                                                         }
                                },
                                PartyTaxScheme = new PartyTaxSchemeType() { TaxScheme = new TaxSchemeType() { Name = new NameType1() { Value = null } } }
                            },
                            DigitalSignatureAttachment=new AttachmentType()
                            {
                                ExternalReference = new ExternalReferenceType() { URI = new URIType() { Value = "#Signature_" + invoice.ID.Value } }
                            }
                        }

                   };
                // Reads default.xslt from the current working directory once per invoice and
                // embeds the bytes as the attachment, named after the invoice ID with an .xslt
                // suffix. A missing file throws and stops the whole build.
                invoice.AdditionalDocumentReference = new DocumentReferenceType[1]{ new DocumentReferenceType()
                                  { 
                                    ID=new IDType(){Value= Guid.NewGuid().ToString()},
                                    IssueDate=new IssueDateType(){Value=DateTime.Now},
                                    Attachment=new AttachmentType(){EmbeddedDocumentBinaryObject=  new EmbeddedDocumentBinaryObjectType()
                                    {  
                                         filename =invoice.ID.Value+".xslt",
                                         characterSetCode="UTF-8",
                                         encodingCode="Base64",
                                         mimeCode="application/xml",
                                         Value =System.IO.File.ReadAllBytes("default.xslt")
                                    }}}};


                invoice.AccountingSupplierParty = new SupplierPartyType()
                    {
                        Party = new PartyType()
                        {
                            PartyIdentification = new PartyIdentificationType[3]
                            {
                                new PartyIdentificationType(){ID=new IDType(){ schemeID="VKN",Value="3230512384"}},
                                new PartyIdentificationType(){ID= new IDType(){schemeID="MERSISNO", Value="0000000000000000"}},
                                new PartyIdentificationType(){ID=new IDType(){schemeID="TICARETSICILNO", Value="12345678"}}
                            },
                            PartyName = new PartyNameType()
                            {
                                Name = new NameType1() { Value = "Örnek Tedarikçi A.Ş." }
                            },
                            PostalAddress = new AddressType()
                                        {
                                            StreetName = new StreetNameType() { Value = @"Örnek Sokak No:1/1 Merkez" },
                                            CitySubdivisionName = new CitySubdivisionNameType() { Value = "Şişli" },
                                            CityName = new CityNameType() { Value = "İstanbul" },
                                            Country = new CountryType()
                                                                 {
                                                                     IdentificationCode = new IdentificationCodeType() { Value = "TR" },
                                                                     Name = new NameType1() { Value="Türkiye"}
                                                                 }
                                        },
                            PartyTaxScheme = new PartyTaxSchemeType() { TaxScheme = new TaxSchemeType() { Name = new NameType1() { Value = "Büyük Mükellefler" } } },
                            WebsiteURI = new WebsiteURIType() { Value = "www.ornek-tedarikci.example" },
                            Contact=new ContactType()
                                        {   
                                            Telephone = new TelephoneType(){ Value = "+90 111 222 3344"}
                                        }

                        }
                    };
                invoice.AccountingCustomerParty = new CustomerPartyType()
                    {
                        Party = new PartyType()
                        {
                            PartyIdentification = new PartyIdentificationType[3]
                            {
                                new PartyIdentificationType(){ ID=new IDType(){ schemeID="VKN",Value="3230512384"}},
                                new PartyIdentificationType(){ID=new IDType(){ schemeID="MERSISNO",Value="0000000000000000"}},
                                new PartyIdentificationType(){ID=new IDType(){ schemeID="TICARETSICILNO",Value="12345678"}}
                            },
                            PartyName = new PartyNameType() { Name = new NameType1() { Value = "Örnek Tedarikçi A.Ş." } },
                            PostalAddress = new AddressType()
                                        {
                                            StreetName = new StreetNameType() { Value = @"Örnek Sokak No:1/1 Merkez" },
                                            CitySubdivisionName = new CitySubdivisionNameType() { Value = "Şişli" },
                                            CityName = new CityNameType() { Value = "İstanbul" },
                                            Country = new CountryType()
                                                                 {
                                                                     IdentificationCode = new IdentificationCodeType() { Value = "TR" },
                                                                     Name = new NameType1() { Value="Türkiye"}
                                                                 }
                                        },
                            PartyTaxScheme = new PartyTaxSchemeType() { TaxScheme = new TaxSchemeType() { Name = new NameType1() { Value = "Büyük Mükellefler" } } },
                            WebsiteURI = new WebsiteURIType() { Value = "www.ornek-tedarikci.example" },
                            Contact =new ContactType()
                                        {   
                                            Telephone = new TelephoneType(){ Value = "+90 111 222 3344"}
                                        }
                        }
                    };
                invoice.TaxTotal = new TaxTotalType[1]{  new TaxTotalType()
                    {
                         // The tax total matches the 18 percent rate on the line: 20000 × 18 / 100
                         // = 3600. The same 3600 is repeated in the subtotal and on the invoice
                         // line.
                         TaxAmount = new TaxAmountType(){ currencyID = "TRY", Value = new decimal(3600) },
                          TaxSubtotal = new TaxSubtotalType[1]{  new TaxSubtotalType()
                                         {
                                               TaxableAmount = new TaxableAmountType(){currencyID = "TRY",Value=new decimal(20000)},
                                               TaxAmount = new TaxAmountType(){ currencyID = "TRY",Value = new decimal(3600) },
                                               CalculationSequenceNumeric = new CalculationSequenceNumericType() { Value = 1 },
                                               Percent = new PercentType1() { Value = 18 },
                                                     TaxCategory = new TaxCategoryType()
                                                     {
                                                         TaxScheme = new TaxSchemeType(){ Name=new NameType1(){Value="KDV GERCEK"},TaxTypeCode = new TaxTypeCodeType() { Value ="0015"}}
                                                     }
                                         }
                                  }
                    }};
                // The totals must agree with the tax block. 20000 exclusive + 3600 tax = 23600
                // inclusive and payable, with no allowance.
                invoice.LegalMonetaryTotal = new MonetaryTotalType()
                    {
                     LineExtensionAmount = new LineExtensionAmountType() { currencyID = "TRY",Value =new decimal(20000) },
                     TaxExclusiveAmount = new TaxExclusiveAmountType() { currencyID = "TRY",Value =new decimal(20000)},
                     TaxInclusiveAmount = new TaxInclusiveAmountType() { currencyID = "TRY",Value =new decimal(23600)},
                     AllowanceTotalAmount = new AllowanceTotalAmountType() { currencyID = "TRY",Value = 0 },
                     PayableAmount = new PayableAmountType() { currencyID = "TRY",Value =new decimal(23600)}
                    };
                // Each invoice gets exactly one line with quantity 1 and price 20000, so the line
                // amount equals the document's line extension total.
                var lines = new List<InvoiceLineType>();

                var invoiceline = new InvoiceLineType()
                {
                    ID = new IDType() { Value = "1" },
                    InvoicedQuantity = new InvoicedQuantityType() { unitCode = "NIU", Value = 1 },
                    LineExtensionAmount = new LineExtensionAmountType() { currencyID = "TRY", Value = new decimal(20000) },
                    TaxTotal = new TaxTotalType()
                    {
                        TaxAmount = new TaxAmountType() { currencyID = "TRY", Value = new decimal(3600) },
                        TaxSubtotal = new TaxSubtotalType[1]{  new TaxSubtotalType()
                                         {
                                               TaxableAmount = new TaxableAmountType(){currencyID = "TRY",Value=new decimal(20000)},
                                               TaxAmount = new TaxAmountType(){ currencyID = "TRY",Value = new decimal(3600) },
                                               CalculationSequenceNumeric = new CalculationSequenceNumericType() { Value = 1 },
                                               Percent = new PercentType1() { Value = 18 },
                                                     TaxCategory = new TaxCategoryType()
                                                     {
                                                         TaxScheme = new TaxSchemeType(){ Name=new NameType1(){Value="KDV GERCEK"},TaxTypeCode = new TaxTypeCodeType() { Value ="0015"}}
                                                     }
                                         }
                                  }
                    },
                    Item = new ItemType() { Name = new NameType1() { Value = "Ürün Bedeli" } },
                    Price = new PriceType() { PriceAmount = new PriceAmountType() { currencyID = "TRY", Value = new decimal(20000) } },
                };

                lines.Add(invoiceline);

                invoice.InvoiceLine = lines.ToArray();
                // LineCountNumeric is taken from the built list, so it stays correct if more lines
                // are added above. It is 1 as written.
                invoice.LineCountNumeric = new LineCountNumericType() { Value = lines.Count };

                testInvoices.Add(invoice);

            }

            // A fresh list is returned on every call. Nothing is cached on the instance.
            return testInvoices;
        }
        /// <summary>
        /// Runs the delegate once with o and measures the wall time around only that call. An
        /// exception from action propagates, and no timing is returned.
        /// </summary>
        public static object[] Measure<TI, TO>(Func<TI, TO> action, TI o)
        {
            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            var r = action(o);
            sw.Stop();
            // Returns an untyped array: index 0 is the delegate's result, index 1 is the elapsed
            // milliseconds as a boxed long, and index 2 is the delegate's method name. Callers
            // must cast by position.
            return new object[] { r, sw.ElapsedMilliseconds, action.Method.Name };
        }

        #endregion Test Miscs
    }
}
