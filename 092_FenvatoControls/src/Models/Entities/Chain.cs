/*
 * Holds a hotel chain's name and code, plus an optional brand name and brand code; every property
 * has a public setter, so any of them can change later.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Models.Entities
{
    public class Chain
    {
        /// <summary>
        /// Leaves BrandName and BrandCode null; both constructors take the name before the code,
        /// the reverse of the property order.
        /// </summary>
        public Chain(string name, string code)
        {
            this.Name = name;
            this.Code = code;
        }

        public Chain(string name, string code, string brandName, string brandCode)
        {
            this.Name = name;
            this.Code = code;
            this.BrandName = brandName;
            this.BrandCode = brandCode;
        }

        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// UAPI brandName.
        /// </summary>
        public string BrandName { get; set; }

        /// <summary>
        /// UAPI brandName Code.
        /// </summary>
        public string BrandCode { get; set; }
    }
}
