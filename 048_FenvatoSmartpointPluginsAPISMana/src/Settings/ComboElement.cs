namespace Fenvato.Smartpoint.Plugins.APISManager.Settings
{
    /// <summary>
    /// An entry of a list box: the text shown and the code the host entry takes (none for an
    /// entry that stands for "nothing chosen").
    /// </summary>
    public class ComboElement
    {
        public ComboElement(string text, string value)
        {
            Text = text;
            Value = value;
        }

        public ComboElement(string text)
            : this(text, null)
        {
        }

        public string Text { get; private set; }

        public string Value { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
