/*
 * Routes the ToolTip of a ribbon split button to its PART_HeaderButton template part once that
 * part exists, and falls back to the control's own tooltip otherwise. Because the property hides
 * the base one rather than overriding it, only code holding a GrRibbonSplitButton reference goes
 * through this redirect.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace AlveRo.Gui
{
    public class GrRibbonSplitButton : System.Windows.Controls.Ribbon.RibbonSplitButton
    {
        public new object ToolTip
        {
            get
            {
                ButtonBase buttonBase = (ButtonBase)GetTemplateChild("PART_HeaderButton");
                if(buttonBase != null && buttonBase.ToolTip != null)
                    return buttonBase.ToolTip;
                else
                    return base.ToolTip;
            }
            set
            {
                ButtonBase buttonBase = (ButtonBase)GetTemplateChild("PART_HeaderButton");
                if(buttonBase != null)
                    buttonBase.ToolTip = value;
                else
                    base.ToolTip = value;
            }
        }
    }
}
