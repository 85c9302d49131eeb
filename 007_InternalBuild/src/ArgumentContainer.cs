using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Internal.Build
{
    /// <summary>
    /// Holds the arguments resolved by GetArguments.Execute, each with its ActualValue already set.
    /// </summary>
    public class ArgumentContainer
    {
        /// <summary>
        /// List of arguments that were parsed from the cmd line
        /// </summary>
        public IList<IArgument> Arguments { get; private set; }
        public string ExeName { get; set; }
        public ArgumentContainer()
        {
            Arguments = new List<IArgument>();
        }

        /// <summary>
        /// Checks to see if the argument exists in the Arguments collection
        /// </summary>
        /// <param name="argumentName">The key of the argument, generally the first part of the arg, ie {--file, --version, --jobs} </param>
        /// <returns>boolean value indicating if the argument is contained within the collection</returns>
        public bool Contains(string argumentName)
        {
            // An empty name is rejected the same way as null, so callers get ArgumentNullException
            // for both.
            if (string.IsNullOrEmpty(argumentName)) throw new ArgumentNullException("argumentName");
            // Lookup relies on Argument.Equals comparing lower-cased names, so a probe with only a
            // name set finds the full entry.
            IArgument compareArgument = new Argument { ArgumentName = argumentName.ToLowerInvariant() };
            return Arguments.Contains(compareArgument);
        }

        /// <summary>
        /// Gets the argument from the Arguments list
        /// </summary>
        /// <param name="argumentName">The key of the argument, generally the first part of the arg, ie {--file, --version, --jobs} </param>
        /// <returns>The argument that was selected based on the argumentName parameter.</returns>
        public IArgument GetArgument(string argumentName)
        {
            if (string.IsNullOrEmpty(argumentName)) throw new ArgumentNullException("argumentName");
            IArgument compareArgument = new Argument { ArgumentName = argumentName.ToLowerInvariant() };
            // Throws rather than returning null, so callers should check Contains first when an
            // argument may be absent.
            if (!Arguments.Contains(compareArgument))
            {
                throw new InvalidOperationException(string.Format("{0} is an invalid argument.", argumentName));
            }
            return Arguments[Arguments.IndexOf(compareArgument)];
        }

        /// <summary>
        /// Generates the help description for the arguments
        /// </summary>
        /// <returns>A string containing the help description of the arguments.</returns>
        public string ArgumentHelp()
        {
            // Anything without a DefaultValue is listed as required, even when it is marked
            // Optional or IsBoolean.
            IList<IArgument> required = Arguments.Where(argument => string.IsNullOrEmpty(argument.DefaultValue)).ToList();
            // Except uses the same name-based equality, so two entries differing only in case are
            // listed once.
            IList<IArgument> optional = Arguments.Except(required).ToList();
            StringBuilder builder = new StringBuilder();

            builder.AppendLine("Required Parameters:");
            // The loop casts each entry to the concrete Argument type, so another IArgument
            // implementation here throws InvalidCastException.
            foreach (Argument argument in required)
            {
                builder.AppendLine(string.Format("\t{0} - {1}", argument.ArgumentName, argument.Description));
            }
            builder.AppendLine("Optional Parameters:");
            foreach (Argument argument in optional)
            {
                builder.AppendLine(string.Format("\t{0} - {1}", argument.ArgumentName, argument.Description));
            }
            string argumentHelp = builder.ToString();
            return argumentHelp;

        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Arguments:");
            // Shows the resolved ActualValue and not the default, so it is only meaningful after
            // Execute has filled the container.
            foreach (Argument argument in Arguments)
            {
                builder.AppendLine(string.Format("\t{0} - {1}", argument.ArgumentName, argument.ActualValue));
            }

            return builder.ToString();
        }
    }
}
