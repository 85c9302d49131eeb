using Welvidex.Bim.Tools.Managed;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls.Ribbon;


namespace AlveRo.Gui
{
    /// <summary>
    /// An helper class for easier control manipulation.
    /// </summary>
    public class ControlManager
    {

        #region Export UI

        /// <summary>
        /// Method used to update all the controls on a particular visual.
        /// </summary>
        /// <param name="visual">Target visual to be updated</param>
        /// <param name="managerId">The Id of the manager that will translate all the string resource (UI_COMMON, WPF_Dialogs ect...)</param>
        public static void UpdateVisual(System.Windows.Media.Visual visual , long managerId)
        {
            // A null visual is ignored. Translation runs before the unit refresh, so unit controls
            // update after their labels are set.
            if (visual != null)
            {
                // Setup manager
                var manager = new ControlManager(managerId);
                // Update control translations
                manager.TranslateVisual(visual);
                UpdateUnits(visual);
            }
        }

        /// <summary>
        /// Method used to update all the controls on a particular visual.
        /// </summary>
        /// <param name="visual">Target visual to be updated</param>
        /// <param name="translatorId">The Id of the manager that will translate all the string resource (UI_COMMON, WPF_Dialogs ect...)</param>
        public static void TranslateVisual(System.Windows.Media.Visual visual, long translatorId)
        {
            // Same as UpdateVisual, but leaves UnitControl and ComboUnitControl values untouched.
            if (visual != null)
            {
                // Setup manager
                var manager = new ControlManager(translatorId);
                // Update control translations
                manager.TranslateVisual(visual);
            }
        }

        /// <summary>
        /// Gets the translation automation id from a dependency object.
        /// </summary>
        /// <param name="automationId">The automation id.</param>
        /// <param name="control">The control object.</param>
        /// <returns></returns>
        public static bool GetAutomationId(ref int automationId, System.Windows.DependencyObject control)
        {
            // Get the string
            var temp = System.Windows.Automation.AutomationProperties.GetAutomationId(control);
            // Try to convert the string to an int
            return !string.IsNullOrEmpty(temp) && int.TryParse(temp.Substring(1), out automationId);
        }

        /// <summary>
        /// Gets the translator id from a dependency object.
        /// </summary>
        /// <param name="translatorId">The translator id.</param>
        /// <param name="control">The control object.</param>
        /// <returns></returns>
        public static bool GetTranslatorId(ref long translatorId, System.Windows.DependencyObject control)
        {
            // Get the string
            var temp = System.Windows.Automation.AutomationProperties.GetItemType(control);
            // Try to convert the string to an int
            return !string.IsNullOrEmpty(temp) && long.TryParse(temp, out translatorId);
        }

        /// <summary>
        /// Enables/Disables super tool tips for a specific translation manager.
        /// </summary>
        /// <param name="managerId">The manager id.</param>
        /// <param name="bEnable">if set to <c>true</c> [b enable].</param>
        public static void EnableSuperToolTips(long managerId, bool bEnable)
        {
            // Enabling an id twice or disabling an id that is not present changes nothing, so the
            // list never holds duplicates. The list is static, so the setting applies to every
            // ControlManager that uses that id.
            if ( sttEnabledManagers == null )
                sttEnabledManagers = new List<long>();

            if (sttEnabledManagers.Contains(managerId) && !bEnable)
                sttEnabledManagers.Remove(managerId);

            if (!sttEnabledManagers.Contains(managerId) && bEnable)
                sttEnabledManagers.Add(managerId);
        }

        #endregion


        #region Private

        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        /// <param name="id">The translator identifier.</param>
        private ControlManager(long id)
        {
            // Default translator for any control whose item type names no translator of its own.
            this.id = id;
        }

        /// <summary>
        /// Gets the className translator instance.
        /// </summary>
        /// <returns></returns>
        private StringTranslatorCs GetTranslator(long translatorId)
        {
            // Check cache for invalid entries
            if (!translators.ContainsKey(translatorId))
            {
                // Get the manager
                var manager = StringTranslatorCs.GetInstance(translatorId);
                // Sanity check
                if (manager == null)
                    return null;
                // Save to cache
                translators.Add(translatorId, manager);
            }
            // Return desired translator
            return translators[translatorId];
        }

        /// <summary>
        /// Wrapper method to translate a visual
        /// </summary>
        /// <param name="dependencyObject">The dependency object with visual elements.</param>
        private void TranslateVisual(System.Windows.DependencyObject dependencyObject)
        {
            // Parse the objects of the dependency object
            DependencyObjectParser.Parse(dependencyObject, TranslatorDelegate);
        }

