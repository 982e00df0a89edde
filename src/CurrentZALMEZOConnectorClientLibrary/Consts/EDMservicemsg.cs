/*
 * Maps three-digit status codes, given as strings, to Turkish status texts: the 1xx codes are
 * in-progress states, 2xx completed results and 3xx failures.
 */
using System.Collections.Generic;

namespace CurrentZALMEZOConnectorClientLibrary
{
    public partial class Consts
    {
        public class EDMservicemsg
        {
            /// <summary>
            /// A new dictionary is built on every get, so each caller owns a copy it can change, at
            /// the cost of rebuilding 26 entries per read; the indexer throws KeyNotFoundException
            /// for an unlisted code such as "116", so TryGetValue suits codes of unknown origin.
            /// </summary>
            public static Dictionary<string, string> _getMessageDict
            {
                get
                {
                    // Add throws ArgumentException on a duplicate key when the property is read,
                    // so each code may appear once; texts may repeat, as 102, 103 and 104 do.
                    var getMessage = new Dictionary<string, string>();
                    getMessage.Add("101", "ZARFLAMA YAPILIYOR..");
                    getMessage.Add("102", "GÖNDERIM İŞLEMİ DEVAM EDİYOR..");
                    getMessage.Add("103", "GÖNDERIM İŞLEMİ DEVAM EDİYOR..");
                    getMessage.Add("104", "GÖNDERIM İŞLEMİ DEVAM EDİYOR..");
                    getMessage.Add("105", "DEVAM EDİYOR..");
                    getMessage.Add("106", "KABUL/RED YANITI BEKLIYOR..");
                    getMessage.Add("107", "SISTEM YANITI GÖNDERILIYOR");
                    getMessage.Add("108", "KABUL/RED YANITI BEKLIYOR..");
                    getMessage.Add("109", "KABUL YANITI GÖNDERILIYOR..");
                    getMessage.Add("110", "KABUL YANITI GÖNDERİLİYOR..");
                    getMessage.Add("111", "KABUL YANITI GÖNDERİLİYOR..");
                    getMessage.Add("112", "RED YANITI GÖNDERİLİYOR..");
                    getMessage.Add("113", "RED YANITI GÖNDERİLİYOR..");
                    getMessage.Add("114", "RED YANITI GÖNDERİLİYOR..");
                    getMessage.Add("115", "DEVAM EDİYOR..");
                    // The 2xx codes are end states such as sent, accepted, rejected, cancelled or
                    // received.
                    getMessage.Add("201", "GÖNDERIM BAŞARILI.");
                    getMessage.Add("202", "KABUL EDİLDİ.");
                    getMessage.Add("203", "RED EDİLDİ");
                    getMessage.Add("204", "FATURA İPTAL EDİLDİ.");
                    getMessage.Add("205", "FATURA ALINDI.");
                    getMessage.Add("206", "KABUL İŞLEMİ BAŞARILI");
                    getMessage.Add("207", "RED İŞLEMİ BAŞARILI");
                    // The 3xx codes report failures of enveloping, sending, accepting or
                    // rejecting.
                    getMessage.Add("301", "ZARFLAMADA HATA OLUŞTU");
                    getMessage.Add("302", "GÖNDERIM BAŞARISIZ");
                    getMessage.Add("303", "KABUL İŞLEMİ BAŞARISIZ");
                    getMessage.Add("304", "RED İŞLEMİ BAŞARISIZ");
                    return getMessage;
                }
            }
        }
    }
}
