/*
 * Bundles an ad request: requestor and user identity, host address, a request type, the
 * AdDataInfoType context, and parallel Items and ItemsElementName arrays.
 */
namespace Fenvato.TravelData.Advertisement
{
    public class AdServiceRequest
    {
        private string requestor;

        private string userId;

        /// <summary>
        /// UserId starts as an empty string, while Requestor and every auto-property keep their
        /// null or default values.
        /// </summary>
        public AdServiceRequest()
        {
            userId = string.Empty;
        }

        public string Requestor
        {
            get { return requestor; }
            set { requestor = value; }
        }

        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        public object[] Items { get; set; }

        public ItemsChoiceType[] ItemsElementName { get; set; }

        public string HostIpAddress { get; set; }

        public RequestTypeValue RequestTypeValue { get; set; }

        public AdDataInfoType AdDataInfoType { get; set; }
    }
}
