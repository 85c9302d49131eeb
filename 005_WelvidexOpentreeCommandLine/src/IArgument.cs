namespace Welvidex.Opentree.CommandLine
{
    /// <summary>
    /// Abstraction of a single command line argument.
    /// </summary>
    public interface IArgument
    {
        /// <summary>
        /// With GetArguments, this is used to compare required arguments
        /// </summary>
        string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        string ActualValue { get; set; }

        /// <summary>
        /// This is name that a cosumer searches for.
        /// </summary>
        string ArgumentName { get; set; }

        /// <summary>
        /// Gets the collection key.
        /// </summary>
        /// <value>
        /// The collection key.
        /// </value>
        string CollectionKey { get; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is boolean.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is boolean; otherwise, <c>false</c>.
        /// </value>
        bool IsBoolean { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IArgument"/> is optional.
        /// </summary>
        /// <value>
        ///   <c>true</c> if optional; otherwise, <c>false</c>.
        /// </value>
        bool Optional { get; set; }
    }
}
