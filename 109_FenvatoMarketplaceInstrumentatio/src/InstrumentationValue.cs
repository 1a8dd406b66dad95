using System;
using System.Security.Cryptography;
using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Instrumentation
{
    [DataContract]
    public abstract class InstrumentationValue : INamedItem
    {
        private string m_name;
        private static string m_userNameHashed;
        private string m_clientId;
        private string m_userName;
        private DateTime m_modifiedDateTime;

        /// <summary> Gets or sets the client id. </summary>
        [DataMember]
        public string ClientId
        {
            get { return m_clientId; }
            set { m_clientId = value; }
        }

        /// <summary> Initializes a new instance of the InstrumentationValue class. </summary>
        /// <param name="name"> The name. </param>
        protected InstrumentationValue(string name)
        {
            m_name = name;
            // Each new value starts with the current account's hash. DataContractSerializer does
            // not run this constructor, so deserialized values keep the serialized UserName.
            this.UserName = UserNameHashed;
        }

        /// <summary> Gets or sets the name of the user. </summary>
        [DataMember]
        public string UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }

        /// <summary> Gets the user name hashed. </summary>
        private static string UserNameHashed
        {
            get 
            {
                // The hash is computed once per process and shared by all instances. Empty is not
                // null, so a failed attempt is never retried.
                if (m_userNameHashed == null)
                {
                    try
                    {
                        string userName = string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName);

                        using (MD5 md5 = MD5.Create())
                        {
                            // Converts the string into a MD5 hash to prevent other process from knowing the user name
                            byte[] bytes = new byte[userName.Length * sizeof(char)];
                            System.Buffer.BlockCopy(userName.ToCharArray(), 0, bytes, 0, bytes.Length);
                            byte[] hashed = md5.ComputeHash(bytes);
                            m_userNameHashed = Convert.ToBase64String(hashed);
                        }
                    }
                    catch (Exception)
                    {
                        // On any failure the user is recorded as an empty string rather than
                        // failing the constructor.
                        m_userNameHashed = string.Empty;
                    }
                }
                return m_userNameHashed;
            }
        }

        /// <summary> Gets or sets the name. </summary>
        [DataMember]
        public string Name
        {
            get { return m_name; }
            // A null name is ignored and the previous name is kept.
            set { if (value != null) { m_name = value; } }
        }

        /// <summary> Gets or sets the modified date time. </summary>
        [DataMember]
        public DateTime ModifiedDateTime
        {
            get { return m_modifiedDateTime; }
            set { m_modifiedDateTime = value; }
        }

        /// <summary> Gets the value representation. </summary>
        /// <returns> The value representation. </returns>
        public abstract string GetValueRepresentation();

        /// <summary> Sets a value from representation. </summary>
        /// <param name="rep"> The representation. </param>
        public abstract void SetValueFromRepresentation(string rep);

        /// <summary> Gets the type the value. </summary>
        /// <value> The type of the value. </value>
        public abstract InstrumentationValueType ValueType { get; }

        /// <summary> Makes a deep copy of this object.  </summary>
        /// <returns> A copy of this object. </returns>
        internal abstract InstrumentationValue Clone();
    }
}
