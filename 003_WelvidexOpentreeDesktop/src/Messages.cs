namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Triggers the clean up and close down of the explorer application.
    /// At this point a log-out of the connection was used
    /// OR
    /// at this point all current connections have logged out
    /// OR
    /// a web server connection was set 'Off'
    /// 
    /// All application cleanup should have already been done beyond closing
    /// the current window/view instance of the explorer application.
    /// </summary>
    public class ExitApplicationMessage
    {}

    /// <summary>
    /// Triggers logout of the application instance. It is known that a view will exist because
    /// the application doesn't spin up until a view is created. A logout will attempt to
    /// send messages to other listeners, if another known connection has logged out,
    /// during the management of the  closing of the views associated with that connection.
    /// </summary>
    public class LogoutMessage
    {}

    /// <summary>
    /// Triggered by the connection management service to indicate
    /// that the logout associated with this view was successful.
    /// </summary>
    public class LoggedOutMessage
    {}

    /// <summary>
    /// Sent by interested parties to ask the view to close immediately
    /// if not cancelled
    /// </summary>
    public class QueryLogoutMessage
    {
        /// <summary>
        /// A handler sets this to true to stop the logout. The main window view model always sets
        /// it to false.
        /// </summary>
        public bool IsCancelled { get; set; }
    }

    /// <summary>
    /// Asks for a new window. AlwaysInNewWindow decides whether a new window must always be opened.
    /// </summary>
    public class OpenNewWindowMessage
    {
        public bool AlwaysInNewWindow { get; }

        public OpenNewWindowMessage(bool alwaysInNewWindow)
        {
            AlwaysInNewWindow = alwaysInNewWindow;
        }
    }
}
