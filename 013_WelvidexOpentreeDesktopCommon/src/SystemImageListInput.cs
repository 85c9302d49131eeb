namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Contains the property required for creating a <see cref="ImageListSafeHandle"/>
    /// </summary>
    public class SystemImageListInput
    {
        /// <summary>
        /// Creates a new instance of <see cref="SystemImageListInput"/>
        /// </summary>
        /// <param name="size"></param>
        public SystemImageListInput(SystemImageListSize size)
        {
            // The private setter keeps Size fixed after construction.
            Size = size;
        }

        /// <summary>
        /// The size of the system image handle.
        /// </summary>
        public SystemImageListSize Size { get; private set; }
    }
}
