using System;
using System.Net;
using System.IO;
using System.Text;
using System.Web.Script.Serialization;
using System.Threading;
using System.Windows.Forms;
using PELVEDEX.Utility.Configuration;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    /// <summary>
    /// Posts an enrollment as JSON and blocks the caller until the asynchronous read finishes.
    /// </summary>
    public class myCFAccountSignup
    {
        /// <summary>
        /// This one static event is shared by every call, so only one Enroll may be in flight at a
        /// time.
        /// </summary>
        public static ManualResetEvent allDone = new ManualResetEvent(false);
        private const int BUFFER_SIZE = 4096;

        #region "Enroll functions"
        public static EnrollResponse Enroll (string CustomerEmail, string CustomerVIN, string locationId)
        {
            string result = "";
            
            string url = ThirdPartyHelper.ServiceUrl("https://beta.mycarfax.com/account/enroll");

            var request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = "application/json";
            request.Method = "POST";
            using (var sw = new StreamWriter(request.GetRequestStream()))
            {
                var json = new JavaScriptSerializer().Serialize
                            (new { email = CustomerEmail, licensekey = "YOUR_LICENSE_KEY", location_id = locationId, vin = CustomerVIN });
                sw.Write(json);
            }

            RequestState rs = new RequestState();
            rs.Request = request;

            // Reset before BeginGetResponse so that a Set left over from an earlier call cannot
            // release this wait early.
            allDone.Reset();
            request.BeginGetResponse(new AsyncCallback(RespCallback), rs);

            // Released either by RespCallback on any exception or by ReadCallBack at end of
            // stream or on a lost connection. On failure RequestData is empty, and a failure to
            // get the response is thrown to the caller.
            allDone.WaitOne(); // block
            if (rs.Error != null)
                throw rs.Error;

            result = rs.RequestData.ToString();

            JavaScriptSerializer js = new JavaScriptSerializer();
            return js.Deserialize<EnrollResponse>(result);
        }

        /// <summary>
        /// Sends the installation key from the configuration file as the location id.
        /// </summary>
        internal static EnrollResponse Enroll(string CustomerEmail, string CustomerVIN)
        {
            return Enroll(CustomerEmail, CustomerVIN, ThirdPartyHelper.GetInstallKey());
        }

        /// <summary>
        /// Any failure to get the response, including an error status raised as WebException,
        /// releases Enroll with that exception.
        /// </summary>
        private static void RespCallback(IAsyncResult ar)
        {
            try
            {
                // get request from async state
                RequestState rs = (RequestState)ar.AsyncState;
                // end the get response operation
                WebRequest request = rs.Request;
                WebResponse response = request.EndGetResponse(ar);
                // read the response
                Stream ResponseStream = response.GetResponseStream();
                rs.ResponseStream = ResponseStream;

                // begin the operation
                ResponseStream.BeginRead(rs.BufferRead, 0, rs.BufferRead.Length, new AsyncCallback(ReadCallBack), rs);
            }
            catch (System.Exception ex)
            {
                ((RequestState)ar.AsyncState).Error = ex;
                allDone.Set();
            }
        }

        /// <summary>
        /// Reads in BUFFER_SIZE (4096 byte) chunks and appends each as UTF-8. A zero-byte read
        /// marks the end: it closes the stream and releases Enroll. A connection lost partway
        /// drops what was read and releases Enroll with no data.
        /// </summary>
        private static void ReadCallBack(IAsyncResult asyncResult)
        {
            RequestState rs = (RequestState)asyncResult.AsyncState;
            // retrieve the stream 
            Stream ResponseStream = rs.ResponseStream;
            int read;
            try
            {
                read = ResponseStream.EndRead(asyncResult);
            }
            catch (System.Exception)
            {
                rs.RequestData.Clear();
                allDone.Set();
                return;
            }

            if (read > 0)
            {
                char[] chararray = new char[BUFFER_SIZE];
                int len = rs.StreamDecode.GetChars(rs.BufferRead, 0, read, chararray, 0);
                String strTemp = new String(chararray, 0, len);

                rs.RequestData.Append(strTemp);
                ResponseStream.BeginRead(rs.BufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), rs);
            }
            else
            {
                // close down the stream
                ResponseStream.Close();
                allDone.Set();
            }
        }
        #endregion
    }
}
