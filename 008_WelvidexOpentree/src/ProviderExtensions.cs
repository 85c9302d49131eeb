/*
 * Transaction contracts: providers that commit or roll back, and a register collecting them with
 * its own Commit and Rollback.
 */
namespace Welvidex.Opentree
{
    using System.Threading.Tasks;

    public interface ITransactionProvider
    {
        Task Commit();

        Task Rollback();
    }

    public interface ITransactionRegister
    {
        void AddProvider(ITransactionProvider provider);

        Task Commit();

        Task Rollback();
    }
}
