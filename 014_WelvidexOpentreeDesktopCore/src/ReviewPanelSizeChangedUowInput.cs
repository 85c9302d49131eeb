/*
 * Immutable arguments for ReviewPanelSizeChangedUow, mirroring the panel-size input: panel index,
 * desired width, connection and cancellation token.
 */
using System;
using System.Threading;

using Welvidex.Opentree.Application;

using IocType = Autofac.Extras.Bootstrap.IocTypeAttribute;

namespace Welvidex.Opentree.Desktop.Core
{
    public class ReviewPanelSizeChangedUowInput
    {
        #region Properties

        public int PanelIndex { get; }

        public int DesiredWidth { get; }

        public IClusterModel Connection { get; }


        public CancellationToken CancellationToken { get; }

        #endregion Properties

        #region Constructor(s)

        public ReviewPanelSizeChangedUowInput(int panelIndex, int desiredWidth, IClusterModel connection, CancellationToken cancellationToken)
        {
            // Index and width are stored without range checks, so any int, including negatives,
            // reaches the server. Only a null connection throws.
            this.PanelIndex = panelIndex;
            this.DesiredWidth = desiredWidth;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        #endregion Constructor(s)
    }
}
