/*
 * Wraps one grid column for the column picker tree, with a removable flag and its visible
 * position. The values are copied from the input into settable properties, so the ribbon group can
 * later change the position and the column's width.
 */
using Autofac.Extras.Bootstrap;
using System;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;

namespace Welvidex.Opentree.Desktop
{
    public class ConfigurableColumnViewModelInput
    {
        public ConfigurableColumnViewModelInput(IGridColumnViewModel column, bool isEnabled, int visiblePosition)
        {
            Column = column ?? throw new ArgumentNullException(nameof(column));
            // CurrentViewRibbonGroupViewModel passes false here only for the name column, so the
            // flag marks whether the column can be removed.
            IsEnabled = isEnabled;
            VisiblePosition = visiblePosition;
        }

        public IGridColumnViewModel Column { get; }
        public bool IsEnabled { get; }
        public int VisiblePosition { get; }
    }

    [IocType]
    internal class ConfigurableColumnViewModel : AbstractTreeNodeViewModel, IConfigurableColumnViewModel
    {
        private readonly ConfigurableColumnViewModelInput _input;

        public IGridColumnViewModel Column { get; set; }
        public bool IsEnabled { get; set; }
        public int VisiblePosition { get; set; }

        public ConfigurableColumnViewModel(ConfigurableColumnViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));

            Column = _input.Column;
            IsEnabled = _input.IsEnabled;
            VisiblePosition = _input.VisiblePosition;
            Name = string.Empty;
        }
    }
}
