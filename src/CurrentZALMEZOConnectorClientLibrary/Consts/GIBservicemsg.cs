/*
 * Maps four-digit service status codes, as strings, to Turkish texts describing envelope
 * processing: receipt, each validation or authorization failure, delivery results and completion,
 * plus a 2xxx group of envelope-level errors. Like EDMservicemsg, it builds a fresh dictionary on
 * each read, so callers can change the result without touching anyone else's.
 */
using System.Collections.Generic;

namespace CurrentZALMEZOConnectorClientLibrary
{
    public partial class Consts
    {
        public class GIBservicemsg
        {
            /// <summary>
            /// Each get allocates and fills 44 entries anew, so keep the result when looking codes
            /// up in a loop; an unlisted code makes the indexer throw KeyNotFoundException, so
            /// TryGetValue or ContainsKey fits codes not listed here.
            /// </summary>
            public static Dictionary<string, string> _getMessageDict
            {
                get
                {
                    // Add throws ArgumentException on a repeated key as soon as the property is
                    // read, so a new code must not reuse an existing one.
                    var getMessage = new Dictionary<string, string>();
                    // 1000 and 1100 are received and in-progress states; 1110 to 1195 are failures
                    // found while checking the zip, XML, schema, signature, permissions and
                    // address.
                    getMessage.Add("1000", "ZARF KUYRUGA EKLENDI/BAŞARIYLA ALINDI");
                    getMessage.Add("1100", "ZARF İŞLENİYOR");
                    getMessage.Add("1110", "ZIP DOSYASI DEĞİL");
                    getMessage.Add("1111", "ZARF ID UZUNLUĞU GEÇERSİZ");
                    getMessage.Add("1120", "ZARF ARŞİVDEN KOPYALANAMADI");
                    getMessage.Add("1130", "ZIP AÇILAMADI");
                    getMessage.Add("1131", "ZIP BİR DOSYA İÇERMELİ");
                    getMessage.Add("1132", "XML DOSYASI DEĞİL");
                    getMessage.Add("1133", "ZARF ID VE XML DOSYASININ ADI AYNI OLMALI");
                    getMessage.Add("1140", "DÖKÜMAN AYRIŞTIRILAMADI");
                    getMessage.Add("1141", "ZARF ID YOK");
                    getMessage.Add("1142", "ZARF ID VE ZIP DOSYASI ADI AYNI OLMALI");
                    getMessage.Add("1143", "GEÇERSIZ VERSIYON");
                    getMessage.Add("1150", "SCHEMATRON KONTROL SONUCU HATALI");
                    getMessage.Add("1160", "XML ŞEMA KONTROLÜNDEN GEÇEMEDİ");
                    getMessage.Add("1161", "İMZA SAHİBİ TCKN/VKN ALINAMADI");
                    getMessage.Add("1162", "İMZA KAYDEDİLEMEDİ");
                    getMessage.Add("1163", "GÖNDERİLEN ZARF SISTEMDE DAHA ONCE KAYITLI OLAN BİR FATURAYI İÇERMEKTEDİR");
                    getMessage.Add("1170", "YETKİ KONTROL EDİLEMEDİ");
                    getMessage.Add("1171", "GÖNDERİCİ BİRİM YETKİSİ YOK");
                    getMessage.Add("1172", "POSTA KUTUSU YETKİSİ YOK");
                    getMessage.Add("1175", "İMZA YETKİSİ KONTROL EDİLEMEDİ");
                    getMessage.Add("1176", "İMZA SAHİBİ YETKİSİZ");
                    getMessage.Add("1177", "GEÇERSİZ İMZA");
                    getMessage.Add("1180", "ADRES KONTROL EDİLEMEDİ");
                    getMessage.Add("1181", "ADRES BULUNAMADI");
                    getMessage.Add("1182", "KULLANICI EKLENEMEDİ");
                    getMessage.Add("1183", "KULLANICI SİLİNEMEDİ");
                    getMessage.Add("1190", "SİSTEM YANITI HAZIRLANAMADI");
                    getMessage.Add("1191", "GÖNDERİLEN SİSTEM YANITI DAHA ÖNCE GÖNDERİLEN ZARFA REFERANS DEĞİLDİR");
                    getMessage.Add("1195", "SİSTEM HATASI");
                    // 1200 to 1300 follow the envelope after processing: 1200 success, 1210 to
                    // 1230 delivery or target-response failures, 1300 completion.
                    getMessage.Add("1200", "ZARF BAŞARIYLA İŞLENDİ");
                    getMessage.Add("1210", "DÖKÜMAN BULUNAN ADRESE GONDERİLEMEDİ");
                    getMessage.Add("1215", "DÖKÜMAN GÖNDERİMİ BAŞARISIZ. TEKRAR GÖNDERME SONLANDI");
                    getMessage.Add("1220", "HEDEFTEN SISTEM YANITI GELMEDİ");
                    getMessage.Add("1230", "HEDEFTEN SISTEM YANITI BAŞARISIZ GELDİ");
                    getMessage.Add("1300", "BAŞARIYLA TAMAMLANDI");
                    // 2000 to 2006 report envelope-level errors such as unequal digest values, an
                    // envelope ID that already exists or is missing, and failure to add to the
                    // archive or queue; 1195 and 2005 share the same text.
                    getMessage.Add("2000", "ÖZET DEĞERLER EŞİT DEĞİL");
                    getMessage.Add("2001", "ZARF ID SİSTEMDE MEVCUT");
                    getMessage.Add("2002", "ZARF ARŞİVE EKLENEMEDİ");
                    getMessage.Add("2003", "ZARF KUYRUĞA EKLENEMEDİ");
                    getMessage.Add("2004", "ZARF ID BULUNAMADI");
                    getMessage.Add("2005", "SİSTEM HATASI");
                    getMessage.Add("2006", "GEÇERSİZ ZARF ADI");
                    return getMessage;
                }
            }
        }
    }
}
