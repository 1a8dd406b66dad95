/*
 * Display data for a client file; HasInfo is false when Lines is null or empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.Controls.Models
{
    public class ClientFileDisplayModel
    {
        public List<string> Lines { get; set; }

        public bool HasInfo => Lines?.Any() ?? false;

        public string BusinessTitle { get; set; }

        public string PersonalTitle { get; set; }
        
    }
}
