/*
 * Defines a serializable exception with the usual message and inner-exception constructors, plus
 * the serialization constructor and a GetObjectData override.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    using System;
    using System.Resources;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    [Serializable]
    public class PopupParentElementNotFoundException : Exception
    {
        /// <summary>
        /// Passes string.Empty to the base, so the framework's default message text is not used.
        /// </summary>
        public PopupParentElementNotFoundException()
            : base(string.Empty)
        {
        }

        public PopupParentElementNotFoundException(string message)
            : base(message)
        {
        }

        public PopupParentElementNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Used when deserializing. The type adds no fields, so nothing beyond the base Exception
        /// state is read.
        /// </summary>
        protected PopupParentElementNotFoundException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            if (info is null)
            {
                throw new ArgumentNullException(nameof(info));
            }
        }

        /// <summary>
        /// Writes only the base Exception state. The LinkDemand requires callers to hold
        /// serialization-formatter permission.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            if (info is null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            base.GetObjectData(info, context);
        }
    }
}
