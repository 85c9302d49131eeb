using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Serilog;

namespace Internal.Build
{
    //-switch {defaultVal}[ -switch {defaultVal}][ -switch {defaultVal}]|filePath
    public class GetArguments
    {
        public const string MissingArgumentText = "Missing argument: {0}";
        /// <summary>
        /// The expected arguments
        /// </summary>
        public IList<IArgument> ExpectedArguments { get; private set; }
        /// <summary>
        /// A container of the arguments that were parsed based on the expected arguments
        /// </summary>
        public ArgumentContainer ArgumentContainer { get; private set; }

        private bool _ignoreUnused;
        private bool _convertOptional;

        /// <summary>
        /// Strict mode: unexpected switches are logged and optional arguments left out are not
        /// added to the container.
        /// </summary>
        public GetArguments(params IArgument[] expectedArguments) : this(false, false, expectedArguments) { }

        /// <summary>
        /// ignoreUnused silences warnings for switches this instance doesn't expect;
        /// convertOptional adds omitted optional arguments with their defaults.
        /// </summary>
        public GetArguments(bool ignoreUnused, bool convertOptional = false, params IArgument[] expectedArguments)
        {
            if (expectedArguments == null) throw new ArgumentNullException("expectedArguments");
            _ignoreUnused = ignoreUnused;
            _convertOptional = convertOptional;
            ExpectedArguments = new List<IArgument>(expectedArguments);
        }

        /// <summary>
        /// Rebuilds ArgumentContainer on every call and overwrites ActualValue on the shared
        /// expected IArgument objects.
        /// </summary>
        public void Execute()
        {
            //Get the key value pairs from the Regex
            IDictionary<string, string> arguments = BuildArgumentIndex();
            //Initialize the container that will be used.
            ArgumentContainer = new ArgumentContainer();
            //If all arguments are used for regexing - log a warning if an unexpected or unused arguments exists. ignored for multiple process executions using 
            // the same collection of arguments.
            if (!_ignoreUnused)
            {
                // BuildArgumentIndex can return null, in which case this loop throws
                // NullReferenceException.
                foreach (KeyValuePair<string, string> argument in arguments)
                {
                    // The dictionary keys are already lower-cased, and Argument equality compares
                    // lower-cased names, so case differences never raise a warning.
                    if (!ExpectedArguments.Contains(new Argument { ArgumentName = argument.Key })) Log.Warning("WARN: " + argument.Key + " was not expected\n");
                }
            }

            //Traverse the expected arguments and set the actual values based on the value parsed from the argument key in the arguments dictionary
            //If no values were specified or the value is an empty string, the default value will be used.
            foreach (IArgument currentArgument in ExpectedArguments)
            {
                //If the argument is part of the expected arguments but it was not specified during the call we need to process the 
                //Argument as we would other arguments
                if (!arguments.ContainsKey(currentArgument.CollectionKey) && currentArgument.Optional)
                {
                    //When set, this will include the optional arguments that are not specified taking on the default values provided
                    if (_convertOptional)
                    {
                        string value = currentArgument.DefaultValue;
                        // An omitted optional boolean switch with no default resolves to "true",
                        // the same as a required one.
                        if (string.IsNullOrEmpty(value) && currentArgument.IsBoolean) value = "true";
                        currentArgument.ActualValue = value;
                        //Add the argument to the ArgumentContainer.
                        ArgumentContainer.Arguments.Add(currentArgument);
                    }
                }
                else
                {
                    //Default the actual value to empty string in case the values specified by the user did not tag onto the key.
                    currentArgument.ActualValue = string.Empty;
                    //The key does not exist in the dictionary returned from the RegEx
                    if (!arguments.ContainsKey(currentArgument.CollectionKey))
                    {
                        // The argument was not specified by the user.  
                        string value = currentArgument.DefaultValue;
                        // is the argument not specified and the expected argument is a boolean expression.  Set to true
                        if (string.IsNullOrEmpty(value) && currentArgument.IsBoolean)
                        {
                            // A boolean that was never passed still becomes "true", so a missing
                            // flag cannot be told apart from a present one.
                            value = "true";
                        }
                        else if (string.IsNullOrEmpty(value))
                        {
                            //Not a boolean and no default, user must provide this value, throw an exception.
                            throw new InvalidOperationException(string.Format(MissingArgumentText, currentArgument.ArgumentName));
                        }
                        //Update the argument with the value identified.
                        currentArgument.ActualValue = value;
                    }
                    else//The argument has a value from the arguments dictionary
                    {
                        // The value is whatever token follows the switch, so "--a --b" gives a the
                        // value "--b".
                        string value = arguments[currentArgument.CollectionKey];
                        if (currentArgument.IsBoolean && (string.IsNullOrEmpty(value) || value.StartsWith("--")))
                        {
                            currentArgument.ActualValue = "true";
                        }
                        else
                        {
                            // An empty value falls back to DefaultValue; with neither, a required
                            // argument is missing.
                            currentArgument.ActualValue = !string.IsNullOrEmpty(value) ? value : currentArgument.DefaultValue;
                            if (!currentArgument.Optional && string.IsNullOrEmpty(currentArgument.ActualValue)) throw new InvalidOperationException(string.Format(MissingArgumentText, currentArgument.ArgumentName));
                        }
                    }
                    //Add the argument to the ArgumentContainer.
                    ArgumentContainer.Arguments.Add(currentArgument);
                }
            }
        }

        /// <summary>
        /// Maps each lower-cased "--name" (without its dashes) to the next token, or to an empty
        /// string when the switch is last.
        /// </summary>
        private IDictionary<string, string> BuildArgumentIndex()
        {
            IDictionary<string, string> argumentIndex = new Dictionary<string, string>();
            //^(?:\"([^\"]*)\"\s*|([^\"\s]+)\s*)+
            //This regex will split the command line parameters into the following match, group capture collection:
            // match -> group -> capture
            //         (default) group[0]
            //         group[1] -> {"c:\program files (x86)\realcommand.exe",-buildable,c:\awesome\app.exe,-multithread,$ ... $count}
            //         group[2] -> {env,USD_ACTION=Debug,Version=0.10.0.6 ... etc; }
            string argumentRegexSplit = "^(?:\"([^\"]*)\"\\s*|([^\"\\s]+)\\s*)+";
            // Quoted tokens land in group 1 and bare tokens in group 2; both are merged and sorted
            // by position below.
            Match match = Regex.Match(Environment.CommandLine, argumentRegexSplit);

            // The pattern always has two capture groups plus group 0, so this early return is
            // never taken.
            if (match.Groups.Count < 3) return null;

            //Take both groups into a single array ordered by the location in the capture index.
            Capture[] allArgumentsArray = match.Groups[1].Captures.Cast<Capture>().Concat(match.Groups[2].Captures.Cast<Capture>()).OrderBy(x => x.Index).ToArray();

            //Start at 1 because we don't write whatever value was in [0] of the args of the console call. Meaning that our first legit parameter is index 1.
            for (int i = 1; i < allArgumentsArray.Length; i++)
            {
                if (allArgumentsArray[i].Value.StartsWith("--"))
                {
                    string key = allArgumentsArray[i].Value.ToLowerInvariant().Remove(0, 2);
                    // Duplicate detection happens after lower-casing, so "--File" and "--file"
                    // conflict.
                    if (argumentIndex.ContainsKey(key)) throw new InvalidOperationException(string.Format("{0} is specified more than once.", key));
                    argumentIndex.Add(key, (i + 1 < allArgumentsArray.Length) ? allArgumentsArray[i + 1].Value : string.Empty);
                }
            }
            return argumentIndex;
        }
    }
}
