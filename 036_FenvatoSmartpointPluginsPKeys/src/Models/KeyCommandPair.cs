namespace Fenvato.Smartpoint.Plugins.PKeys.Models
{
    /// <summary>
    /// One entry of the available command tags list: the tag shown to the agent (Key) and the
    /// command tag inserted into a key assignment (Command).
    /// </summary>
    public class KeyCommandPair
    {
        public string Key { get; set; }

        public string Command { get; set; }
    }
}
