/*
 * Transaction provider that collects transactional commands during a scope. On Commit or Rollback
 * it awaits each command's matching method in turn, in the order the commands were added, then
 * empties the list. The base constructor registers the instance with the aggregate service's
 * transaction register.
 */
using Autofac.Extras.Bootstrap;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Welvidex.Opentree
{
    [IocType(InstanceScope = InstanceScope.Hierarchical)]
    internal class GenericCommandTransactionProvider : TransactionProvider, IGenericCommandTransactionProvider
    {
        private IGenericCommandTransactionProviderAggregateService _ioc;
        private IList<ITransactionalCommand> _commands;

        internal GenericCommandTransactionProvider(IGenericCommandTransactionProviderAggregateService ioc)
            : base (ioc.TransactionRegister)
        {
            _ioc = ioc;
            _commands = new List<ITransactionalCommand>();
        }

        public void AddGenericTransactionalCommand(ITransactionalCommand command)
        {
            _commands.Add(command);
        }

        public override async Task Commit()
        {
            // Iterates a snapshot, so the list can change while a command is awaited; if a command
            // throws, the loop stops and the list is not cleared.
            foreach (var command in _commands.ToList())
            {
                await command.Commit();
            }

            _commands.Clear();
        }

        public override async Task Rollback()
        {
            foreach (var command in _commands.ToList())
            {
                await command.Rollback();
            }

            _commands.Clear();
        }
    }
}
