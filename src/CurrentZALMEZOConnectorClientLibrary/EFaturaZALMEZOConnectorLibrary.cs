/*
 * Sends UBL invoices to an e-invoice SOAP service through one generated client and one request
 * header object that the instance keeps for its lifetime. The constructor builds the HTTPS binding
 * and the header. ZALMEZOGetSession logs in with the public login fields and writes the returned
 * session id into that header. SendInvoiceMultiple then reads the invoice files, takes the sender
 * and receiver tax ids from the first file, and sends all the files in one request that carries
 * the same header, so login has to succeed before sending. Both public methods return a failure as
 * a string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using ConnectorClientSampleCommon.ZalmezoService;
using elbelia.common;
using elbelia.common.Ubltr.Invoice21;
using NLog;

namespace CurrentZALMEZOConnectorClientLibrary
{
    public class EFaturaZALMEZOConnectorLibrary
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private EFaturaZALMEZOPortClient _service;
        /// <summary>
        /// Every request from this instance uses this header: login writes SESSION_ID into it and
        /// SendInvoiceMultiple sends it unchanged. A send therefore carries the session from the
        /// last successful login, or "0" if no login has succeeded.
        /// </summary>
        private REQUEST_HEADERType _requestHeader;

        public int ZALMEZOServer;
        /// <summary>
        /// ZALMEZOGetSession sends these as USER_NAME and PASSWORD. The constructor does not set
        /// them, so both must be assigned before login.
        /// </summary>
        public string ZALMEZOLogin;
        public string ZALMEZOPassw;
        public string ZALMEZOPostBox;

        /// <summary>ZALMEZOServer alanı kurucuda okunur: değerlerini buradan verin (server 5: PROD, diğerleri TEST).</summary>
        public EFaturaZALMEZOConnectorLibrary(string url, int server = 0)
        {
            ZALMEZOServer = server;
            // Transport security makes WCF require an https address, and the client authenticates
            // at transport level with Windows credentials; the message-level certificate settings
            // take no part in this mode. The size limits are raised to int.MaxValue so that large
            // invoice batches and responses are not rejected by the default limits.
            var binding = new BasicHttpBinding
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
                MaxBufferPoolSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = Encoding.UTF8,
                TransferMode = TransferMode.Buffered,
                UseDefaultWebProxy = true,
                ReaderQuotas = { MaxArrayLength = int.MaxValue, MaxBytesPerRead = 4096, MaxNameTableCharCount = int.MaxValue },
                Security =
                {
                    Mode = BasicHttpSecurityMode.Transport,
                    Transport = { ClientCredentialType = HttpClientCredentialType.Windows, ProxyCredentialType = HttpProxyCredentialType.None, Realm = string.Empty },
                    Message = { ClientCredentialType = BasicHttpMessageCredentialType.Certificate, AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default }
                }
            };
            _service = new EFaturaZALMEZOPortClient(binding, new EndpointAddress(new Uri(url)));

            _requestHeader = new REQUEST_HEADERType();
            _requestHeader.SESSION_ID = "0";
            _requestHeader.CLIENT_TXN_ID = Guid.NewGuid().ToString();
            _requestHeader.APPLICATION_NAME = "ZALMEZO MINI CONNECTOR v1.0";
            // For example, server 5 gives "PROD company" and the default 0 gives "TEST company".
            _requestHeader.CHANNEL_NAME = string.Format("{0} company", ZALMEZOServer == 5 ? "PROD" : "TEST");
            _requestHeader.HOSTNAME = "ZALMEZO MINI CONNECTOR v1.0";
            // This time is set once here. Login refreshes it, but a send reuses the last stored
            // time. The Specified flag must be true or the serializer leaves out the optional
            // date.
            _requestHeader.ACTION_DATE = DateTime.Now;
            _requestHeader.ACTION_DATESpecified = true;
            _requestHeader.REASON = "E-fatura/E-Arşiv gönder-al-CANLI";
            _requestHeader.COMPRESSED = "N";
        }

        /// <summary>
        /// E-Fatura ZALMEZO Endpointine login olur.
        /// </summary>
        /// <returns>SESSION_ID bilgisi gelir, hata durumunda hata mesajı gelir.</returns>
        public string ZALMEZOGetSession()
        {
            // Every failure, including a service fault, returns the exception message where a
            // session id would be, so a caller cannot tell the two apart by type. Nothing is
            // logged here, and the header keeps its previous SESSION_ID.
            try
            {
                LoginRequest request = new LoginRequest();
                request.USER_NAME = ZALMEZOLogin;
                request.PASSWORD = ZALMEZOPassw;
                request.REQUEST_HEADER = _requestHeader;
                request.REQUEST_HEADER.ACTION_DATE = DateTime.Now;

                LoginResponse response = _service.Login(request);
                _requestHeader.SESSION_ID = response.SESSION_ID;
                return response.SESSION_ID;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Birden fazla fatura UBL dosyasını SendInvoice ile gönderir.
        /// </summary>
        /// <param name="ubldir">UBL'lerin nerede olduğu.</param>
        /// <param name="ublfilepaths">DosyalarinYolu.</param>
        /// <returns>Başarılı ise "OK" ve işlem numarası, hata durumunda hata mesajı gelir.</returns>
        public string SendInvoiceMultiple(string ubldir, string[] ublfilepaths)
        {
            try
            {
                List<INVOICE> lst = new List<INVOICE>();
                // Both stay null until the first file sets them, and ?? keeps that first value, so
                // the parties in later files are neither read nor compared. With an empty file
                // list, the request goes out with null tax ids and no invoices.
                string receiverVKNTCKN = null, senderVKNTCKN = null;
                foreach (string fileName in ublfilepaths)
                {
                    InvoiceType fatura = InvoiceType.DeserializeF(File.ReadAllText(Path.Combine(ubldir, fileName), Encoding.UTF8));
                    // Takes the first identification, in document order, whose schemeID is VKN or
                    // TCKN; for entries with schemeIDs X and then VKN, it returns the VKN value.
                    // If neither is present, First throws, and the general catch turns that into
                    // the returned error text.
                    receiverVKNTCKN = receiverVKNTCKN ?? fatura.AccountingCustomerParty.Party.PartyIdentification.Where(t => t.ID.schemeID == "VKN" || t.ID.schemeID == "TCKN").First().ID.Value;
                    senderVKNTCKN = senderVKNTCKN ?? fatura.AccountingSupplierParty.Party.PartyIdentification.Where(t => t.ID.schemeID == "VKN" || t.ID.schemeID == "TCKN").First().ID.Value;

                    // The content sent is the SerializeF output, not the raw file text. Mapped
                    // fields are rewritten from the object, unmapped source elements and
                    // attributes are put back from SourceXml, and the result is encoded as UTF-8
                    // without a byte order mark.
                    lst.Add(new INVOICE { CONTENT = new base64Binary { Value = Encoding.UTF8.GetBytes(fatura.SerializeF()) } });
                }

                SendInvoiceRequest request = new SendInvoiceRequest();
                request.REQUEST_HEADER = _requestHeader;
                request.SENDER = new SendInvoiceRequestPARTY { vkn = senderVKNTCKN, alias = ZALMEZOPostBox };
                request.RECEIVER = new SendInvoiceRequestPARTY { vkn = receiverVKNTCKN };
                request.INVOICE = lst.ToArray();

                SendInvoiceResponse response = _service.SendInvoice(request);
                return "OK " + response.REQUEST_RETURN.INTL_TXN_ID;
            }
            catch (FaultException<REQUEST_ERRORType> requestError)
            {
                // Service faults that carry a REQUEST_ERRORType detail report its long
                // description; any other failure reports the exception message.
                return Tools.logError(logger, requestError.Detail.ERROR_LONG_DES);
            }
            catch (Exception ex)
            {
                return Tools.logError(logger, ex.Message);
            }
        }
    }
}
