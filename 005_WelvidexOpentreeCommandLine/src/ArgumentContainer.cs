using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welvidex.Opentree.CommandLine;

namespace Welvidex.Opentree.CommandLine
{
    /// <summary>
    /// Manage the instances of arguments 
    /// </summary>
    public class ArgumentContainer 
    {
        /// <summary>
        /// Gets the loaded arguments.
        /// </summary>
        public IList<IArgument> Arguments { get; private set; }

        /// <summary>
        /// Gets or sets the name of the executing assembly.
        /// </summary>
        /// <value>
        /// The name of the executing assembly. This is the name by which the console application
        /// was invoked.
        /// </value>
        public string ExeName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArgumentContainer"/> class.
        /// </summary>
        public ArgumentContainer()
        {
            // The list starts empty and is filled only by GetArguments.Execute, so lookups before
            // Execute always miss.
            this.Arguments = new List<IArgument>();
        }

        /// <summary>
        /// Calll to check if an argument name exists, usually done 
        /// after construtor execute.
        /// </summary>
        /// <param name="argumentName"></param>
        /// <returns>true if contains argument by name, otherwise false</returns>
        public bool Contains(string argumentName)
        {
            // An empty name is rejected together with null, so a caller can never probe for a
            // nameless argument.
            if (string.IsNullOrEmpty(argumentName))
            {
                throw new ArgumentNullException("argumentName");
            }

            // A throwaway Argument is built only so the list's Equals-based Contains can match by
            // name.
            IArgument findArgument = new Argument { ArgumentName = argumentName.ToLowerInvariant() };
            return this.Arguments.Contains(findArgument);
        }

        /// <summary>
        /// Gets argument by search name, throws if not by name
        /// </summary>
        /// <param name="argumentName"></param>
        /// <returns>IArgument - abstraction of a single argument, its name, default value and value</returns>
        public IArgument GetArgument(string argumentName)
        {
            if (string.IsNullOrEmpty(argumentName))
            {
                throw new ArgumentNullException("argumentName");
            }

            // Lowercasing makes "--Input" and "--input" resolve to the same stored argument.
            IArgument findArgument = new Argument { ArgumentName = argumentName.ToLowerInvariant() };
            if (!this.Arguments.Contains(findArgument))
            {
                throw new InvalidOperationException(string.Format("{0} is an invalid argument.", argumentName));
            }

            // IndexOf repeats the Equals search already done by Contains, so both must match the
            // same element.
            return this.Arguments[this.Arguments.IndexOf(findArgument)];
        }

        /// <summary>
        /// Useful help to display available arguments to user
        /// </summary>
        /// <returns>Instructions on required and optional</returns>
        public string ArgumentHelp()
        {
            // An argument is listed as required when its DefaultValue is null or empty, whatever
            // its Optional flag says.
            IList<IArgument> requiredArguments = this.Arguments.Where(argument => string.IsNullOrEmpty(argument.DefaultValue)).ToList();
            // Except relies on Argument equality, so arguments with equal keys are listed once at
            // most.
            IList<IArgument> optionalArguments = this.Arguments.Except(requiredArguments).ToList();

            StringBuilder helpBuilder = new StringBuilder();
            helpBuilder.AppendLine("Required Parameters:");

            // The cast to Argument throws InvalidCastException when an IArgument implementation of
            // another type is present.
            foreach (Argument requiredArgument in requiredArguments)
            {
                helpBuilder.AppendLine(string.Format("\t{0} - {1}", requiredArgument.ArgumentName, requiredArgument.Description));
            }

            helpBuilder.AppendLine("Optional Parameters:");

            foreach (Argument optionalArgument in optionalArguments)
            {
                helpBuilder.AppendLine(string.Format("\t{0} - {1}", optionalArgument.ArgumentName, optionalArgument.Description));
            }

            return helpBuilder.ToString();
        }

        /// <summary>
        /// String method, when written to console, it dumps the loaded configuration, useful for diagnostic
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder toStringBuilder = new StringBuilder();
            toStringBuilder.AppendLine("Arguments:");
            // ActualValue is listed as set by Execute, which can be empty or null for flags and
            // absent optional arguments.
            foreach (Argument argument in this.Arguments)
            {
                toStringBuilder.AppendLine(string.Format("\t{0} - {1}", argument.ArgumentName, argument.ActualValue));
            }

            return toStringBuilder.ToString();
        }
    }
}
