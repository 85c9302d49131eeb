/*
 * Shows a ribbon group's header text in a TextBlock and calls back whenever that text changes. It
 * can also switch on an optional button found in the header's stack panel, which is made visible
 * only when a click handler is supplied.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Automation;
using System;
using System.ComponentModel;

namespace AlveRo.Gui
{
    /// <summary>
    /// Interaction logic for GrRibbonGroupHeader.xaml
    /// </summary>
    public partial class GrRibbonGroupHeader : UserControl
    {
        DependencyPropertyDescriptor dp = DependencyPropertyDescriptor.FromProperty(TextBlock.TextProperty, typeof(TextBlock));

        /// <summary>
        /// Class constructor.
        /// </summary>
        public GrRibbonGroupHeader(string headerText, Action textUpdatedCallback)
        {
            InitializeComponent();

            hText.Text = headerText;

            // Subscribed after the initial text is set, so the callback fires only for later
            // changes.
            dp.AddValueChanged(hText, (sender, e) =>
            {
                textUpdatedCallback();
            });
        }

        /// <summary>
        /// Copy the specified RibbonGroup's properties to this group header.
        /// </summary>
        public void CopyProperties(RibbonGroup rg)
        {
            if (rg == null)
                return;
            // Copying the group's automation id and item type onto the text block lets UI
            // automation find the header under the group's identifiers.
            var autoID = AutomationProperties.GetAutomationId(rg);
            var itemType = AutomationProperties.GetItemType(rg);
            AutomationProperties.SetAutomationId(hText, autoID);
            AutomationProperties.SetItemType(hText, itemType);
        }

        public void SetButtonProperties(string buttonName, RoutedEventHandler buttonClickEvent)
        {
            var b = GetButton();
            if (b == null)
                return;
            // Each call with a handler adds another Click subscription and makes the button
            // visible; a null handler leaves visibility unchanged.
            if (buttonClickEvent != null)
            {
                b.Click += buttonClickEvent;
                b.Visibility = System.Windows.Visibility.Visible;
            }
            if (!string.IsNullOrEmpty(buttonName))
                b.Name = buttonName;
        }

        private Button GetButton()
        {
            foreach (var child in hStack.Children)
            {
                // Exact type comparison means a Button subclass is not found; the first plain
                // Button wins.
                if (child.GetType() == typeof(Button))
                    return (Button)child;
            }
            return null;
        }

        public bool ButtonVisible()
        {
            var b = GetButton();
            if (b == null)
                return false;
            return (b.Visibility == Visibility.Visible);
        }
    }
}
