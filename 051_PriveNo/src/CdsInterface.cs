/*
 * Queries a remote CDS web service for pool data. Both static methods build an XML request string
 * by hand. The request's leading digit and the target host depend on UsePublic, and UseSSL picks
 * HTTP or HTTPS for the proxy URL. Each method then calls the service and turns the reply into
 * Pool objects or a gateway name. Neither method throws: any exception's message goes into the
 * Except ref parameter, which is cleared at the start of each call, so callers test Except to
 * detect failure.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace PriveNo
{
    public class CdsInterface
    {
        /// <summary>
        /// Get a list of pool entries.
        /// </summary>
        static public List<Pool> GetAllWorkstationDevicesEx(string CDS, string ConnectionID, bool UseSSL, bool UsePublic, ref string Except)
        {
            // Returned even on failure. Pools parsed before an exception stay in the list, so a
            // non-empty list can come with a non-empty Except.
            List<Pool> _rvPool = new List<Pool>();
            Pool _pPool;
            try
            {

                Except = String.Empty;

                PriveNo.com.elberel.cdspp.CDSServiceVersion71020 _cds = new PriveNo.com.elberel.cdspp.CDSServiceVersion71020();
                StringBuilder _xml = new StringBuilder();
                // The request's first character is 0 or 1 to match UsePublic. For the public
                // service the word public is prepended directly to the CDS value, with no dot
                // between them.
                if (!UsePublic)
                {
                    _xml.Append("0<REQUEST><REQUESTTYPE>GetAllWorkstationDevicesEx</REQUESTTYPE><FUNCTIONPARMS>");
                    if (UseSSL)
                        _cds.Url = String.Format("https://{0}/cdsservice/cdsservice.asmx", CDS);
                    else
                        _cds.Url = String.Format("http://{0}/cdsservice/cdsservice.asmx", CDS);
                }
                else
                {
                    _xml.Append("1<REQUEST><REQUESTTYPE>GetAllWorkstationDevicesEx</REQUESTTYPE><FUNCTIONPARMS>");
                    if (UseSSL)
                        _cds.Url = String.Format("https://public{0}/cdsservice/cdsservice.asmx", CDS);
                    else
                        _cds.Url = String.Format("http://public{0}/cdsservice/cdsservice.asmx", CDS);
                }
                _xml.AppendFormat("<WSFQDN _type=\"String\">{0}</WSFQDN>", ConnectionID);
                _xml.Append("</FUNCTIONPARMS></REQUEST>");

                String _data = _cds.GetAllWorkstationDevicesEx(_xml.ToString());


                // Wrapping the reply in one root element lets LoadXml accept a reply made of
                // several top-level elements, which it would otherwise reject.
                _data = String.Format("<root>{0}</root>", _data);
                XmlDocument _doc = new XmlDocument();
                _doc.XmlResolver = null;
                _doc.LoadXml(_data);
                // The only child of the document is the added root. Each of its child elements
                // named _indexed becomes one Pool, and other elements at that level are skipped.
                foreach (XmlNode _node in _doc.ChildNodes)
                {
                    foreach (XmlNode _node2 in _node.ChildNodes)
                    {
                        if (_node2.Name == "_indexed")
                        {
                            _pPool = new Pool();
                            // A missing POOLNAME, GWFQDN or DEVICETYPE child leaves that Pool
                            // member at its default. A DEVICETYPE that is not an integer makes
                            // Int32.Parse throw, which ends the whole parse.
                            foreach (XmlNode _node3 in _node2.ChildNodes)
                            {
                                if (_node3.Name == "POOLNAME")
                                    _pPool.PoolName = _node3.InnerText;
                                if (_node3.Name == "GWFQDN")
                                    _pPool.GatewayVIP = _node3.InnerText;
                                if (_node3.Name == "DEVICETYPE")
                                    _pPool.DeviceType = (Pool.NativeDeviceType)Int32.Parse(_node3.InnerText);
                            }
                            _rvPool.Add(_pPool);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Only the message is kept; the exception is not rethrown.
                Except = e.Message;
            }
            return _rvPool;
        }


        /// <summary>
        /// Pool Gateway Information by Pool Name.
        /// </summary>
        static public String GetPoolInformation(String CDS, String ConnectionID, String PoolName, bool UseSSL, bool UsePublic, ref string Except)
        {
            // Stays empty if the call fails before the first Substring below.
            String _GWFQDN = String.Empty;

            try
            {

                Except = String.Empty;

                PriveNo.com.elberel.cdspp.CDSServiceVersion71020 _cds = new PriveNo.com.elberel.cdspp.CDSServiceVersion71020();
                StringBuilder _xml = new StringBuilder();
                if (!UsePublic)
                {
                    // Unlike the pool list request, this one tags the request type and parameters
                    // with _type attributes and sends ConnectionID as CONNECTIONID rather than
                    // WSFQDN.
                    _xml.Append("0<REQUEST><REQUESTTYPE _type=\"LPSTR\">GetPoolInformation</REQUESTTYPE><FUNCTIONPARMS>");
                    if (UseSSL)
                        _cds.Url = String.Format("https://{0}/cdsservice/cdsservice.asmx", CDS); 
                    else
                        _cds.Url = String.Format("http://{0}/cdsservice/cdsservice.asmx", CDS); 
                }
                else
                {
                    _xml.Append("1<REQUEST><REQUESTTYPE _type=\"LPSTR\">GetPoolInformation</REQUESTTYPE><FUNCTIONPARMS>");
                    if (UseSSL)
                        _cds.Url = String.Format("https://public{0}/cdsservice/cdsservice.asmx", CDS); 
                    else
                        _cds.Url = String.Format("http://public{0}/cdsservice/cdsservice.asmx", CDS); 
                }

                _xml.AppendFormat("<CONNECTIONID _type=\"LPSTR\">{0}</CONNECTIONID>", ConnectionID);
                _xml.AppendFormat("<POOLNAME _type=\"LPSTR\">{0}</POOLNAME>", PoolName);
                _xml.Append("</FUNCTIONPARMS></REQUEST>");

                // The reply is searched as text, not loaded as XML.
                String _data = _cds.GetPoolInformation(_xml.ToString());

                if (_data.IndexOf("<GWFQDN") < 0)
                    throw new XmlException("The pool information holds no GWFQDN.");
                // Example: from <GWFQDN><![CDATA[gw1]]></GWFQDN>, skipping ten characters past
                // <GWFQDN lands on [CDATA[gw1]]>. Skipping past [CDATA[ then leaves gw1]]>, and
                // cutting at the first ] gives gw1. If no ] follows, Substring throws; by then
                // _GWFQDN already holds the tail from this line, so Except, not an empty return,
                // marks failure.
                _GWFQDN = _data.Substring(_data.IndexOf("<GWFQDN")+10);
                _data = _GWFQDN.Substring(_GWFQDN.IndexOf("[CDATA[") + 7);
                _GWFQDN = _data.Substring(0, _data.IndexOf("]"));
            }
            catch (Exception e)
            {
                Except = e.Message;
            }

            return _GWFQDN;

        }
    }
}
