using System;

namespace Fenvato.Smartpoint.Marketplace.Core.Viewmodels
{
    /// <summary>
    /// The marketplace user signed in to the client, with the token the marketplace services take.
    /// </summary>
    public class UserModel
    {
        public enum UserLevels
        {
            Normal,
            Admin
        }

        public string UserId { get; set; }

        public string LoginId { get; set; }

        public string EMailAddress { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string MasterCustomerNumber { get; set; }

        public int OrganizationId { get; set; }

        public string OrganizationName { get; set; }

        public string OrganizationGuid { get; set; }

        public DateTime LoggedOn { get; set; }

        public UserLevels Level { get; set; }

        public string ServicesToken { get; set; }
    }
}
