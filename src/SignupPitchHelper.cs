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
    /// Fetches the signup pitch with an async request that the calling thread waits on. All calls
    /// share this one static event, so calls must not overlap, or one call could reset or release
    /// another's wait.
    /// </summary>
    public static class SignupPitchHelper
    {
        public const string myCFSignupURL = "https://www.mycarfax.com/account/pitch";
        public const string Method = "POST"; // Set Method to POST
        public static ManualResetEvent allDone = new ManualResetEvent(false);
        private const int BUFFER_SIZE = 4096;

        public static SignupPitchResponse GetPitch(string providerId, string locationId)
        {
            String result = String.Empty;
            string serviceAddress = ThirdPartyHelper.ServiceUrl(myCFSignupURL);
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(serviceAddress);
            webRequest.ContentType = "application/json";
            webRequest.Method = SignupPitchHelper.Method;

            string json;
            try
            {
                using (StreamWriter streamWriter = new StreamWriter(webRequest.GetRequestStream()))
                {
                    // The anonymous object's property names become the JSON keys providerId and
                    // locationId.
                    json = new JavaScriptSerializer().Serialize(new { providerId = providerId, locationId = locationId }); // This has to match the service attribute
                    streamWriter.Write(json);
                }
            }
            catch (WebException)
            {
                // The service can't be reached: no pitch, as for a reply that can't be read.
                return null;
            }

            RequestState state = new RequestState();
            state.Request = webRequest; // A request object that stores requests and response parameters

            // Reset before starting, so a signal left over from the previous call cannot release
            // WaitOne early.
            allDone.Reset();
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), state);

            // Blocks the calling thread until ReadCallBack reaches end of stream, or a callback
            // fails, and sets the event.
            allDone.WaitOne();
            result = state.RequestData.ToString();
            try
            {
                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                // Any failure in parsing or cleaning the body, including a null bullet entry,
                // returns null instead of throwing.
                SignupPitchResponse pitch = jsonSerializer.Deserialize<SignupPitchResponse>(result);

                if (pitch != null)
                    if (pitch.message != null)
                        if (pitch.message.bullets != null)
                        {
                            for (int i = 0; i < pitch.message.bullets.Length; i++)
                            {
                                // "???s" is the form a UTF-8 apostrophe took when the reply
                                // was decoded as ASCII; this restores "'s".
                                pitch.message.bullets[i] = pitch.message.bullets[i].Replace("???s", "'s").Trim();
                            }
                        }

                return pitch;
            }
            catch (Exception)
            {
                return null;
            }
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
            catch (Exception)
            {
                // An error status or a failed connection releases GetPitch with no data.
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
                // A connection lost partway through the body releases GetPitch, whose parse of
                // the part read fails.
                allDone.Set();
                return;
            }
            if (read > 0)
            {
                Char[] charBuffer = new Char[BUFFER_SIZE];

                // The UTF-8 decoder keeps a character that is split across reads until its last
                // byte arrives.
                int len = myRequestState.StreamDecode.GetChars(myRequestState.BufferRead, 0, read, charBuffer, 0);
                String str = new String(charBuffer, 0, len);

                myRequestState.RequestData.Append(str);

                // Later reads ask for BUFFER_SIZE bytes, so BufferRead must hold at least 4096
                // bytes.
                responseStream.BeginRead(myRequestState.BufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), myRequestState);
            }
            else
            {
                responseStream.Close();
                // Signalled only once a read returns 0 bytes, after the whole body is in
                // RequestData.
                allDone.Set();
            }
        }
    }

    public class SignupPitchRequest
    {
        private string _providerId;
        public string providerId
        {
            get { return _providerId; }
            set { _providerId = value; }
        }
      
        private string _locationId;
       
        public string locationId
        {
            get { return _locationId; }
            set { _locationId = value; }
        }
    }

    /// <summary>
    /// JSON keys missing from the reply leave the matching properties null, which GetPitch checks
    /// before cleaning the bullets.
    /// </summary>
    public class SignupPitchResponse
    {
        public class Message
        {
            private string _intro;
            public string intro
            {
                get { return _intro; }
                set { _intro = value; }
            }
            private string[] _bullets;
            public string[] bullets
            {
                get { return _bullets; }
                set { _bullets = value; }
            }
            private string _outro;
            public string outro
            {
                get { return _outro; }
                set { _outro = value; }
            }

        }

        private Message _message;
        public Message message
        {
            get { return _message; }
            set { _message = value; }
        }

    }
}
