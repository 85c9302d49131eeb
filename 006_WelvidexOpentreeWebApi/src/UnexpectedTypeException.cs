using System;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Thrown when content has a media type that can be neither written nor read.
    /// </summary>
    [Serializable]
    public class UnexpectedTypeException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnexpectedTypeException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public UnexpectedTypeException(string message)
            : base(message)
        {
        }
    }
}