        /// <summary>
        /// The delegate called at the end of the translation
        /// </summary>
        /// <param name="dependencyObject">The dependency object with visual elements.</param>
        private void TranslatorDelegate(System.Windows.DependencyObject dependencyObject)
        {
            // Translate control
            TranslateControl(dependencyObject);
            // Transalte tool tip if available
            TranslateControlToolTip(dependencyObject);
        }

        /// <summary>
        /// Sets the user visible text for all the available controls
        /// </summary>
        /// <param name="dependencyObject">The dependency object with visual elements.</param>
        private void TranslateControl(System.Windows.DependencyObject dependencyObject)
        {
            // Sanity checks
            if (dependencyObject == null)
                return;

            // Order matters: subclasses must be tested before their bases. Ribbon buttons derive
            // from ContentControl and a ribbon menu button from ItemsControl, so they must come
            // before the HeaderedItemsControl and ContentControl branches or they would get
            // Content/Header set instead of Label.
            if (dependencyObject is TextBlock)
                TranslateTextBlock(dependencyObject as TextBlock);
            else if (dependencyObject is Run)
                TranslateRun(dependencyObject as Run);
            else if (dependencyObject is HeaderedContentControl)
                TranslateHeaderedContentControl(dependencyObject as HeaderedContentControl);
            else if (dependencyObject is RibbonButton || dependencyObject is RibbonToggleButton || dependencyObject is RibbonMenuButton)
                TranslateRibbonButton(dependencyObject as Visual);
            else if (dependencyObject is HeaderedItemsControl)
                TranslateHeaderedItemsControl(dependencyObject as HeaderedItemsControl);
            else if (dependencyObject is ContentControl)
                TranslateContentControl(dependencyObject as ContentControl);
            else if (dependencyObject is DataGridColumn)
                TranslateDataGridColumn(dependencyObject as DataGridColumn);
        }

        /// <summary>
        /// Sets the content for a text block.
        /// </summary>
        /// <param name="textBlock">The text block.</param>
        private void TranslateTextBlock(System.Windows.Controls.TextBlock textBlock)
        {
            // Sanity check
            if (textBlock == null)
                return;
            // Translate and set the text
            string newText;
            // A missing or blank translation leaves the existing text in place.
            if (TryGetTranslation(textBlock, out newText))
                textBlock.Text = newText;
        }

        /// <summary>
        /// Sets the content for the run text block.
        /// </summary>
        /// <param name="run">The run.</param>
        private void TranslateRun(System.Windows.Documents.Run run)
        {
            // Sanity checks
            if (run == null)
                return;
            // Translate and set the text
            string newText;
            if (TryGetTranslation(run, out newText))
                run.Text = newText;
        }

        /// <summary>
        /// Sets the content for a header content control.
        /// </summary>
        /// <param name="headeredContentControl">The content control.</param>
        private void TranslateHeaderedContentControl(System.Windows.Controls.HeaderedContentControl headeredContentControl)
        {
            // Sanity check
            if (headeredContentControl == null || headeredContentControl.Header is System.Windows.DependencyObject)
                return;
            // Translate and set the control header
            string newHeader;
            // The guard above skips headers that are elements, so only plain text or empty headers
            // are replaced.
            if (TryGetTranslation(headeredContentControl, out newHeader))
                headeredContentControl.Header = newHeader;
        }

        /// <summary>
        /// Sets the content for a headered items control.
        /// </summary>
        /// <param name="headeredItemsControl">The headered items control.</param>
        private void TranslateHeaderedItemsControl(System.Windows.Controls.HeaderedItemsControl headeredItemsControl)
        {
            // Sanity check
            if (headeredItemsControl == null)
                return;

            // Special handling for ribbon groups
            if (headeredItemsControl is GrRibbonGroup)
            {
                // Get the ribbon header
                TextBlock ribbonHeader = ((GrRibbonGroup)headeredItemsControl).GetRibbonHeader();
                // A ribbon group with its own header text block is translated through that block,
                // and the Header property is left alone.
                if (ribbonHeader != null)
                {
                    // Returns here so the group's Header is not also overwritten with a string.
                    TranslateTextBlock(ribbonHeader);
                    return;
                }
            }

            // Translate and set the control header
            if (!(headeredItemsControl.Header is System.Windows.DependencyObject))
            {
                string newHeader;
                // Headers that are elements are kept, so only plain headers are replaced.
                if (TryGetTranslation(headeredItemsControl, out newHeader))
                    headeredItemsControl.Header = newHeader;
            }
        }

