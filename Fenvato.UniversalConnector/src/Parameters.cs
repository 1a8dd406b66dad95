namespace Fenvato.UniversalConnector
{
    using System.Collections.Generic;

    /// <summary>
    /// A parameter of a web service call: its name and value, and the object (with its namespace)
    /// that holds it in the request; in a response mapping, the column name and the child node it is read from.
    /// </summary>
    public class WSParameter
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string ObjectNS { get; set; }

        public string Object { get; set; }
    }

    /// <summary>
    /// A web service call: the service address, the method with its namespace and SOAP action
    /// namespace, and the input parameters.
    /// </summary>
    public class WSRequestParameters
    {
        public string URL { get; set; }

        public string MethodName { get; set; }

        public string NameSpace { get; set; }

        public string SoapNamespace { get; set; }

        public List<WSParameter> Parameters { get; set; } = new List<WSParameter>();
    }

    /// <summary>
    /// How the answer is read: the node repeated once per row, and either every child node of it
    /// (<see cref="GetAllData"/>) or the columns of <see cref="Parameters"/>.
    /// </summary>
    public class WSResponseParameters
    {
        public bool GetAllData { get; set; }

        public string RepeatingNodeName { get; set; }

        public WSParameter IDNodeName { get; set; }

        public WSParameter ValueNodeName { get; set; }

        public List<WSParameter> Parameters { get; set; } = new List<WSParameter>();
    }
}
