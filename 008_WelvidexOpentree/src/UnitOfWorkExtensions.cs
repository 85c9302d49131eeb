/*
 * Runs a unit of work held in an owned wrapper, then disposes the wrapper, with one overload for
 * work without a result and one for work that returns a value.
 */
using Autofac.Extras.Bootstrap;
using System.Threading.Tasks;

namespace Welvidex.Opentree
{
    public static class UnitOfWorkExtensions
    {
        public static async Task Run(this IOwned<IUnitOfWork> ownedUow)
        {
            // Because the method is async, disposal waits until Run's task finishes, and it also
            // happens when that task throws.
            using (ownedUow)
            {
                await ownedUow.Value.Run();
            }
        }

        public static async Task<TReturnType> Run<TReturnType>(this IOwned<IUnitOfWork<TReturnType>> ownedUow)
        {
            using (ownedUow)
            {
                var result = await ownedUow.Value.Run();
                return result;
            }
        }
    }
}
