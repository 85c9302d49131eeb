namespace Welvidex.Opentree
{
    /// <summary>
    /// This interface is included so that we always see the same implementation.
    /// </summary>
    interface IInternalPropertiesElement
    {
        /// <summary>
        /// The internal slot through which a properties element gets its messenger.
        /// </summary>
        IStandardElementModelMessenger Messenger { get; set; }
    }
}
