namespace Welvidex.Opentree.Desktop.Common
{
    public interface ISetupCoreUIDispatcher
    {
        /// <summary>
        /// Makes the calling thread's dispatcher the UI dispatcher.
        /// </summary>
        void Setup();
    }
}
