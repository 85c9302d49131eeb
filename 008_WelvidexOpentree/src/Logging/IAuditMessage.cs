/*
 * Contract for an audit message: header fields, optional XML details, plain text and a serialized
 * string form.
 */
namespace Welvidex.Opentree.Logging
{
    using System;
    using System.Xml.Linq;

    public interface IAuditMessage
    {
        string ProductName { get; }

        string Event { get; }

        Uri OperationUri { get; }

        string User { get; }

        string MachineName { get; }

        XElement GetDetails();

        string GetMessageText();

        string Serialize();
    }
}
