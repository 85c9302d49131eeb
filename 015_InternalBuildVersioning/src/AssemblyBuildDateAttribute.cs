/*
 * Records one build timestamp on an assembly, given either as a DateTime or as fixed-format text
 * that is parsed.
 */
using System;
using System.Globalization;

namespace Internal.Build.Versioning
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class AssemblyBuildDateAttribute : Attribute
    {
        public DateTime BuildDate { get; set; }

        public AssemblyBuildDateAttribute(DateTime buildDate)
        {
            BuildDate = buildDate;
        }

        public AssemblyBuildDateAttribute(string buildDate)
        {
            try
            {
                // Day comes before month and hours use the 24-hour clock; null or text in any
                // other shape throws, and the empty catch then leaves BuildDate at
                // default(DateTime).
                BuildDate = DateTime.ParseExact(buildDate, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            }
            catch { }
        }
    }
}
