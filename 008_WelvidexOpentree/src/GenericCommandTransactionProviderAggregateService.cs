/*
 * Contracts for transactional commands: an aggregate service exposing a transaction register, a
 * provider accepting commands, and commands adding Commit and Rollback to Execute.
 */
namespace Welvidex.Opentree
{
    using Autofac.Extras.Bootstrap;

    [IocAggregateService]
    public interface IGenericCommandTransactionProviderAggregateService
    {
        ITransactionRegister TransactionRegister { get; set; }
    }

    public interface IGenericCommandTransactionProvider
    {
        void AddGenericTransactionalCommand(ITransactionalCommand command);
    }

    public interface ITransactionalCommand : ICommand
    {
        System.Threading.Tasks.Task Commit();

        System.Threading.Tasks.Task Rollback();
    }
}
