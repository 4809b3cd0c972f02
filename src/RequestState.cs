using System;
using System.IO;
using System.Net;
using System.Text;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    /// <summary>
    /// Carries one asynchronous request and the reply read so far between its callbacks.
    /// </summary>
    public class RequestState
    {
        private const int BUFFER_SIZE = 4096;

        public WebRequest Request;
        public Stream ResponseStream;
        public byte[] BufferRead = new byte[BUFFER_SIZE];
        public Decoder StreamDecode = Encoding.UTF8.GetDecoder();
        public StringBuilder RequestData = new StringBuilder();
        // Why the response could not be had (an error status or no connection), or null.
        public Exception Error;
    }
}
