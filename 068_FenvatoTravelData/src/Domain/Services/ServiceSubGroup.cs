/*
 * Describes a service subgroup by a code, two descriptions and a text. These are set through one
 * of three constructors or from inside the assembly.
 */
namespace Fenvato.TravelData.Domain.Services
{
    public class ServiceSubGroup
    {
        /// <summary>
        /// Leaves all four properties null.
        /// </summary>
        public ServiceSubGroup() { }

        public ServiceSubGroup(string code)
        {
            this.Code = code;
        }

        /// <summary>
        /// Stores each argument as given, with no null checks.
        /// </summary>
        public ServiceSubGroup(string code, string description1, string description2, string text)
        {
            this.Code = code;
            this.Description1 = description1;
            this.Description2 = description2;
            this.Text = text;
        }

        #region Public properties

        public string Code { get; internal set; }
        public string Description1 { get; internal set; }
        public string Description2 { get; internal set; }
        public string Text { get; internal set; }

        #endregion
    }
}
