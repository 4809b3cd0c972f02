/*
 * Looks up a vehicle's service history by posting a JSON body, keyed by VIN or by plate and state
 * plus a location id, to a service address and deserializing the reply into a ServiceHistoryCheck.
 * The two shorter overloads only choose the location id, either the install key or the literal
 * "CARFOX", and hand off to the four-argument FindVehicle. A failure to get or parse the response
 * yields null, while errors while writing the request reach the caller. A pair of callbacks reads
 * a response asynchronously into a RequestState and signals the static allDone event when reading
 * ends or fails.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Threading;
using System.Web.Script.Serialization;


namespace PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls
{
    public class myCarfaxHelper
    {
        /// <summary>
        /// Static, so one event is shared by every request read through RespCallback and
        /// ReadCallBack.
        /// </summary>
        public static ManualResetEvent allDone = new ManualResetEvent(false);
        /// <summary>
        /// Later reads ask for BUFFER_SIZE bytes into RequestState.BufferRead, so that buffer must
        /// hold at least this many.
        /// </summary>
        private const int BUFFER_SIZE = 4096;

        public static ServiceHistoryCheck FindVehicle(string Plate, string State, string VIN)
        {
            string locationId = ThirdPartyHelper.GetInstallKey();
            return FindVehicle(Plate, State, VIN, locationId);
        }

        /// <summary>
        /// Explicitly use the CARFOX locationId key
        /// </summary>
        /// <param name="Plate"></param>
        /// <param name="State"></param>
        /// <param name="VIN"></param>
        /// <returns></returns>
        public static ServiceHistoryCheck FindVehicleGeneric(string Plate, string State, string VIN)
        {
            return FindVehicle(Plate, State, VIN, "CARFOX");
        }


        public static ServiceHistoryCheck FindVehicle(string Plate, string State, string VIN, string locationId)
        {
            String result = String.Empty;
            string serviceAddress = ThirdPartyHelper.ServiceUrl("https://servicesocket.carfax.com/data/1");
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(serviceAddress);
            webRequest.ContentType = "application/json";
            webRequest.Method = "POST"; // Set Method to POST

            // The body is written and its stream closed before GetResponse; GetRequestStream
            // failures are outside the try and propagate.
            using (StreamWriter streamWriter = new StreamWriter(webRequest.GetRequestStream()))
            {

                string json;

                // A null VIN throws here, outside the try, rather than returning null. A VIN that
                // is not 17 characters long is left out, and the plate and state are sent.
                if (VIN.Length == 17)
                {
                    // The anonymous type's property names become the JSON keys, so renaming them
                    // changes what the service receives.
                    json = new JavaScriptSerializer().Serialize(new { vin = VIN, customerNumber = "YOUR_CUSTOMER_NUMBER", locationId = locationId });

                    streamWriter.Write(json); // This has to match the service attribute
                }
                else
                {
                    json = new JavaScriptSerializer().Serialize(new { plate = Plate, state = State, customerNumber = "YOUR_CUSTOMER_NUMBER", locationId = locationId });

                    streamWriter.Write(json); // This has to match the service attribute
                }
            }

            try
            {
                using (HttpWebResponse resp = webRequest.GetResponse() as HttpWebResponse)
                {
                    // GetResponse itself throws for error statuses, so this catches other non-200
                    // replies; either way the catch below returns null.
                    if (resp.StatusCode != HttpStatusCode.OK)
                        throw new Exception(String.Format(
                        "Server error (HTTP {0}: {1}).",
                        resp.StatusCode,
                        resp.StatusDescription));

                    Stream objStream = resp.GetResponseStream();
                    StreamReader objReader = new StreamReader(objStream);
                    result = objReader.ReadToEnd();
                }

                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                // Malformed JSON throws here and is turned into null by the catch.
                return jsonSerializer.Deserialize<ServiceHistoryCheck>(result);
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
                // The RequestState comes from the state argument of BeginGetResponse; the first
                // read fills BufferRead from offset 0.
                RequestState rs = (RequestState)ar.AsyncState;
                WebRequest req = rs.Request;
                WebResponse resp = req.EndGetResponse(ar);
                Stream ResponseStream = resp.GetResponseStream();

                rs.ResponseStream = ResponseStream;
                ResponseStream.BeginRead(rs.BufferRead, 0, rs.BufferRead.Length, new AsyncCallback(ReadCallBack), rs);
            }
            catch (Exception)
            {
                // A failed response still sets the event, leaving RequestData empty.
                allDone.Set();
            }
        }

        private static void ReadCallBack(IAsyncResult asyncResult)
        {
            RequestState myRequestState = (RequestState)asyncResult.AsyncState;
            Stream responseStream = myRequestState.ResponseStream;

            // EndRead returns 0 once the stream is exhausted, which ends the read chain.
            int read = responseStream.EndRead(asyncResult);
            if (read > 0)
            {
                Char[] charBuffer = new Char[BUFFER_SIZE];

                int len = myRequestState.StreamDecode.GetChars(myRequestState.BufferRead, 0, read, charBuffer, 0);
                String str = new String(charBuffer, 0, len);

                // Each byte becomes one character through ASCII, so a non-ASCII byte is appended
                // as '?'.
                myRequestState.RequestData.Append(Encoding.ASCII.GetString(myRequestState.BufferRead, 0, read));

                // Each callback starts the next read, looping until a read returns 0 bytes.
                responseStream.BeginRead(myRequestState.BufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), myRequestState);
            }
            else
            {
                // At end of stream the stream is closed and the event set only when some data was
                // read.
                if (myRequestState.RequestData.Length > 0)
                {
                    responseStream.Close();
                    allDone.Set();
                }
            }
        }
    }
}
