using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Web.Script.Serialization;
using System.Threading;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    /// <summary>
    /// Checks whether a customer's e-mail and VIN are enrolled. It waits on an async request the
    /// same way SignupPitchHelper does, but with its own static event, so calls must not overlap.
    /// </summary>
    public class myCFAccountStatusCheck
    {
        public static ManualResetEvent allDone = new ManualResetEvent(false);
        private const int BUFFER_SIZE = 4096;
        public static EnrollStatus State(string CustomerEmail, string CustomerVIN, string locationId)
        {
            string result = string.Empty;
            string serviceAddress = ThirdPartyHelper.ServiceUrl("https://beta.mycarfax.com/account/state");
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(serviceAddress);
            webRequest.ContentType = "application/json";
            webRequest.Method = "POST"; // Set Method to POST

            using (StreamWriter streamWriter = new StreamWriter(webRequest.GetRequestStream()))
            {
                string json;
                // The anonymous object's property names become the request JSON keys email,
                // customerNumber, locationId and vin.
                json = new JavaScriptSerializer().Serialize(new { email = CustomerEmail, customerNumber = "YOUR_CUSTOMER_NUMBER", locationId = locationId, vin = CustomerVIN });

                streamWriter.Write(json); // This has to match the service attribute
            }


            RequestState state = new RequestState();
            state.Request = webRequest; // A request object that stores requests and response parameters

            // Reset first, so a signal left over from an earlier call cannot end the wait early.
            allDone.Reset();
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), state);

            // Released either at end of stream or when the response or its reading fails. In the
            // failure case RequestData is empty, and a failure to get the response is thrown.
            allDone.WaitOne();
            if (state.Error != null)
                throw state.Error;

            result = state.RequestData.ToString();
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            // Nothing is caught here, so a parse failure reaches the caller.
            return jsonSerializer.Deserialize<EnrollStatus>(result);
        }

        private static void RespCallback(IAsyncResult ar)
        {
            try
            {
                RequestState rs = (RequestState)ar.AsyncState;
                WebRequest req = rs.Request;
                WebResponse resp = req.EndGetResponse(ar);
                Stream ResponseStream = resp.GetResponseStream();

                rs.ResponseStream = ResponseStream;
                ResponseStream.BeginRead(rs.BufferRead, 0, rs.BufferRead.Length, new AsyncCallback(ReadCallBack), rs);
            }
            catch (Exception ex)
            {
                // Sets the event even on failure, so State does not wait forever, and keeps the
                // failure for State to throw.
                ((RequestState)ar.AsyncState).Error = ex;
                allDone.Set();
            }
        }

        private static void ReadCallBack(IAsyncResult asyncResult)
        {
            RequestState myRequestState = (RequestState)asyncResult.AsyncState;
            Stream responseStream = myRequestState.ResponseStream;

            int read;
            try
            {
                read = responseStream.EndRead(asyncResult);
            }
            catch (Exception)
            {
                // A connection lost partway through the body releases State with no data.
                myRequestState.RequestData.Clear();
                allDone.Set();
                return;
            }
            if (read > 0)
            {
                Char[] charBuffer = new Char[BUFFER_SIZE];

                int len = myRequestState.StreamDecode.GetChars(myRequestState.BufferRead, 0, read, charBuffer, 0);
                String str = new String(charBuffer, 0, len);

                myRequestState.RequestData.Append(str);

                responseStream.BeginRead(myRequestState.BufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), myRequestState);
            }
            else
            {
                responseStream.Close();
                allDone.Set();
            }
        }

        /// <summary>
        /// Uses this install's key as the locationId.
        /// </summary>
        internal static EnrollStatus State(string CustomerEmail, string CustomerVIN)
        {
            return State(CustomerEmail, CustomerVIN, ThirdPartyHelper.GetInstallKey());
        }
    }
}//end PELVEDEX namespace
