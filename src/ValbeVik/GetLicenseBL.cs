/*
 * Client for the license web service. Each call builds a URL from the shared GblVal.baseurl,
 * checks name resolution, then sends a GET or an XML POST and reads the first matching element of
 * the XML reply. Constructing an instance sets GblVal.baseurl, so every instance rewrites that
 * shared static before its calls use it. The query methods return a string with a fixed fallback
 * on failure. GetKey, GetAuthCode and SaveAuthCode return bool and leave their results in fields
 * read through ProductKey, SaveAuthCodeResult and ErrorLog. GetDummyKey posts a fixed test
 * registration and logs its duration, serving as the timed probe behind the slow-speed check.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Data.SQLite;
using System.Net;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.ServiceModel.Description;
using System.Net.NetworkInformation;

namespace ValbeVik
{
   internal class GetLicenseBL
    {
        /// <summary>
        /// Set on success by GetKey or GetAuthCode from the reply's first string element;
        /// GetAuthCode also clears it at the start of each call.
        /// </summary>
        string _produckey;
        string _saveauthcoderesult;
        /// <summary>
        /// Holds the user-facing message from the last failed registration call. GetAuthCode and
        /// SaveAuthCode clear it first but GetKey doesn't, so after a GetKey success it may still
        /// hold an earlier message.
        /// </summary>
        string _errorlog;
        /// <summary>
        /// Written by isSiteOnline with the exception message and stack trace when the metadata
        /// fetch fails.
        /// </summary>
        string _siteErrorlog;      
       
        public GetLicenseBL()
        {
            // Every URL below is built from this static, so creating any instance refreshes it for
            // all code that reads GblVal.baseurl.
            GblVal.baseurl = GblVal.WebServiceBaseUrl();
        }

        /// <summary>
        /// Reports whether a GET to gettotaldays with a fixed serial completes. The reply content
        /// is ignored, and any exception, including a WebException for an HTTP error status, gives
        /// false.
        /// </summary>
        public bool IsAddressAvailable()
        {          
            try
            {
                string url = GblVal.baseurl + "/gettotaldays/" + "SERIAL-KEY-PLACEHOLDER";
                WebClient wc = new WebClient();
                wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                string response = wc.DownloadString(url);
                return true;
           
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Shared pattern for the GET queries: the DNS check runs before the request. An offline
        /// machine gets a message box, while any later failure, including a reply without an int
        /// element, is only logged; both paths return "0".
        /// </summary>
        public string getisactive(string serialkey)
        {
            try
            {
                WebClient serclient = new WebClient();
                serclient.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                string url = GblVal.baseurl + "/getisactive/" + serialkey;
                bool network = IsNetworkAvailable();
                if (!network)
                {
                    MessageBox.Show("Datorn saknar internet anslutning. \nAnslut till dator till internet och försök igen.");
                    return "0";
                }
                string response = serclient.DownloadString(new Uri(url));
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the reply are not
                // fetched.
                doc.XmlResolver = null;
                doc.LoadXml(response);
                XmlNodeList administrators = doc.GetElementsByTagName("int");
                // XmlNodeList's indexer returns null for a missing item, so a reply with no int
                // element fails on InnerXml and reaches the catch.
                return administrators[0].InnerXml;
            }
            catch (Exception ex) 
            {
                GblVal.AppendLog("error in get totaldays " + ex.Message + "  " + ex.StackTrace);
                return "0";
            }

        }

        /// <summary>
        /// Same flow as getisactive, but the fallback is "30" both when offline and on any error,
        /// so callers always receive a day count even without a reply.
        /// </summary>
        public string gettotaldays(string serialkey)
        {
            try
            {
                WebClient serclient = new WebClient();
                serclient.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                string url = GblVal.baseurl + "/gettotaldays/" + serialkey;
                bool network = IsNetworkAvailable();
                if (!network)
                {
                    MessageBox.Show("Datorn saknar internet anslutning. \nAnslut till dator till internet och försök igen.");
                    return "30";
                }
                string response = serclient.DownloadString(new Uri(url));
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(response);
                XmlNodeList administrators = doc.GetElementsByTagName("int");
                return administrators[0].InnerXml;
            }
            catch (Exception ex) 
            {
                GblVal.AppendLog("error in get totaldays " + ex.Message + "  " + ex.StackTrace);
                return "30";
            }

        }

        /// <summary>
        /// On failure it returns the current local date formatted dd-MM-yyyy, so the fallback has
        /// the same shape as a service date rather than being a distinct error marker.
        /// </summary>
        public string getminregdate(string serialkey)
        {
            try
            {
                WebClient serclient = new WebClient();
                serclient.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                string url = GblVal.baseurl + "/getminregdate/" + serialkey;
                bool network = IsNetworkAvailable();
                if (!network)
                {
                    MessageBox.Show("Datorn saknar internet anslutning. \nAnslut till dator till internet och försök igen.");
                    return DateTime.Now.ToString("dd-MM-yyyy");
                }
                string response = serclient.DownloadString(new Uri(url));
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(response);
                // This reply carries its value in a string element, unlike the int element read by
                // the two day and status queries.
                XmlNodeList administrators = doc.GetElementsByTagName("string");
                return administrators[0].InnerXml;
            }
            catch (Exception ex) 
            {
                GblVal.AppendLog("error in get minimum date " + ex.Message + "  " + ex.StackTrace);
                return DateTime.Now.ToString("dd-MM-yyyy");
            }

        }

        /// <summary>
        /// Returns the first string element's inner XML or, when offline or on any error, an empty
        /// string, so an empty reply value and a failure can't be told apart.
        /// </summary>
        public string getSubscriptions(string serialkey)
        {
            try
            {
                WebClient serclient = new WebClient();
                serclient.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                string url = GblVal.baseurl + "/getsubscriptions/" + serialkey;
                bool network = IsNetworkAvailable();
                if (!network)
                {
                    MessageBox.Show("Datorn saknar internet anslutning. \nAnslut till dator till internet och försök igen.");
                    return string.Empty;
                }
                string response = serclient.DownloadString(new Uri(url));
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(response);
                XmlNodeList administrators = doc.GetElementsByTagName("string");
                return administrators[0].InnerXml;
            }
            catch (Exception ex) 
            {
                GblVal.AppendLog("error in get subscription details " + ex.Message + "  " + ex.StackTrace);
                return string.Empty;
            }

        }

        /// <summary>
        /// Same as getSubscriptions, against the getsubscriptionsversion endpoint.
        /// </summary>
        public string getSubscriptionsVersion(string serialkey)
        {
            try
            {
                WebClient serclient = new WebClient();
                serclient.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                string url = GblVal.baseurl + "/getsubscriptionsversion/" + serialkey;
                bool network = IsNetworkAvailable();
                if (!network)
                {
                    MessageBox.Show("Datorn saknar internet anslutning. \nAnslut till dator till internet och försök igen.");
                    return string.Empty;
                }
                string response = serclient.DownloadString(new Uri(url));
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(response);
                XmlNodeList administrators = doc.GetElementsByTagName("string");
                return administrators[0].InnerXml;
            }
            catch (Exception ex)
            {
                GblVal.AppendLog("error in get subscription details " + ex.Message + "  " + ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Sends the status as a GET, with serialkey and status as path segments in that order;
        /// returns the reply's first string element, or an empty string when offline or on any
        /// failure.
        /// </summary>
        public string updateSubscriptions(string serialkey, string status)
        {
            try
            {
                WebClient serclient = new WebClient();
                serclient.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                string url = GblVal.baseurl + "/updatesubscriptions/" + serialkey + "/" + status;
                bool network = IsNetworkAvailable();
                if (!network)
                {
                    MessageBox.Show("Datorn saknar internet anslutning. \nAnslut till dator till internet och försök igen.");
                    return string.Empty;
                }
                string response = serclient.DownloadString(new Uri(url));
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(response);
                XmlNodeList administrators = doc.GetElementsByTagName("string");
                return administrators[0].InnerXml;
            }
            catch (Exception ex) 
            {
                GblVal.AppendLog("error in updatesubscriptions status " + ex.Message + "  " + ex.StackTrace);
                return string.Empty;
            }

        }

        /// <summary>
        /// Registers the caller's details by POSTing a serialized direktdata to getproductkey. True
        /// means a string element came back and its text is now in ProductKey; false leaves a
        /// message in ErrorLog.
        /// </summary>
        public bool GetKey(string companyname,string email,string phone,string address,string productname,
            string username, string hardware,string serialkey,string macaddress)
        {

            try
            {
                 
                WebClient serclient = new WebClient();
                serclient.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                string url = GblVal.baseurl + "/getproductkey";
                // ApplicationCode is the serial's text before the first dash, e.g.
                // "6000-ABCD-EF12" gives "6000". A serial without a dash is used whole, and a null
                // serial throws and lands in the catch with the connection message.
                direktdata obj = new direktdata()
                {
                    ProductName = productname,
                    HardwareSerial = hardware,
                    SerialKey = serialkey,
                    MACAddress = macaddress,
                      Password="PASSWORD_PLACEHOLDER",
                        UserName=username,
                         ApplicationCode=serialkey.Split('-').First(),
                        CompanyName=companyname,
                        Email=email,
                        Phone=phone,
                        Address=address

                };

                DataContractSerializer ser = new DataContractSerializer(typeof(direktdata));
                MemoryStream stream = new MemoryStream();
                ser.WriteObject(stream, obj);

                // DataContractSerializer writes UTF-8 XML by default; decoding the whole buffer
                // gives the body sent with the application/xml content type below.
                string jsonString = Encoding.UTF8.GetString(stream.ToArray(), 0, (int)stream.Length);

                serclient.Headers[HttpRequestHeader.ContentType] = "application/xml";
                serclient.Encoding = Encoding.UTF8;

                bool network= IsNetworkAvailable();
                if (!network)
                {
                    _errorlog = "Datorn saknar internet anslutning. \nAnslut till dator till internet och försök igen.";
                    return false;
                }

                // UploadString blocks until the reply arrives and throws a WebException on an HTTP
                // error status, which the catch turns into the connection message.
                string response = serclient.UploadString(new Uri(url), "POST", jsonString);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(response);
                XmlNodeList administrators = doc.GetElementsByTagName("string");
                // Only the first string element is kept. A reply without one is reported as a
                // registration problem rather than a connection problem.
                if (administrators.Count != 0)
                {
                    _produckey = administrators[0].InnerXml;
                    return true;
                }
                else
                {
                    _errorlog = "Probelm med att slutföra registrering.\nKontakta support@vendor.example för hjälp.";
                    return false;
                }



            }
            catch (Exception)
            {
                // Any exception, whether from serialization, the request or XML parsing, ends here
                // with the same no-connection message used by the offline check.
                _errorlog = "Datorn saknar internet anslutning. \nAnslut till dator till internet och försök igen.";
                return false;
            }

        }

        /// <summary>
        /// Same exchange as GetKey but against getauthcode, sending GblVal.version as Version. It
        /// clears ErrorLog and ProductKey first, so neither carries a value over from an earlier
        /// call.
        /// </summary>
        public bool GetAuthCode(string companyname, string email, string phone, string address, string productname,
           string username, string hardware, string serialkey, string macaddress, string version)
        {
            _errorlog = string.Empty;
            _produckey = string.Empty;
            try
            {
                WebClient serclient = new WebClient();
                serclient.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                string url = GblVal.baseurl + "/getauthcode";
                direktdata obj = new direktdata()
                {
                    ProductName = productname,
                    HardwareSerial = hardware,
                    SerialKey = serialkey,
                    MACAddress = macaddress,
                    Password = "PASSWORD_PLACEHOLDER",
                    UserName = username,
                    ApplicationCode = serialkey.Split('-').First(),
                    CompanyName = companyname,
                    Email = email,
                    Phone = phone,
                    Address = address,
                    Version=GblVal.version

                };

                DataContractSerializer ser = new DataContractSerializer(typeof(direktdata));
                MemoryStream stream = new MemoryStream();
                ser.WriteObject(stream, obj);

                string jsonString = Encoding.UTF8.GetString(stream.ToArray(), 0, (int)stream.Length);

                serclient.Headers[HttpRequestHeader.ContentType] = "application/xml";
                serclient.Encoding = Encoding.UTF8;

                bool network = IsNetworkAvailable();
                if (!network)
                {
                    _errorlog = "Datorn saknar internet anslutning. \nAnslut till dator till internet och försök igen.";
                    return false;
                }

                string response = serclient.UploadString(new Uri(url), "POST", jsonString);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(response);
                XmlNodeList administrators = doc.GetElementsByTagName("string");
                if (administrators.Count != 0)
                {
                    _produckey = administrators[0].InnerXml;
                    return true;
                }
                else
                {
                    _errorlog = "Probelm med att slutföra registrering.\nKontakta support@vendor.example för hjälp.";
                    return false;
                }



            }
            catch (Exception ex)
            {
                // On failure the exception text is appended to Log.txt under
                // iutility.GblVal.AppPath before the message is set; FileMode.Append creates the
                // file if it is absent.
                using (FileStream file = new FileStream(iutility.GblVal.AppPath + "\\\\Log.txt", FileMode.Append, FileAccess.Write))
                {
                    using (StreamWriter w = new StreamWriter(file, Encoding.UTF8))
                    {
                     w.WriteLine(ex.Message + " " + ex.StackTrace);
                     
                    }
                }
                _errorlog = "Datorn saknar internet anslutning. \nAnslut till dator till internet och försök igen.";
                return false;
            }

        }

        /// <summary>
        /// Posts the auth code with the registration details to saveauthcode. On success the reply
        /// text goes to SaveAuthCodeResult, not ProductKey; on failure the same messages as
        /// GetAuthCode go to ErrorLog.
        /// </summary>
        public bool SaveAuthCode(string companyname, string email, string phone, string address, string productname,
          string username, string hardware, string serialkey, string macaddress,string authcode, string version)
        {
            // Both outputs are cleared up front, so a false result leaves SaveAuthCodeResult
            // empty.
            _errorlog = string.Empty;
            _saveauthcoderesult = string.Empty;
            try
            {
                WebClient serclient = new WebClient();
                serclient.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                string url = GblVal.baseurl + "/saveauthcode";
                direktdata obj = new direktdata()
                {
                    ProductName = productname,
                    HardwareSerial = hardware,
                    SerialKey = serialkey,
                    MACAddress = macaddress,
                    Password = "PASSWORD_PLACEHOLDER",
                    UserName = username,
                    ApplicationCode = serialkey.Split('-').First(),
                    CompanyName = companyname,
                    Email = email,
                    Phone = phone,
                    Address = address,
                    AuthCode=authcode,
                     Version=GblVal.version
                };

                DataContractSerializer ser = new DataContractSerializer(typeof(direktdata));
                MemoryStream stream = new MemoryStream();
                ser.WriteObject(stream, obj);

                string jsonString = Encoding.UTF8.GetString(stream.ToArray(), 0, (int)stream.Length);

                serclient.Headers[HttpRequestHeader.ContentType] = "application/xml";
                serclient.Encoding = Encoding.UTF8;

                bool network = IsNetworkAvailable();
                if (!network)
                {
                    _errorlog = "Datorn saknar internet anslutning. \nAnslut till dator till internet och försök igen.";
                    return false;
                }

                string response = serclient.UploadString(new Uri(url), "POST", jsonString);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(response);
                XmlNodeList administrators = doc.GetElementsByTagName("string");
                if (administrators.Count != 0)
                {
                    _saveauthcoderesult = administrators[0].InnerXml;
                    return true;
                }
                else
                {
                    _errorlog = "Probelm med att slutföra registrering.\nKontakta support@vendor.example för hjälp.";
                    return false;
                }



            }
            catch (Exception ex)
            {
                using (FileStream file = new FileStream(iutility.GblVal.AppPath + "\\\\Log.txt", FileMode.Append, FileAccess.Write))
                {
                    using (StreamWriter w = new StreamWriter(file, Encoding.UTF8))
                    {
                        w.WriteLine(ex.Message + " " + ex.StackTrace);

                    }
                }
                
                _errorlog = "Datorn saknar internet anslutning. \nAnslut till dator till internet och försök igen.";
                return false;
            }

        }

        /// <summary>
        /// Empty after a failed GetAuthCode; after a failed GetKey it keeps whatever an earlier
        /// call left.
        /// </summary>
        public string ProductKey
        {
            get { return _produckey; }
        }

        public string SaveAuthCodeResult
        {
            get { return _saveauthcoderesult; }
        }

        public string ErrorLog
        {
            get
            {
                return _errorlog;
            }
        }


        /// <summary>
        /// Treats a successful DNS lookup of a public host name as network access. This doesn't
        /// show that the license service is reachable, and any exception gives false.
        /// </summary>
        public bool IsNetworkAvailable()
        {
            try
            {
                System.Net.IPHostEntry entry = System.Net.Dns.GetHostByName("www.google.com");
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Asks the endpoint for its service metadata over HTTP GET. The metadata is discarded and
        /// only whether the fetch threw matters, with the error text kept in _siteErrorlog.
        /// </summary>
        internal bool isSiteOnline(string url)
        {
            bool isonline = true;
            try
            {
                MetadataExchangeClient mxNetTcpClient =
                new MetadataExchangeClient(new Uri(url), MetadataExchangeClientMode.HttpGet);
                var metadata = mxNetTcpClient.GetMetadata();
            }
            catch (Exception ex)
            {
                _siteErrorlog = ex.Message + " " + ex.StackTrace;
                isonline = false;
            }
            return isonline;
        }

        /// <summary>
        /// Runs on a separate thread when started through GetInternetSpeedBL.RunWithTimeout. It
        /// posts a fixed test registration to getauthcode, logs the reply and elapsed time, and
        /// sets GblVal.ThreadCompleted on both success and failure.
        /// </summary>
        public void GetDummyKey()
        {
            try
            {
                double time0 = System.Environment.TickCount;
                WebClient serclient = new WebClient();
                serclient.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                string url = GblVal.baseurl + "/getauthcode";
                direktdata obj = new direktdata()
                {
                    ProductName = "AutoCAD 2013 - English",
                    HardwareSerial = "HARDWARE-SERIAL-PLACEHOLDER",
                    SerialKey = "SERIAL-KEY-PLACEHOLDER",
                    MACAddress = string.Empty,
                    Password = "PASSWORD_PLACEHOLDER",
                    UserName = "testuser",
                    ApplicationCode = "6000",
                    CompanyName = "testcompany",
                    Email = "test@mail.example",
                    Phone = "0000000000",
                    Address = "testcity"

                };

                DataContractSerializer ser = new DataContractSerializer(typeof(direktdata));
                MemoryStream stream = new MemoryStream();
                ser.WriteObject(stream, obj);

                string jsonString = Encoding.UTF8.GetString(stream.ToArray(), 0, (int)stream.Length);

                serclient.Headers[HttpRequestHeader.ContentType] = "application/xml";

                // The metadata fetch and DNS lookup happen before the POST, so their time is part
                // of both the logged interval and the caller's timeout; a failed upload throws to
                // the catch.
                bool isonline = isSiteOnline(GblVal.baseurl);
                bool network = IsNetworkAvailable();
                string response = serclient.UploadString(new Uri(url), "POST", jsonString);

                double time1 = System.Environment.TickCount;
                // TickCount is in milliseconds; for example, a start of 120000 and an end of
                // 122350 give 2350 ms, logged as 2.35 seconds after rounding to four places.
                double secondsElapsed = Math.Floor(time1 - time0) * 1.0 / 1000;
                double secondsElapsed_trunc = Math.Round(secondsElapsed, 4);


                GblVal.AppendLog("Result : " + response + " in " + secondsElapsed_trunc.ToString());
                GblVal.ThreadCompleted = true;



            }
            catch (Exception ex)
            {
                // A failure still sets ThreadCompleted, so that flag only says the probe ended,
                // not that it succeeded.
                GblVal.AppendLog("Error : Line No.404 GetDummyKey() " + ex.Message + " " + ex.StackTrace);
                GblVal.ThreadCompleted = true;
            }
            


        }

    }
}
