/*
 * Reports a failed API call with its HTTP status and the name of the calling client method, and
 * keeps both as properties. The message embeds the response body.
 */
using System;
using System.Net;

namespace solneVik.Invoicing.Library.Clients
{
    public class MyKey4InvoicingClientException : Exception
    {
        public HttpStatusCode StatusCode { get; set; }

        public string CallingMethod { get; set; }

        /// <summary>
        /// For code 404, caller GetInvoice and body x, the message is: Response '404' for client
        /// method GetInvoice: x.
        /// </summary>
        public MyKey4InvoicingClientException(HttpStatusCode code, string callingMethod, string message)
            : base(string.Format("Response '{0}' for client method {1}: {2}", (int)code, callingMethod, message))
        {
            StatusCode = code;
            CallingMethod = callingMethod;
        }
    }
}
