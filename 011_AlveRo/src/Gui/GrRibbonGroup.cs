/*
 * A ribbon group that switches its header between its plain string and a GrRibbonGroupHeader built
 * from that string, judged on each size change. CreateHeader builds the richer header once the
 * template part exists. CollapsedWidth and PreviousRibbonTabWidth remember the width at the last
 * collapse and the tab width at that time, so the rich header is held back until the tab grows by
 * more than 10 units.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlveRo.Gui
{
    public class GrRibbonGroup : System.Windows.Controls.Ribbon.RibbonGroup
    {
        /// <summary>
        /// The handler's value at the moment the header is created is passed to the header, so
        /// handlers attached later are not wired to its button.
        /// </summary>
        public event RoutedEventHandler DialogLauncherClick = null;

        private GrRibbonGroupHeader enchantedHeader = null;

        /// <summary>
        /// Width last seen while collapsed. A value of 0 means no limit on showing the rich header.
        /// </summary>
        private double CollapsedWidth = 0;

        private double PreviousRibbonTabWidth = 0;

        public GrRibbonGroup() : base()
        {
            SizeChanged += GrRibbonGroup_SizeChanged;
        }

        /// <summary>
        /// Example: a group collapsed at width 60 records 60. Once expanded, a rich header under 70
        /// wide stays plain and the tab width, say 800, is kept. When the tab later exceeds 810,
        /// the record is cleared. A group wider than its rich header plus 10, or one whose header
        /// button is hidden, shows the rich form whenever it is expanded.
        /// </summary>
        public void GrRibbonGroup_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if(enchantedHeader == null && !CreateHeader()) return;

            if(IsCollapsed)
                CollapsedWidth = ActualWidth;

            double currentRibbonTabWidth = ((FrameworkElement)Parent).ActualWidth;
            if(PreviousRibbonTabWidth != 0 && currentRibbonTabWidth > PreviousRibbonTabWidth + 10)
            {
                CollapsedWidth = 0;
                PreviousRibbonTabWidth = currentRibbonTabWidth;
            }

            bool bnowEnchanted = !IsCollapsed;
            if(!IsCollapsed && CollapsedWidth != 0 && enchantedHeader.ActualWidth < CollapsedWidth + 10)
            {
                PreviousRibbonTabWidth = currentRibbonTabWidth;
                bnowEnchanted = false;
            }

            if(ActualWidth > enchantedHeader.ActualWidth + 10 || !enchantedHeader.ButtonVisible())
                bnowEnchanted = !IsCollapsed;

            if(bnowEnchanted != isNowEnchanted())
            {
                // The plain form uses the header's own text, so text edits carry over between
                // forms.
                Header = bnowEnchanted ? enchantedHeader : (object)enchantedHeader.hText.Text;
            }
        }

        private bool isNowEnchanted()
        {
            var contentPresenter = (ContentPresenter)GetTemplateChild("PART_Header");
            if(contentPresenter == null) return false;
            var headerContent = contentPresenter.Content;
            if((headerContent).GetType() == typeof(GrRibbonGroupHeader)) return true;
            return false;
        }

        private bool CreateHeader()
        {
            var contentPresenter = (ContentPresenter)GetTemplateChild("PART_Header");
            // Returns false when the template part is missing or the header is not a string, so
            // such groups stay plain.
            if(contentPresenter == null || enchantedHeader != null) return false;

            var headerContent = contentPresenter.Content;
            if(enchantedHeader == null && headerContent != null && headerContent.GetType() == typeof(string))
            {
                enchantedHeader = new GrRibbonGroupHeader(headerContent.ToString(), TextUpdated);
                enchantedHeader.SetButtonProperties(Name, DialogLauncherClick);
                enchantedHeader.CopyProperties(this);
            }

            return enchantedHeader != null;
        }

        /// <summary>
        /// Called back by the header so that the plain string shown stays in step with its text.
        /// </summary>
        private void TextUpdated()
        {
            if(!isNowEnchanted() && enchantedHeader != null)
                Header = enchantedHeader.hText.Text;
        }

        public TextBlock GetRibbonHeader()
        {
            if(enchantedHeader != null)
                return enchantedHeader.hText;

            return null;
        }
    }
}