        /// <summary>
        /// Sets the content for ribbon button.
        /// </summary>
        /// <param name="control">The ribbon button control.</param>
        private void TranslateRibbonButton(Visual control)
        {
            // Repeats the type filter so a direct call with another visual does nothing.
            if (control == null || !(control is RibbonButton) && !(control is RibbonToggleButton) && !(control is RibbonMenuButton))
                return;

            string newLabel;
            if (TryGetTranslation(control, out newLabel))
            {
                if (control is RibbonButton)
                    (control as RibbonButton).Label = newLabel;
                else if (control is RibbonToggleButton)
                    (control as RibbonToggleButton).Label = newLabel;
                else if (control is RibbonMenuButton)
                    (control as RibbonMenuButton).Label = newLabel;
            }
        }

        /// <summary>
        /// Sets the content for a content control.
        /// </summary>
        /// <param name="contentControl">The content control.</param>
        private void TranslateContentControl(ContentControl contentControl)
        {
            // Sanity check
            if (contentControl == null)
                return;

            // Element content is never replaced by a string, so nested controls survive. A window
            // with element content still gets its title translated.
            if (contentControl.Content is DependencyObject)
            {
                if (contentControl is Window)
                    TranslateWindowTitle(contentControl as Window);
                return;
            }
            // Translate and set the control header
            string newContent;
            if (TryGetTranslation(contentControl, out newContent))
                contentControl.Content = newContent;
        }

        /// <summary>
        /// Sets the content for a data grid column.
        /// </summary>
        /// <param name="dataGridColumn">The data grid column.</param>
        private void TranslateDataGridColumn(DataGridColumn dataGridColumn)
        {
            // Sanity check
            if (dataGridColumn == null || dataGridColumn.Header is System.Windows.DependencyObject)
                return;
            // Translate and set the control header
            string newHeader;
            // Column headers are not in the visual tree as this column object, so they are handled
            // here by their own type.
            if (TryGetTranslation(dataGridColumn, out newHeader))
                dataGridColumn.Header = newHeader;
        }

        /// <summary>
        /// Sets the control tool tip.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        private void TranslateControlToolTip(System.Windows.DependencyObject dependencyObject)
        {
            // Sanity checks
            System.Windows.FrameworkElement frameworkElement = dependencyObject as System.Windows.FrameworkElement;
            // Only framework elements carry a ToolTip property; content elements such as Run get
            // no tooltip.
            if (frameworkElement == null)
                return;

            // if not supposed to show supper tooltips, just add the tooltip if exists
            if (!sttEnabledManagers.Contains(id))
            {
                string tooltip;
                // With rich tooltips off for this manager, the plain TOOLTIP entry is set as a
                // string regardless of length.
                if (TryGetTranslation(frameworkElement, out tooltip, TranslationTypeCs.eTooltips))
                    frameworkElement.ToolTip = tooltip;
                return;
            }

            // Translate control tool tip
            string translatedText;
            Object wpfTooltip = null;
            // if we have the Supper Tooltip supported, just try if there is a Supper Tooltip version
            if ( TryGetTranslation(frameworkElement, out translatedText, TranslationTypeCs.eSuperTooltips ))
            {
                // The rich tooltip uses the control's own translator when its item type names one,
                // else this manager's id. The long is narrowed to int for SuperTooltip.
                long managerId = 0;

                // Try to get the manager instance from the Automation Id
                if (!GetTranslatorId(ref managerId, frameworkElement))
                    managerId = this.id;

                // A dedicated SUPERTOOLTIP entry takes precedence over the plain tooltip.
                wpfTooltip = new SuperTooltip((int)managerId, translatedText);
            }

            // otherwise just get the tooltip version and, if larger then, we make it a Supper Tooltip
            if ( wpfTooltip == null )
            { 
                // Get the old tooltip version
                if (TryGetTranslation(frameworkElement, out translatedText, TranslationTypeCs.eTooltips))
                {
                    // if it is a large tooltip convert it to a Supper Tooltip
                    if (translatedText.Length > 100)
                    {
                        long managerId = 0;

                        // Try to get the manager instance from the Automation Id
                        if (!GetTranslatorId(ref managerId, frameworkElement))
                            managerId = this.id;

                        // Plain tooltips longer than 100 characters are shown as rich tooltips;
                        // 100 or fewer stay plain strings.
                        wpfTooltip = new SuperTooltip((int)managerId, translatedText);
                    }
                    else
                    {
                        // just set it at the string WPF tooltip
                        wpfTooltip = translatedText;
                    }
                }
            }

            // Finally Set the WPF Control string
            if ( wpfTooltip != null )
                SetControlToolTip(dependencyObject, wpfTooltip);
        }

