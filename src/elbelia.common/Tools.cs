using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Xml.Serialization;


namespace elbelia.common
{
    /// <summary>
    /// Uygulama Hizmetleri Sınıfı
    /// </summary>
    public static class Tools
    {

        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();




        #region XML DESERIALIZATION METHODS
        private static Dictionary<string, XmlSerializer> XmlSerializers = new Dictionary<string, XmlSerializer>();

        public static XmlSerializer GetXmlSerializer(Type type)
        {
            lock (XmlSerializers)
            {
                XmlSerializer serializer;
                if (!XmlSerializers.TryGetValue(type.FullName, out serializer))
                    XmlSerializers[type.FullName] = serializer = new XmlSerializer(type);
                return serializer;
            }
        }
        #endregion

        #region Properties

        private static string logcontentpattern = "{0}|{1}";
        private static string DLL_FOLDER_PATH = AppDomain.CurrentDomain.BaseDirectory;
        private static Regex timeZoneRegex = new Regex(@"(\d{2}:\d{2}:\d{2})(\.\d{7}[\+|-]\d{2}:\d{2})");
        private static Regex gibSerialRegex = new Regex(@"([A-Za-z0-9]{3})(20[0-9]{2})([0-9]{9})", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        private static Regex gibReceiverNameShouldNotHaveRegex = new Regex(@"[0-9]", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        public static string logPattern
        {
            get { return Tools.logcontentpattern; }
        }

        #endregion

        #region New Logging Methods

        public static string logError(NLog.Logger logger, string message, int userid = 0)
        {
            logger.Error(Tools.logPattern, logger.Name, message);
            return message;

        }
        public static string logError(NLog.Logger logger, Exception ex, int userid = 0)
        {
            StringBuilder sb = new StringBuilder();
            Exception currentException = ex;
            int i = 1;
            sb.AppendLine();
            while (currentException != null)
            {
                sb.AppendLine("-------------------------------------------------------------------");
                sb.AppendLine(string.Format("Hata:{0}: {1}", i, currentException.ToString()));
                sb.AppendLine();
                currentException = currentException.InnerException;
                i++;
            }
            sb.AppendLine("-------------------------------------------------------------------");
            logger.Error(Tools.logPattern, logger.Name, sb.ToString());

            return sb.ToString();
        }
        public static string logWarn(NLog.Logger logger, string message, int userid = 0)
        {
            logger.Warn(Tools.logPattern, logger.Name, message);
            return "";
        }
        public static string logInfo(NLog.Logger logger, string message, int userid = 0)
        {
            logger.Info(Tools.logPattern, logger.Name, message);
            return "";
        }
        public static string logTrace(NLog.Logger logger, string message, int userid = 0)
        {
            logger.Trace(Tools.logPattern, logger.Name, message);
            return "";
        }

        #endregion
        #region GENERIC METHODS
        public static int GetNthIndex(string s, char t, int n)
        {
            int count = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == t)
                {
                    count += 1;
                    if (count == n)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        public static string GetCurrencyText(double amount, string currency)
        {
            string str = amount.ToString("F2").Replace('.', ',');
            string text = str.Substring(0, str.IndexOf(','));
            string text2 = str.Substring(str.IndexOf(',') + 1, 2);
            string[] texts = new string[]
            {
				"",
				"BİR",
				"İKİ",
				"ÜÇ",
				"DÖRT",
				"BEŞ",
				"ALTI",
				"YEDİ",
				"SEKİZ",
				"DOKUZ"
			};
            string[] texts2 = new string[]
            {
				"",
				"ON",
				"YİRMİ",
				"OTUZ",
				"KIRK",
				"ELLİ",
				"ALTMIŞ",
				"YETMİŞ",
				"SEKSEN",
				"DOKSAN"
			};
            string[] texts3 = new string[]
            {
				"KATRİLYON",
				"TRİLYON",
				"MİLYAR",
				"MİLYON",
				"BİN",
				""
			};
            int num = 6;
            text = text.PadLeft(num * 3, '0');
            string text3 = "";
            for (int i = 0; i < num * 3; i += 3)
            {
                string str2 = "";
                if (text.Substring(i, 1) != "0")
                {
                    str2 += texts[Convert.ToInt32(text.Substring(i, 1))] + "YÜZ";
                }
                if (str2 == "BİRYÜZ")
                {
                    str2 = "YÜZ";
                }
                str2 += texts2[Convert.ToInt32(text.Substring(i + 1, 1))];
                str2 += texts[Convert.ToInt32(text.Substring(i + 2, 1))];
                if (str2 != "")
                {
                    str2 += texts3[i / 3];
                }
                if (str2 == "BİRBİN")
                {
                    str2 = "BİN";
                }
                text3 += str2;
            }
            if (text3 != "")
            {
                text3 += GetCurrenyText(currency);
            }
            int length = text3.Length;
            if (text2.Substring(0, 1) != "0")
            {
                text3 += texts2[Convert.ToInt32(text2.Substring(0, 1))];
            }
            if (text2.Substring(1, 1) != "0")
            {
                text3 += texts[Convert.ToInt32(text2.Substring(1, 1))];
            }
            if (text3.Length > length)
            {
                text3 += GetMinCurreny(currency);
            }
            else
            {
                text3 = text3 + "SIFIR" + GetMinCurreny(currency);
            }
            return "Yazı ile " + text3;
        }

        private static string GetCurrenyText(string currency)
        {
            if (currency != null)
            {
                if (currency == "TRY" || currency == "TRL")
                {
                    return " TL ";
                }
                if (currency == "USD")
                {
                    return " USD ";
                }
                if (currency == "EUR")
                {
                    return " EURO ";
                }
            }
            return "";
        }

        private static string GetMinCurreny(string curreny)
        {
            if (curreny != null)
            {
                if (curreny == "TRY" || curreny == "TRL")
                {
                    return " Kr.";
                }
                if (curreny == "USD")
                {
                    return " Cent.";
                }
                if (curreny == "EUR")
                {
                    return " Cent.";
                }
            }
            return "";
        }


        #endregion
        /// <summary>
        /// Common resources key'in key'leri
        /// </summary>
        public static string ListPageResourcesClassKey = "CommonResources|ListPageResources";
        public static string FormsResourcesClassKey = "CommonResources|FormsResources";

    }
}
