/*
 * Collects transaction providers and, through the ITransactionRegister interface only, commits or
 * rolls back each one in turn, in the order they registered.
 */
using Autofac.Extras.Bootstrap;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welvidex.Opentree
{
    [IocType(InstanceScope = InstanceScope.Hierarchical)]
    public class TransactionRegister : ITransactionRegister
    {
        private List<ITransactionProvider> _providers;
        public TransactionRegister()
        {
            _providers = new List<ITransactionProvider>();
        }

        public void AddProvider(ITransactionProvider provider)
        {
            _providers.Add(provider);
        }

        async Task ITransactionRegister.Commit()
        {
            // Awaits one provider at a time: if one throws, the rest are skipped and the exception
            // reaches the caller. The list is never emptied, so providers stay registered after a
            // commit.
            foreach (var provider in _providers)
            {
                await provider.Commit();
            }
        }

        async Task ITransactionRegister.Rollback()
        {
            // Each item is used through its interface, so any implementation of
            // ITransactionProvider can be rolled back here.
            foreach (var provider in _providers)
            {
                await provider.Rollback();
            }
        }
    }
}
