/*
 * Holds an agent's Pcc and SignIn strings; both start null.
 */
namespace Fenvato.Core.Domain
{
    public class AgentData1P
    {
        public string Pcc { get; set; }

        public string SignIn { get; set; }

        public AgentData1P() { }
    }
}
