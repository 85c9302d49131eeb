using NotificationsExtensions;
using NotificationsExtensions.Toasts;
using System;
using System.Collections.Generic;
using Windows.Data.Xml.Dom;

namespace Welvidex.Opentree.Desktop
{
    public partial class WindowsNotificationRequest : IWindowsNotificationRequest, INotificationContent
    {
        /// <summary>
        /// Most toast properties delegate to this content object; only the timestamp is patched
        /// into the XML afterwards.
        /// </summary>
        private readonly ToastContent _toastContent = new ToastContent();
        private readonly XmlDocument _document;
        private XmlElement _toastElement;
        private XmlElement _visualElement;
        private XmlElement _bindingElement;

        public WindowsNotificationRequest()
        {
            _document = new XmlDocument();
            // Defaults the displayed timestamp to the moment of creation.
            DisplayTimestamp = DateTime.Now;
        }

        /// <summary>
        /// Walks the XML tree recursively and remembers the toast, visual and binding elements; any
        /// other node is skipped together with its whole subtree.
        /// </summary>
        private void SetSubNode(IXmlNode node)
        {
            foreach (var child in node.ChildNodes)
            {
                switch (child.NodeName)
                {
                    case "toast":
                        _toastElement = child as XmlElement;
                        break;
                    case "visual":
                        _visualElement = child as XmlElement;
                        break;
                    case "binding":
                        _bindingElement = child as XmlElement;
                        break;
                    default:
                        // Unknown nodes are not descended into, so a known element nested under an
                        // unknown one is never found.
                        continue;
                }
                SetSubNode(child);
            }
        }

        /// <summary>
        /// Gets or sets the visual content of the toast.
        /// </summary>
        public ToastVisual Visual
        {
            get => _toastContent.Visual;
            set => _toastContent.Visual = value;
        }

        /// <summary>
        /// Gets or sets the audio content of the toast.
        /// </summary>
        public ToastAudio Audio
        {
            get => _toastContent.Audio;
            set => _toastContent.Audio = value;
        }

        /// <summary>
        /// Gets or sets the actions that the user can take on this toast.
        /// </summary>
        public IToastActions Actions
        {
            get => _toastContent.Actions;
            set => _toastContent.Actions = value;
        }

        /// <summary>
        /// Gets or sets the ToastHeader to be used with this toast.
        /// </summary>
        public string ToastHeader { get; set; }

        /// <summary>
        /// Gets or sets the scenario of the toast.
        /// </summary>
        public ToastScenario Scenario
        {
            get => _toastContent.Scenario;
            set => _toastContent.Scenario = value;
        }

        /// <summary>
        /// Gets or sets the duration of the toast on the screen before
        /// it expires.
        /// </summary>
        public ToastDuration Duration
        {
            get => _toastContent.Duration;
            set => _toastContent.Duration = value;
        }

        /// <summary>
        /// Gets or sets the launch argument returned by the toast when it is clicked.
        /// </summary>
        public string Launch
        {
            get => _toastContent.Launch;
            set => _toastContent.Launch = value;
        }

        /// <summary>
        /// Gets or sets the activation type of the toast.
        /// </summary>
        public ToastActivationType ActivationType
        {
            get => _toastContent.ActivationType;
            set => _toastContent.ActivationType = value;
        }

        /// <summary>
        /// Gets or sets the timestamp the toast should display.
        /// </summary>
        public DateTimeOffset? DisplayTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the ID of an existing toast in the Notification Center that this toast
        /// should replace when it's posted.
        /// </summary>
        public string HintToastId { get; set; }

        /// <summary>
        /// Gets a dictionary that will be added to edit any element that cannot be represented by the sdk.
        /// </summary>
        public IDictionary<string, string> AdditionalProperties { get; }

        /// <summary>
        /// Gets the XML string representation of this object.
        /// </summary>
        /// <returns>XML string representing this object.</returns>
        public string GetContent()
        {
            // Reloading replaces the previous document, so GetContent can be called repeatedly.
            _document.LoadXml(_toastContent.GetContent());
            
            SetSubNode(_document);
            // Converts to UTC and writes a fixed +00:00 offset, e.g. 14:30 local at UTC+2 becomes
            // 12:30:00+00:00.
            var value = DisplayTimestamp?.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'+00:00'");
            // Requires a toast root element; if none was found, _toastElement is null and this
            // throws.
            if (value != null)
            {
                _toastElement.SetAttribute("DisplayTimestamp", value);
            }

            return _document.GetXml();
        }
    }
}
