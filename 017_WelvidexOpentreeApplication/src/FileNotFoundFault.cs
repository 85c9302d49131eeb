namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring because an expected file or directory could not be accessed
    /// on the local machine, store or elsewhere.
    /// </summary>
    public class FileNotFoundFault
    {
        /// <summary>
        /// Returns the exception message.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Creates a new <see cref="FileNotFoundFault" />.
        /// </summary>
        public FileNotFoundFault()
        {

        }

        /// <summary>
        /// Creates a new <see cref="FileNotFoundFault" />.
        /// </summary>
        /// <param name="msg">The exception message</param>
        public FileNotFoundFault(string msg)
        {
            // Message has no setter, so this constructor is the only place it is set; the
            // parameterless constructor leaves it null.
            Message = msg;
        }
    }

}
