using System;
using System.Threading;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop.Common
{
    // https://stackoverflow.com/a/17774198
    public static class DispatcherUtil
    {
        public static Dispatcher CreateDispatcher()
        {
            using (var startedEvent = new ManualResetEventSlim()) // this ensures the thread continues to start up before proceeding.
            {
                // The thread gets its dispatcher the first time it touches CurrentDispatcher, and
                // the queued Set runs only after Dispatcher.Run starts pumping.
                var thread = new Thread(_ =>
                {
                    // Creating the requisite Dispatcher will associate
                    // this Thread object with this Dispatcher's Thread
                    Dispatcher.CurrentDispatcher.BeginInvoke(new Action(startedEvent.Set));
                    Dispatcher.Run(); // Runs the message loop of this thread.
                });
                thread.SetApartmentState(ApartmentState.STA);
                // As a background thread, this message loop does not keep the process alive on
                // exit.
                thread.IsBackground = true;
                thread.Start();
                // This waits until the loop is running, so FromThread finds a dispatcher and the
                // returned one is already processing work.
                startedEvent.Wait();
                return Dispatcher.FromThread(thread);
            }
        }
    }
}
