/*
 * Base for audit messages: subclasses supply the event, operation URI, product name and text, and
 * may add details, while user and machine name default to the current account and DNS host name
 * read when the instance is created.
 */
namespace Welvidex.Opentree.Logging
{
    using System;
    using System.Xml.Linq;
    using System.Net;

    public abstract class  AuditMessage : IAuditMessage
    {
        public abstract string Event { get; }
        public abstract Uri OperationUri { get; }
        public virtual string User { get; } = Environment.UserName;
        public virtual string MachineName { get;  } = Dns.GetHostName();
        public abstract string ProductName { get; }

        public abstract string GetMessageText();

        public virtual XElement GetDetails()
        {
            return null;
        }

        public string Serialize()
        {
            // Details are nested as body inside header; when GetDetails returns null the body
            // element is empty.
            var xml = new XElement("audit_message",
                new XElement("header",
                    new XElement("event", Event),
                    new XElement("operation_uri", OperationUri.ToString()),
                    new XElement("user", User),
                    new XElement("machine_name", MachineName),
                    new XElement("product", ProductName),
                    new XElement("body", GetDetails())
                )
            );

            return xml.ToString();

        }
    }
}
