namespace MemoPad
{
    using System.Text;
    using System.Windows;
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // StringUtilities reads code page 850, which .NET knows only once this provider is
            // registered.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            new MainWindow().Show();
        }
    }
}
