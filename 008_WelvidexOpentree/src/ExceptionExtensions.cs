using System;

namespace Welvidex.Opentree
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Deeply navigate through <see cref="AggregateException" /> to find it's deepest inner exception.
        /// This was written to solve nasty report errors.
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static Exception Unwrap(this AggregateException ex)
        {
            // A null input returns null instead of throwing, which makes the method usable on an
            // optional exception.
            if (ex == null)
            {
                return null;
            }

            Exception current = ex;
            // Only the first InnerException is followed. For an AggregateException that holds
            // several exceptions, the siblings of that first one are ignored.
            while (current != null)
            {
                if (current is AggregateException)
                {
                    current = current.InnerException;
                    continue;
                }

                return current;
            }

            // The loop only ends here when an AggregateException has no inner exception. The
            // result is then always null, because current is null at this point.
            return current ?? ex;
        }
    }
}
