using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Welvidex.Opentree.CommandLine
{
    /// <summary>
    /// Reads the command line and validates it against the expected arguments.
    /// </summary>
    public class GetArguments
    {
        /// <summary>
        /// Message used when required argument is not passed
        /// </summary>
        public const string MissingArgumentText = "Missing argument: {0}";
        /// <summary>
        /// Warnings are appended to this caller-owned builder, not thrown, so the caller decides
        /// whether to print them.
        /// </summary>
        private StringBuilder _messageBuilder;
        private bool _ignoreUnused;
        private bool _convertOptional;

        /// <summary>
        /// Gets or sets the expected arguments.
        /// </summary>
        /// <value>
        /// The expected arguments.
        /// </value>
        public IList<IArgument> ExpectedArguments { get; private set; }

        /// <summary>
        /// Internal loaded args
        /// </summary>
        public ArgumentContainer ArgumentContainer { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetArguments"/> class.
        /// </summary>
        /// <param name="messageBuilder">The message builder.</param>
        /// <param name="expectedArguments">The expected arguments.</param>
        public GetArguments(StringBuilder messageBuilder, params IArgument[] expectedArguments)
            : this(messageBuilder, false, false, expectedArguments)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetArguments"/> class.
        /// </summary>
        /// <param name="messageBuilder">The message builder.</param>
        /// <param name="ignoreUnused">if set to <c>true</c> [ignore unused].</param>
        /// <param name="convertOptional">if set to <c>true</c> [convert optional].</param>
        /// <param name="expectedArguments">The expected arguments.</param>
        /// <exception cref="System.ArgumentNullException">
        /// expectedArguments
        /// or
        /// messageBuilder
        /// </exception>
        public GetArguments(StringBuilder messageBuilder, bool ignoreUnused, bool convertOptional = false, params IArgument[] expectedArguments)
        {
            if (expectedArguments == null)
            {
                throw new ArgumentNullException("expectedArguments");
            }

            if (messageBuilder == null)
            {
                throw new ArgumentNullException("messageBuilder");
            }

            this._messageBuilder = messageBuilder;
            this._ignoreUnused = ignoreUnused;

            this._convertOptional = convertOptional;
            // The expected arguments are copied into a new list, but each argument object is
            // shared and Execute overwrites its ActualValue.
            this.ExpectedArguments = new List<IArgument>(expectedArguments);
        }

        /// <summary>
        /// Parses the command line and fills the argument container.
        /// </summary>
        public void Execute()
        {
            //// Build the dictionary to represset the list of arguments provided with their value, if
            //// provided 
            IDictionary<string, string> argumentIndex = this.BuildArgumentIndex();

            // A fresh container on every run means repeated Execute calls do not keep arguments
            // from an earlier run.
            this.ArgumentContainer = new ArgumentContainer();

            //// if we are not ignoring un used, notfiy caller of unused parameters, often due to misspell
            if (!this._ignoreUnused)
            {
                foreach (KeyValuePair<string, string> argumentFromCmd in argumentIndex)
                {
                    // Comparison goes through Argument equality on the lowercased key, so case
                    // differences on the command line never cause a warning.
                    if (!this.ExpectedArguments.Contains(new Argument { ArgumentName = argumentFromCmd.Key }))
                    {
                        this._messageBuilder.AppendFormat("WARN: {0} was not expected\n", argumentFromCmd.Key);
                    }
                }
            }

            //// iterates through expected arguments, if found in the the index, set the vlaue in the container
            //// and move on, if not and optional, apply the default value 
            foreach (IArgument expectedArgument in this.ExpectedArguments)
            {
                // An optional argument that was not passed is skipped entirely unless
                // convertOptional is set. In that case it is added with its default, and a boolean
                // flag with no default becomes "true".
                if (!argumentIndex.ContainsKey(expectedArgument.CollectionKey) && expectedArgument.Optional)
                {
                    if (this._convertOptional)
                    {
                        string argumentValue = expectedArgument.DefaultValue;
                        if (string.IsNullOrEmpty(argumentValue) && expectedArgument.IsBoolean)
                        {
                            argumentValue = "true";
                        }

                        expectedArgument.ActualValue = argumentValue;
                        this.ArgumentContainer.Arguments.Add(expectedArgument);
                    }
                    
                    continue;
                }
                
                // The value is cleared first so a value left over from an earlier Execute cannot
                // leak through.
                expectedArgument.ActualValue = string.Empty;

                // A required argument that is absent falls back to its default. Only when there is
                // no default and it is not boolean does parsing fail with MissingArgumentText.
                if (!argumentIndex.ContainsKey(expectedArgument.CollectionKey))
                {
                    string argumentValue = expectedArgument.DefaultValue;
                    if (string.IsNullOrEmpty(argumentValue) && expectedArgument.IsBoolean)
                    {
                        argumentValue = "true";
                    }
                    else if (string.IsNullOrEmpty(argumentValue))
                    {
                        throw new InvalidOperationException(string.Format(MissingArgumentText, expectedArgument.ArgumentName));
                    }

                    expectedArgument.ActualValue = argumentValue;
                }
                else
                {
                    string argumentValue = argumentIndex[expectedArgument.CollectionKey];
                    // A flag passed with no following value, as in "--verbose --out x", resolves
                    // to "true".
                    if (expectedArgument.IsBoolean && string.IsNullOrEmpty(argumentValue))
                    {
                        expectedArgument.ActualValue = "true";
                    }
                    else
                    {
                        // A value passed as empty falls back to DefaultValue; with neither, a
                        // required argument is missing.
                        expectedArgument.ActualValue = !string.IsNullOrEmpty(argumentValue) ? argumentValue : expectedArgument.DefaultValue;
                        if (!expectedArgument.Optional && string.IsNullOrEmpty(expectedArgument.ActualValue))
                        {
                            throw new InvalidOperationException(string.Format(MissingArgumentText, expectedArgument.ArgumentName));
                        }
                    }
                }

                this.ArgumentContainer.Arguments.Add(expectedArgument);
            }
        }

        /// <summary>
        /// Builds an index of the arguments passed to the application on the command line.
        /// </summary>
        /// <returns>An index containing the key as the name of the argument (without the dashes)
        /// and the value as what was passed on the command line or an empty string if no values
        /// was passed.</returns>
        /// <exception cref="System.InvalidOperationException">Thrown if an argument is specified more than once.</exception>
        private IDictionary<string, string> BuildArgumentIndex()
        {
            IDictionary<string, string> argumentIndex = new Dictionary<string, string>();

            //// This expression will read the command line and parse out an array of command line parameters
            //// handling double quotes if needed
            string expression = @"^(?:""([^""]*)""\s*|([^""\s]+)\s*)+";
            Match commandLineArgs = Regex.Match(Environment.CommandLine, expression);

            // When this returns null, Execute fails as soon as it reads the index.
            if (commandLineArgs.Groups.Count < 3)
            {
                return null;
            }
            
            Capture[] captures = commandLineArgs.Groups[1].Captures.Cast<Capture>().Concat(commandLineArgs.Groups[2].Captures.Cast<Capture>()).OrderBy(x => x.Index).ToArray();
            // Starting at 1 skips the first token, which is the program itself in
            // Environment.CommandLine.
            for (int index = 1; index < captures.Length; index++)
            {
                if (!captures[index].Value.StartsWith("--"))
                {
                    continue;
                }

                // Keys are lowercased with the two leading dashes removed, so "--Out" and "--out"
                // collide and are reported as a duplicate.
                string key = captures[index].Value.ToLowerInvariant().Remove(0, 2);
                if (argumentIndex.ContainsKey(key))
                {
                    throw new InvalidOperationException(string.Format("{0} is specified more than once.", key));
                }

                // The value is the next token unless it also starts with "--" or there is no next
                // token. For example, "--a x --b" gives a="x" and b="".
                argumentIndex.Add(key, index + 1 < captures.Length ? (!captures[index + 1].Value.StartsWith("--") ? captures[index + 1].Value : string.Empty) : string.Empty);
            }

            return argumentIndex;
        }
    }
}
