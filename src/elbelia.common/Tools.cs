/*
 * Static helpers shared across the program. It keeps a lock-guarded cache of XmlSerializer
 * instances keyed by type full name. Its NLog wrappers prefix each message with the logger's name
 * through one common pattern, and for exceptions they walk the whole inner-exception chain. It
 * also finds the nth occurrence of a character and spells a monetary amount in Turkish words with
 * currency unit and subunit names.
 */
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
        /// <summary>
        /// Cache of serializers keyed by Type.FullName; every read and write goes through the lock
        /// in GetXmlSerializer because Dictionary is not safe for concurrent writers.
        /// </summary>
        private static Dictionary<string, XmlSerializer> XmlSerializers = new Dictionary<string, XmlSerializer>();

        /// <summary>
        /// Builds a serializer only on the first request for a type and returns the same instance
        /// afterwards, which avoids repeating the cost of constructing XmlSerializer.
        /// </summary>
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

        /// <summary>
        /// Slot 0 receives the logger's name and slot 1 the message, as filled in by every log
        /// method below.
        /// </summary>
        private static string logcontentpattern = "{0}|{1}";
        private static string DLL_FOLDER_PATH = AppDomain.CurrentDomain.BaseDirectory;
        private static Regex timeZoneRegex = new Regex(@"(\d{2}:\d{2}:\d{2})(\.\d{7}[\+|-]\d{2}:\d{2})");
        /// <summary>
        /// Matches three letters or digits, a four-digit year from 2000 to 2099, then nine digits.
        /// </summary>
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
        /// <summary>
        /// Numbers each exception from 1 outward to inner ones, separated by dashed lines, logs the
        /// text once and returns the same text to the caller.
        /// </summary>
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
        /// <summary>
        /// Unlike the logError overloads, the warn, info and trace wrappers return an empty string
        /// rather than the message.
        /// </summary>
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
        /// <summary>
        /// Returns the zero-based position of the nth occurrence of t, or -1 when there are fewer
        /// than n; for example, s "a,b,c", t ',' and n 2 give 3. An n of zero or less never
        /// matches, so it also returns -1.
        /// </summary>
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

        /// <summary>
        /// Example: 12.05 with currency TRY gives "Yazı ile ONİKİ TL BEŞ Kr.".
        /// </summary>
        public static string GetCurrencyText(double amount, string currency)
        {
            // The two-decimal text has its dot turned into a comma, so the split below finds the
            // separator whether the current culture writes a dot or a comma.
            string amountText = amount.ToString("F2").Replace('.', ',');
            string integerPart = amountText.Substring(0, amountText.IndexOf(','));
            string fractionPart = amountText.Substring(amountText.IndexOf(',') + 1, 2);
            string[] ones = new string[]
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
            string[] tens = new string[]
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
            string[] scales = new string[]
            {
				"KATRİLYON",
				"TRİLYON",
				"MİLYAR",
				"MİLYON",
				"BİN",
				""
			};
            int groupCount = scales.Length;
            // Pads to 18 digits, giving six three-digit groups, one for each entry in scales from
            // KATRİLYON down to units.
            integerPart = integerPart.PadLeft(groupCount * 3, '0');
            string result = "";
            // Spells each group as hundreds, tens and ones plus its scale word; for example, 1250
            // gives groups "001" and "250", which become "BİN" and "İKİYÜZELLİ".
            for (int i = 0; i < groupCount * 3; i += 3)
            {
                string groupText = "";
                if (integerPart.Substring(i, 1) != "0")
                {
                    groupText += ones[Convert.ToInt32(integerPart.Substring(i, 1))] + "YÜZ";
                }
                // Turkish says YÜZ for one hundred, so a leading BİR is dropped.
                if (groupText == "BİRYÜZ")
                {
                    groupText = "YÜZ";
                }
                groupText += tens[Convert.ToInt32(integerPart.Substring(i + 1, 1))];
                groupText += ones[Convert.ToInt32(integerPart.Substring(i + 2, 1))];
                // A group that is all zeros gets no scale word, so 1000000 yields only
                // "BİRMİLYON".
                if (groupText != "")
                {
                    groupText += scales[i / 3];
                }
                // Likewise, one thousand is BİN, not BİRBİN; this applies only to the thousands
                // group.
                if (groupText == "BİRBİN")
                {
                    groupText = "BİN";
                }
                result += groupText;
            }
            // The unit name is added only when the integer part produced words, so 0.50 becomes
            // "ELLİ Kr." with no TL.
            if (result != "")
            {
                result += GetCurrencyUnitText(currency);
            }
            // The length is recorded so the code can tell whether the kuruş or cent digits added
            // any words.
            int integerTextLength = result.Length;
            if (fractionPart.Substring(0, 1) != "0")
            {
                result += tens[Convert.ToInt32(fractionPart.Substring(0, 1))];
            }
            if (fractionPart.Substring(1, 1) != "0")
            {
                result += ones[Convert.ToInt32(fractionPart.Substring(1, 1))];
            }
            if (result.Length > integerTextLength)
            {
                result += GetSubunitText(currency);
            }
            else
            {
                // When both fraction digits are zero, SIFIR is written before the subunit, so 5.00
                // TRY becomes "BEŞ TL SIFIR Kr.".
                result = result + "SIFIR" + GetSubunitText(currency);
            }
            return "Yazı ile " + result;
        }

        /// <summary>
        /// A null or unlisted currency returns an empty string, so the integer and fraction words
        /// then run together with no separator.
        /// </summary>
        private static string GetCurrencyUnitText(string currency)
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

        /// <summary>
        /// A null or unlisted currency gives no subunit name.
        /// </summary>
        private static string GetSubunitText(string currency)
        {
            if (currency != null)
            {
                if (currency == "TRY" || currency == "TRL")
                {
                    return " Kr.";
                }
                if (currency == "USD")
                {
                    return " Cent.";
                }
                if (currency == "EUR")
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
