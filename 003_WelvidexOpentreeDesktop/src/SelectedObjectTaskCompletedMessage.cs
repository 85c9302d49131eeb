/*
 * Message carrying an ActionInformation instance, which must not be null; it carries nothing else.
 */
using System;

namespace Welvidex.Opentree.Desktop
{
    public class SelectedObjectTaskCompletedMessage
    {
        public ActionInformation ActionInformation { get; }

        public SelectedObjectTaskCompletedMessage(ActionInformation actionInformation)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
        }
    }
}
