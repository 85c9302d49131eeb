/*
 * Messages for showing and leaving fullscreen: the open message carries non-null content to
 * display, while the close message carries nothing.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl
{
    using System;

    public class CloseFullscreenMessage
    {
    }

    public class OpenFullscreenMessage
    {
        public IDisplayFullscreenViewModel FullscreenContent { get; }
        public OpenFullscreenMessage(IDisplayFullscreenViewModel fullscreenContent)
        {
            FullscreenContent = fullscreenContent ?? throw new ArgumentNullException(nameof(fullscreenContent));
        }
    }
}
