namespace MemoPad
{
    using System.Windows;
    /// <summary>
    /// Interaction logic for dlgMessageBox.xaml
    /// </summary>
    public partial class dlgMessageBox : Window
    {
        /// <summary>
        /// "yes" or "no" after the Yes or No button, in lower case as StringUtilities.stMessageBoxYesNo
        /// gives it.
        /// </summary>
        public string stReturnValue { get; private set; } = "";

        /// <summary>
        /// stType "yesno" shows a Yes and a No button; "" shows one OK button. Every button sets
        /// DialogResult to true, so a caller tells Yes from No only by stReturnValue.
        /// </summary>
        public dlgMessageBox(string stMessage, string stType)
        {
            InitializeComponent();

            gTBkMessage.Text = stMessage;
            if (stType == "yesno")
                gBuOK.Visibility = Visibility.Collapsed;
            else
            {
                gBuYes.Visibility = Visibility.Collapsed;
                gBuNo.Visibility = Visibility.Collapsed;
            }
        }

        private void gBuYes_Click(object sender, RoutedEventArgs e)
        {
            stReturnValue = "yes";
            DialogResult = true;
        }

        private void gBuNo_Click(object sender, RoutedEventArgs e)
        {
            stReturnValue = "no";
            DialogResult = true;
        }

        private void gBuOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
