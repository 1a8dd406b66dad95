/*
 * Dialog window that collects a card number: OK copies the text box into CardNumber and reports
 * success, while Cancel just closes it.
 */
namespace Fenvato.EMDGenerator
{
    using System.Windows;
    using System.Windows.Controls;
    /// <summary>
    /// Interaction logic for CardNumber.xaml
    /// </summary>
    public partial class CCDetails : Window
    {
        private string cardNumber;

        public string CardNumber
        {
            get { return cardNumber; }
            set { cardNumber = value; }
        }
        public CCDetails()
        {
            this.InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.CardNumber = this.textBox1.Text;
            // Cancel leaves DialogResult unset, so a caller using ShowDialog gets true only after
            // OK.
            this.DialogResult = true;            
            this.Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
