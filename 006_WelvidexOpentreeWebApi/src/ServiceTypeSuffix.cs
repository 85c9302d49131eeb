namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Service suffix
    /// </summary>
    public enum ServiceTypeSuffix
    {
        /// <summary>
        /// No specified service suffix
        /// </summary>
        None,

        /// <summary>
        /// Api suffix
        /// </summary>
        Api,

        /// <summary>
        /// Website suffix
        /// </summary>
        Www,

        /// <summary>
        /// Admin suffix
        /// </summary>
        Admin,

        /// <summary>
        /// Data suffix
        /// </summary>
        Data,

        /// <summary>
        /// Signin suffix
        /// </summary>
        Signin,

        /// <summary>
        /// Signup suffix
        /// </summary>
        Signup
    }
}