        /// <summary>
        /// Sets the tool tip for a certain control.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="tooltip">The tooltip text.</param>
        private void SetControlToolTip(System.Windows.DependencyObject dependencyObject, object tooltip)
        {
            // Sanity check
            if (dependencyObject == null)
                return;


            // The ribbon split button gets its tool tip through its own ToolTip property.
            if (dependencyObject.GetType() == typeof(GrRibbonSplitButton))
            {
                ((GrRibbonSplitButton)dependencyObject).ToolTip = tooltip;
            }
            else if (dependencyObject is System.Windows.FrameworkElement)
            {
                // The split button branch above matches the exact type only, so subclasses take
                // this general path.
                System.Windows.FrameworkElement control = dependencyObject as System.Windows.FrameworkElement;
                // Sanity check
                if (control == null)
                    return;
                // Set the control tool tip
                control.ToolTip = tooltip;
            }

            // Extend the show duration of the tool tip
            System.Windows.Controls.ToolTipService.SetShowDuration(dependencyObject, 100000); // default is 5000
        }

        /// <summary>
        /// Sets the control window title.
        /// </summary>
        /// <param name="window">Target window.</param>
        private void TranslateWindowTitle(System.Windows.Window window)
        {
            // Sanity check
            if (window == null)
                return;

            string newTitle;
            if (TryGetTranslation(window, out newTitle))
                window.Title = newTitle;
        }

        /// <summary>
        /// Gets the translation automation id from the source.
        /// </summary>
        /// <param name="control">The dependency source.</param>
        /// <param name="translatedText">The text if method returns true, or empty string if it fails.</param>
        /// <param name="type">The translation type.</param>
        /// <returns></returns>
        private bool TryGetTranslation(System.Windows.DependencyObject control, out string translatedText, TranslationTypeCs type = TranslationTypeCs.eStrings)
        {
            // Default response
            translatedText = string.Empty;
            // Sanity check
            if (control == null)
                return false;
            // Try to get the automation id
            int automationId = 0;
            // Controls without a numeric automation id are never translated, so untagged controls
            // keep their design-time text.
            if (!GetAutomationId(ref automationId, control))
                return false;
            // Get the translator manager id
            long managerId = 0;
            // Lookup order: the translator named by the control's item type, then this manager's
            // default. If both are unavailable the text is left as it is.
            StringTranslatorCs translator = null;
            // Try to get the manager instance from the Automation Id
            if (GetTranslatorId(ref managerId, control))
                translator = GetTranslator(managerId);
            // And if the translator is unavailable that means it doesn't exist - use the default one
            if (translator == null)
                translator = GetTranslator(this.id);
            // Get the translated text from the cache
            if (translator == null)
                return false;

            // Translate
            translator.TranslateString(automationId, ref translatedText, type);

            // return
            return !string.IsNullOrWhiteSpace(translatedText);
        }

        /// <summary>
        /// Iterates through a visual to find and update all the UnitControls.
        /// </summary>
        /// <param name="visual">The target visual.</param>
        public static  void UpdateUnits(System.Windows.DependencyObject visual)
        {
            // Get children count
            if (visual == null)
                return;
            // Walks the visual tree depth-first. A control that is both a UnitControl and a
            // ComboUnitControl would be updated twice, since the two checks are independent.
            var childrenCount = VisualTreeHelper.GetChildrenCount(visual);
            for (var i = 0; i <= childrenCount - 1; i++)
            {
                var childVisual = VisualTreeHelper.GetChild(visual, i) as Visual;
                // Sanity check
                if (childVisual == null)
                    continue;
                if (childVisual is UnitControl)
                    (childVisual as UnitControl).Update();
                if (childVisual is ComboUnitControl)
                    (childVisual as ComboUnitControl).Update();

                // Check children
                if (VisualTreeHelper.GetChildrenCount(childVisual) > 0)
                    UpdateUnits(childVisual);
            }
        }
        #endregion

        #region Variables
        private long id = 0;
        private Dictionary<long, StringTranslatorCs> translators = new Dictionary<long, StringTranslatorCs>();

        /// <summary>
        /// gets the List of Managers that requested SuperTooltips, useful only for old projects
        /// </summary>
        static private List<long> sttEnabledManagers = new List<long>();

        #endregion

    }

}
