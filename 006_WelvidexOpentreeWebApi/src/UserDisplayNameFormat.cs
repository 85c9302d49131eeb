namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// User display name format option enumeration
    /// </summary>
    public enum UserDisplayNameFormat
    {
        /// <summary>
        /// forename surname
        /// </summary>
        ForenameSpaceSurname,
        
        /// <summary>
        /// surname, forename
        /// </summary>
        SurnameCommaForename
    }
}
