/*
 * Login dialog that collects a logon name and password. Enter or Connect copies both boxes into
 * public fields, sets a flag and closes the window. Escape or Cancel clears the boxes and the
 * flag, then closes the window. Callers read AllowConnect() and the fields once the window has
 * closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
namespace AlveRo.Gui
{
    /// <summary>
    /// Dialog asking for the server logon name and password
    /// </summary>

    public partial class ServerLoginDialog : Window
    {
        private static ImageSource closeActiveSource = new BitmapImage(new Uri(@"..\Images\close_active.png", UriKind.Relative));
        private static ImageSource closeInactiveSource = new BitmapImage(new Uri(@"..\Images\close_inactive.png", UriKind.Relative));

        /// <summary>
        /// Read by the caller after closing; they keep their previous values when the dialog is
        /// cancelled.
        /// </summary>
        public string logonName = "";
        public string password = "";
        private bool connect = false;

        public ServerLoginDialog()
        {
            InitializeComponent();
            this.Loaded += OnLoaded;
           }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            usernameBox.Focus();
        }

        /// <summary>
        /// Both keys reuse the button handlers, so the keyboard behaves the same as the buttons.
        /// </summary>
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                OnConnectClicked(sender, e);
            else if (e.Key == Key.Escape)
                OnCancelClicked(sender, e);
        }

        private void OnConnectClicked(object sender, RoutedEventArgs e)
        {
            logonName = usernameBox.Text;
            password = passwordBox.Password;
            connect = true;
            Close();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            usernameBox.Text = "";
            passwordBox.Password = "";
            connect = false;
            this.Close();
        }

        /// <summary>
        /// True only when the dialog was closed through Connect or Enter.
        /// </summary>
        public bool AllowConnect()
        {
            return connect;
        }
    }
}
