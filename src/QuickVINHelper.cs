/*
 * Looks up vehicles from a license plate and state or from a VIN. It builds an XML request and
 * posts it with PostXMLTransaction. It checks the reply with ErrorParse, flattens the decoded trim
 * nodes into a DataTable, and turns each row into a CFRecord with DataRowToRecord. Duplicate
 * vehicles are dropped through a Hashtable shared across the rows. Errors and empty results are
 * passed to ErrorMessage and NoMatchesFound.
 */
#region using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Web;
using System.IO;
using System.Text;
using System.Xml;
using System.Windows.Forms;

#endregion

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    public class QuickVINHelper
    {
        /// <summary>
        /// A VIN of exactly 17 characters is sent in place of the plate, with an empty state.
        /// Otherwise the plate and state are used. For example, a 16-character VIN falls back to
        /// number and state.
        /// </summary>
        public List<CFRecord> QuickVin(string number, string state, string VIN, string strLocationID, ref string ErrorMessage)
        {
            bool bQueryVIN = false;

            if ((!string.IsNullOrEmpty(VIN)))
                if (VIN.Length == 17)
                    bQueryVIN = true;
            
            if (bQueryVIN)
                return QuickVin(VIN, "", strLocationID, ref ErrorMessage);
            else
                return QuickVin(number, state, strLocationID, ref ErrorMessage);
        }

        /// <summary>
        /// Returns an empty list when number or strLocationID is null or empty, when the post
        /// returns null, or when the reply holds an error. strErrorMessage is assigned when a reply
        /// came back or the post failed. NoMatchesFound runs for any empty result unless an error
        /// was parsed or the post failed.
        /// </summary>
        public List<CFRecord> QuickVin(string number, string state, string strLocationID, ref string strErrorMessage)
        {
            List<CFRecord> listCFRecords = new List<CFRecord>();

            XmlDocument xmlDoc = new XmlDocument();
            string strRequest;
            bool bError = false;

            // Without both a number and a location ID no request is sent. The empty list then
            // leads to NoMatchesFound.
            if (!string.IsNullOrEmpty(number) && !string.IsNullOrEmpty(strLocationID))
            {
                string vinNum = "";
                string licState = "";
                string licPlate = "";
                string strProdID = "YOUR_PRODUCT_DATA_ID";

                // The kind of query is chosen by length: under 10 characters is a plate, and 10 or
                // more is a VIN. For example, "ABC123" fills the plate and state, and a
                // 17-character VIN fills the vin element. On the plate path state must not be
                // null, because it is trimmed.
                if (number.Length < 10)
                {
                    // The plate, state and VIN are wrapped in CDATA, so characters such as & or <
                    // in user input don't make LoadXml fail.
                    licState = string.Format("<![CDATA[{0}]]>", state.Trim());
                    licPlate = string.Format("<![CDATA[{0}]]>", number.Trim());
                }
                else
                    vinNum = string.Format("<![CDATA[{0}]]>", number.Trim());

                // Every element is always present. The ones that do not apply are left empty, so a
                // plate query sends an empty vin element and a VIN query sends empty plate and
                // state elements.
                strRequest = "<carfax-request>";
                strRequest += string.Format("<license-plate>{0}</license-plate>", licPlate);
                strRequest += string.Format("<state>{0}</state>", licState);
                strRequest += string.Format("<vin>{0}</vin>", vinNum);
                strRequest += string.Format("<product-data-id>{0}</product-data-id>", strProdID);
                strRequest += string.Format("<location-id>{0}</location-id>", strLocationID);
                strRequest += "</carfax-request>";

                // Parsing the string checks that it is well-formed before it is sent.
                // strLocationID is not wrapped in CDATA, so markup characters in it make this
                // throw.
                xmlDoc.LoadXml(strRequest);


                // By default this is the fixed address. An environment setting can redirect it
                // (see ServiceUrl).
                string strURL = ThirdPartyHelper.ServiceUrl("https://quickvin.carfax.com/1");
                XmlDocument myReturnDoc = PostXMLTransaction(strURL, xmlDoc);

                if (myReturnDoc != null)
                {
                    // This assigns strErrorMessage on every reply, which is an empty string when
                    // there is no error. The caller's value is therefore always replaced once a
                    // reply arrives.
                    strErrorMessage = ErrorParse(myReturnDoc);
                    if (!string.IsNullOrEmpty(strErrorMessage))
                    {
                        //something isn't right so now 
                        //see if we can transform the SOAP into something useful
                        ErrorMessage(strErrorMessage);
                        bError = true;
                    }
                    else
                    {
                        //get potential matches
                        XmlNodeList nodeList = myReturnDoc.SelectNodes("/carfax-response/quickvinplus/vin-info/carfax-vin-decode/trim");
                        // The trim nodes are the candidate matches. None found leaves the list
                        // empty, which leads to NoMatchesFound.
                        if (nodeList != null)
                            if (nodeList.Count > 0)
                            {
                                //convert nodes into datatable for easy retrieval
                                DataTable dt = ConvertXmlNodeListToDataTable(nodeList);

                                // One VIN from the reply applies to every record. If the node is
                                // missing, vin stays empty.
                                nodeList = myReturnDoc.SelectNodes("/carfax-response/quickvinplus/vin-info/vin");
                                string vin = "";
                                if (nodeList != null)
                                    if (nodeList.Count > 0)
                                        vin = nodeList[0].InnerXml;

                                // One table is shared across all rows, so DataRowToRecord keeps
                                // only the first row for each vehicle description.
                                Hashtable htFound = new Hashtable();
                                CFRecord record;
                                foreach (DataRow dr in dt.Rows)
                                {
                                    record = DataRowToRecord(dr, vin, htFound);
                                    if (record != null)
                                        listCFRecords.Add(record);
                                }
                            }
                    }
                }
                else
                {
                    // No reply: a network failure, a timeout or an error status.
                    strErrorMessage = "The vehicle lookup service did not answer - Please try again.";
                    ErrorMessage(strErrorMessage);
                    bError = true;
                }
            }
            // NoMatchesFound is skipped when an error was already reported, so a failure is not
            // also reported as "no match".
            if ((listCFRecords.Count < 1) && !bError)
                NoMatchesFound();

            return listCFRecords;
        }

        /// <summary>
        /// Returns null when the request or response raises WebException, which includes error
        /// statuses thrown by GetResponse. It also returns null when a response arrives with any
        /// status other than OK. Other exceptions, such as malformed XML in the reply, reach the
        /// caller.
        /// </summary>
        public static XmlDocument PostXMLTransaction(string v_strURL, XmlDocument v_objXMLDoc)
        {

            XmlDocument xdocResult = null;

            HttpWebRequest objRequest;
            HttpWebResponse objResponse = null;
            Stream reqStream = null;
            Stream respStream = null;

            objRequest = (HttpWebRequest)WebRequest.Create(v_strURL);
            XmlTextReader objXMLReader;

            try
            {
                // The body is encoded as ASCII, so any non-ASCII character in the request is sent
                // as '?'.
                byte[] bytes = Encoding.ASCII.GetBytes(v_objXMLDoc.InnerXml);

                // Build the HTTP request

                objRequest.Method = "POST";
                objRequest.ContentLength = bytes.Length;
                objRequest.ContentType = "text/xml; encoding='utf-8'";

                // The request stream is closed before GetResponse, which completes the upload.
                reqStream = objRequest.GetRequestStream();
                reqStream.Write(bytes, 0, bytes.Length);
                reqStream.Close();

                // Make the actual request

                objResponse = (HttpWebResponse)objRequest.GetResponse();

                if (objResponse.StatusCode == HttpStatusCode.OK)
                {
                    // Get the response from the server
                    respStream = objResponse.GetResponseStream();

                    objXMLReader = new XmlTextReader(respStream);
                    // DTDs in the reply are skipped, and with no resolver external entities are
                    // not fetched.
                    objXMLReader.DtdProcessing = DtdProcessing.Ignore;
                    objXMLReader.XmlResolver = null;

                    XmlDocument objXMLResp = new XmlDocument();
                    objXMLResp.XmlResolver = null;

                    objXMLResp.Load(objXMLReader);

                    xdocResult = objXMLResp;
                    objXMLReader.Close();
                }

                objResponse.Close();
            }
            catch (WebException)
            {
                return null;
            }
            finally
            {
                // Runs on every path, including the early null return, so streams and the response
                // are closed whether or not an error occurred.
                if (reqStream != null)
                    reqStream.Close();
                if (respStream != null)
                    respStream.Close();
                if (objResponse != null)
                    objResponse.Close();
                
                objXMLReader = null;
                reqStream = null;
                respStream = null;
                objResponse = null;
                objRequest = null;

            }

            return xdocResult;

        } //PostXmlTransaction           

        /// Quick VIN Error parse
        private string ErrorParse(XmlDocument returnXDoc)
        {
            string sError = "";

            // Only the first errors node is read. Its InnerXml is returned as it is, markup
            // included.
            XmlNodeList nodeList = returnXDoc.SelectNodes("/carfax-response/error-messages/errors");

            if (nodeList != null)
                if (nodeList.Count > 0)
                {
                    sError = nodeList[0].InnerXml;
                    // The match ignores case because of ToUpper. Any error mentioning a location
                    // ID is replaced with the installation-key message.
                    if (sError.ToUpper().Contains("LOCATION ID"))
                        sError = "Your Installation Key is invalid - Please register with CARFAX.";
                }
			
            return sError;
        }

        /// Quick VIN Errors
        private void ErrorMessage(string strErr)
        {
        }
        private void NoMatchesFound()
        {
            ErrorMessage("No license plate/state match was found. ");
        }

        /// <summary>
        /// Returns null for a vehicle already seen. For example, two trims that both read "2010
        /// Make Series" yield one record, which keeps the first trim's engine.
        /// </summary>
        private CFRecord DataRowToRecord(DataRow dr, string vin, Hashtable htFound)
        {
            CFRecord crdRecord = new CFRecord();

            crdRecord.Year = SafeGetCol(dr, "base-year-model");
            crdRecord.Make = SafeGetCol(dr, "base-make-name");
            crdRecord.Model = SafeGetCol(dr, "base-series-name");
            crdRecord.Vehicle = SafeGetCol(dr, "base-year-model") + " " + SafeGetCol(dr, "base-make-name") + " " + SafeGetCol(dr, "base-series-name");
            crdRecord.Engine = SafeGetCol(dr, "oem-engine-information").Trim();
            crdRecord.VIN = vin;

            if (htFound.ContainsKey(crdRecord.Vehicle))  //allow 1 per vehicle instance
                return null;
            else
            {
                htFound.Add(crdRecord.Vehicle, crdRecord.Engine);
                return crdRecord;
            }
        }

        /// <summary>
        /// Returns an empty string for a null row or a missing column, so absent fields never
        /// throw.
        /// </summary>
        private string SafeGetCol(DataRow dr, string col)
        {
            string strRetVal = "";
            if (dr != null)
            {
                if (dr.Table.Columns.Contains(col))
                    strRetVal = dr[col].ToString().Trim();
            }
            return strRetVal;
        }

        /// <summary>
        /// Columns come from the first node's children only. In later nodes, children with no
        /// matching column are skipped, and missing children leave the cell null.
        /// </summary>
        private static DataTable ConvertXmlNodeListToDataTable(XmlNodeList xnl)
        {
            DataTable dt = new DataTable();

            int columns = 0;

            if (xnl == null)
                return dt;

            if (xnl.Count < 1)
                return dt;

            foreach (XmlNode nd in xnl.Item(0).ChildNodes)
            {
                columns++;
                DataColumn Column = new DataColumn(nd.Name, typeof(string));
                if (dt.Columns.Contains(nd.Name))
                {
                    // A repeated child name gets a column named with its 1-based position. For
                    // example, a second "trim" at the third child becomes "trim3".
                    dt.Columns.Add(Column.ColumnName = Column.ColumnName + columns.ToString());  //'create a differentiator
                }
                else
                {
                    dt.Columns.Add(Column);
                }
            }
			

            int rows, ie;
            DataRow myRow;
            for (ie = 0; ie < xnl.Count; ie++)
            {
                myRow = dt.NewRow();
                rows = xnl.Item(ie).ChildNodes.Count;

                for (int rowcount = 0; rowcount < rows; rowcount++)
                {
                    // Cells are matched by element name, not by position.
                    if (dt.Columns.Contains(xnl.Item(ie).ChildNodes[rowcount].Name))
                            myRow[xnl.Item(ie).ChildNodes[rowcount].Name] = xnl.Item(ie).ChildNodes[rowcount].InnerText;
                }
                dt.Rows.Add(myRow);

            }

            return dt;
        }

        public QuickVINHelper()
        {
        }
    }
}
