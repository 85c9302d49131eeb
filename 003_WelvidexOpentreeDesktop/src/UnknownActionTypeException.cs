/*
 * Exception type with the usual four constructors for a serializable exception. The parameterless
 * one passes an empty message, and serialization adds no fields, leaving everything to Exception.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [Serializable]
    public class UnknownActionTypeException : Exception
    {
        public UnknownActionTypeException()
            : base(string.Empty)
        {
        }

        public UnknownActionTypeException(string message)
            : base(message)

        {
        }

        public UnknownActionTypeException(string message, Exception innerException)
            : base(message, innerException)

        {
        }

        /// <summary>
        /// Deserialisation constructor; a null info is rejected once the base call has run.
        /// </summary>
        protected UnknownActionTypeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null) throw new ArgumentNullException(nameof(info));
        }

        /// <summary>
        /// Writing object data requires serialization-formatter permission from the caller.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException(nameof(info));

            base.GetObjectData(info, context);
        }
    }
}
