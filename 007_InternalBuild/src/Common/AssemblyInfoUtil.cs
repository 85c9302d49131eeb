using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Internal.Build.Common
{
    public static class AssemblyInfoUtil
    {
        /// <summary>
        /// New attributes are inserted just before the first occurrence of this marker, which keeps
        /// them ahead of custom attribute declarations.
        /// </summary>
        public static string CustomAttributeMarker = "[AttributeUsage";
        private static string AssemblyAttributeFormat = "[assembly: {0}]";
        /// <summary>
        /// Only lines that start with "[assembly: Name(" at column zero match; indented or spaced
        /// lines are ignored.
        /// </summary>
        private static string AssemblyLineStart = @"^\[assembly\: ([A-Za-z0-9\.\-]*)\(";
        /// <summary>
        /// Accepts digits, dots, '*' and '-' inside the quotes. Values such as "1.0.0-beta" match
        /// but fail to parse as a Version later.
        /// </summary>
        private static string VersionInfo = @"\(""([0-9\.\*\-]*)""\)";
        public static IDictionary<string, Match> GetAssemblyLines(string assemblyInfoText)
        {
            IDictionary<string, Match> existingAssemblyLines = new Dictionary<string, Match>();

            Regex regex = new Regex(AssemblyLineStart, RegexOptions.Multiline);
            //Find all matches int he assembly info
            foreach (Match match in regex.Matches(assemblyInfoText))
            {
                string key = match.Groups[1].Value;
                // When an attribute appears more than once, only the first occurrence is kept and
                // edited.
                if (!existingAssemblyLines.ContainsKey(key)) existingAssemblyLines.Add(key, match);
            }
            return existingAssemblyLines;
        }

        /// <summary>
        /// Returns null when the attribute is missing, uses a wildcard or fails to parse. The ref
        /// parameter is only read.
        /// </summary>
        public static Version GetCurrentAssemblyVersion(ref string assemblyInfoText, string assemblyLineName)
        {
            IDictionary<string, Match> existingAssemblyLines = GetAssemblyLines(assemblyInfoText);
            Version existingVersion = null;

            if (existingAssemblyLines.ContainsKey(assemblyLineName))
            {
                Match existingVersionLine = existingAssemblyLines[assemblyLineName];
                // The line runs up to "\n", so with CRLF text it still includes the trailing "\r".
                int existingVersionLineEnd = assemblyInfoText.IndexOf("\n", existingVersionLine.Index);
                if (existingVersionLineEnd == -1) existingVersionLineEnd = assemblyInfoText.Length;
                int existingVersionLineLength = existingVersionLineEnd - existingVersionLine.Index;
                string existingVersionLineText = assemblyInfoText.Substring(existingVersionLine.Index, existingVersionLineLength);

                Regex versionRegex = new Regex(VersionInfo);
                Match versionMatch = versionRegex.Match(existingVersionLineText);

                try
                {
                    // A wildcard such as "1.0.*" would make the Version constructor throw, so it
                    // is skipped and null is returned.
                    if (!versionMatch.Groups[1].Value.Contains("*"))
                    {
                        existingVersion = new Version(versionMatch.Groups[1].Value);
                    }
                }
                catch { }//Don't worry about the version not being valid; ease of use over exception throwing.
            }
            return existingVersion;
        }

        public static bool AddOrReplaceAssemblyVersion(ref string assemblyInfoText, string newVersionValue)
        {
            string assemblyAttributeName = "AssemblyVersion";
            return AddOrReplaceAttribute(ref assemblyInfoText, assemblyAttributeName, newVersionValue);
        }

        public static bool AddOrReplaceAssemblyFileVersion(ref string assemblyInfoText, string newVersionValue)
        {
            string assemblyAttributeName = "AssemblyFileVersion";
            return AddOrReplaceAttribute(ref assemblyInfoText, assemblyAttributeName, newVersionValue);
        }

        public static bool AddOrReplaceAssemblyInformationalVersion(ref string assemblyInfoText, string newVersionValue)
        {
            string assemblyAttributeName = "AssemblyInformationalVersion";
            return AddOrReplaceAttribute(ref assemblyInfoText, assemblyAttributeName, newVersionValue);
        }

        /// <summary>
        /// Returns true only when the text changed; a line already identical, ignoring case, is
        /// left as is.
        /// </summary>
        public static bool AddOrReplaceAttribute(ref string assemblyInfoText, string attributeLineName, string newValue)
        {
            IDictionary<string, Match> existingAssemblyLines = GetAssemblyLines(assemblyInfoText);
            string newAssemblyLine = string.Format(AssemblyAttributeFormat, string.Format(@"{0}(""{1}"")", attributeLineName, newValue));
            if (existingAssemblyLines.ContainsKey(attributeLineName))
            {
                Match existingVersionLine = existingAssemblyLines[attributeLineName];
                //Find the line end index
                int existingVersionLineEnd = assemblyInfoText.IndexOf("\n", existingVersionLine.Index);
                if (existingVersionLineEnd == -1) existingVersionLineEnd = assemblyInfoText.Length;
                if (assemblyInfoText[existingVersionLineEnd - 1] == '\r') existingVersionLineEnd--;

                //Find the length of the line, this line is an assemlby version line that we would like to update the version text on.
                int existingVersionLineLength = existingVersionLineEnd - existingVersionLine.Index;
                //Get the text to update the version on.
                string existingVersionLineText = assemblyInfoText.Substring(existingVersionLine.Index, existingVersionLineLength);
                //IF the existing line.  This will not work right of there is a comment at the end of the line.
                if (!existingVersionLineText.Equals(newAssemblyLine, StringComparison.OrdinalIgnoreCase))
                {
                    assemblyInfoText = assemblyInfoText.Remove(existingVersionLine.Index, existingVersionLineLength);
                    //Add the new line to the removal spot.
                    assemblyInfoText = assemblyInfoText.Insert(existingVersionLine.Index, newAssemblyLine);
                    return true;
                }
            }
            else
            {
                //Add the attribute before the custom an enums.  We will add it at the end of the file if there are no other attributes being defined.
                int indexOfAssemblyAdditionEndSpace = assemblyInfoText.Length;
                int indexOfCustomAttribute = assemblyInfoText.IndexOf(CustomAttributeMarker);
                // Inserts one character before the marker, i.e. before the newline that ends the
                // previous line, assuming the marker sits on its own line.
                if (indexOfCustomAttribute != -1) indexOfAssemblyAdditionEndSpace = indexOfCustomAttribute - 1;
                // The block is wrapped in "\n" and "\r\n", so the resulting line endings are
                // mixed.
                assemblyInfoText = assemblyInfoText.Insert(indexOfAssemblyAdditionEndSpace, string.Format("\n{0}\r\n", newAssemblyLine));
                return true;
            }
            return false;
        }
    }
}
