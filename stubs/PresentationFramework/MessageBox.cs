// Stand-in for WPF's System.Windows.MessageBox, for the tests on Linux, where WPF does not run.
// It holds only what the code that runs there calls, shows nothing, and keeps the last message so
// that a test can check an error path.
namespace System.Windows
{
    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }

    public static class MessageBox
    {
        public static string stLastMessage = "";

        public static MessageBoxResult Show(string messageBoxText)
        {
            stLastMessage = messageBoxText;
            return MessageBoxResult.OK;
        }
    }
}
