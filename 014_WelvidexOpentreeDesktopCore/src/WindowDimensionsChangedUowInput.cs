namespace Welvidex.Opentree.Desktop.Core
{
    using System;
    using System.Threading;

    /// <summary>Input containing values required to create WindowDimensionsChanged unit of work instance.</summary>
    public class WindowDimensionsChangedUowInput
    {
        /// <summary>An instance of data required to create WindowDimensionsChanged unit of work.</summary>
        /// <param name="windowWidth">Current Window Width</param>
        /// <param name="windowHeight">Current Window Height</param>
        /// <param name="connection">Service connectivity information that will be utilised during the unit of work.</param>
        /// <param name="cancellationToken">Token with which to request cancellation.</param>
        public WindowDimensionsChangedUowInput(double windowWidth, double windowHeight, IClusterModel connection, CancellationToken cancellationToken)
        {
            // Any double is accepted, including zero, negative values and NaN.
            this.WindowWidth = windowWidth;
            this.WindowHeight = windowHeight;
            // Connection is required because the unit of work resolves its service address through
            // it.
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // A default token means the request cannot be cancelled.
            this.CancellationToken = cancellationToken;
        }

        /// <summary>Gets current Window width.</summary>
        public double WindowWidth { get; }
        /// <summary>Gets current Window height.</summary>
        public double WindowHeight { get; }
        /// <summary>Gets service connectivity information that will be utilised during the unit of work.</summary>
        public IClusterModel Connection { get; }
        /// <summary>Gets token with which to request cancellation.</summary>
        public CancellationToken CancellationToken { get; }
    }
}
