/*
 * One-argument command contracts: the type chosen per call, or fixed by the interface.
 */
namespace Welvidex.Opentree.Patterns
{
    using System.Threading.Tasks;

    public interface ICommandWithParameter
    {
        Task Execute<T>(T parameter);
    }
    public interface ICommandWithParameter<T>
    {
        Task Execute(T parameter);
    }
}
