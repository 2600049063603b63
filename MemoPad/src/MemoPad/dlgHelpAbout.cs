namespace MemoPad
{
    using System.Windows;
    using System.Windows.Controls;
    using Globals;
    /// <summary>
    /// Interaction logic for dlgHelpAbout.xaml
    /// </summary>
    public partial class dlgHelpAbout : Window
    {
        private string gstDbPathFilename;

        public dlgHelpAbout(string stDbPathFilename)
        {
            InitializeComponent();
            gstDbPathFilename = stDbPathFilename;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DisplayTheMessage();
        }

        private void DisplayTheMessage()
        {
            CopyrightTextBox.Text = "MemoPad ... rev 191231\n";
            CopyrightTextBox.Text += "Copyright © 2019 Jordan Sample";

            gTBxRegistrationMsg.Text = "This copy of MemoPad is registered to\n";
            // The first line of the registration file is split on commas, and its first two values
            // are shown joined by a space, so that line must hold at least two values for the
            // indexing below.
            string[] astParse = Globals.StringUtilities.astGetFileFirstLineContentsParsed(@"_MemoPadRegistration.txt", ',');
            this.gTBxRegistrationMsg.Text += astParse[0] + " " + astParse[1] + "\n";
            gTBxRegistrationMsg.Text += "\nTo register your copy, select Help (menu) -> Register";
        }

        private void gBuReturn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
