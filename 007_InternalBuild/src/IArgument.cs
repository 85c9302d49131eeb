/*
 * Contract for a command-line argument: its definition fields, its parsed value and a read-only
 * lookup key.
 */
namespace Internal.Build
{
    public interface IArgument
    {
        string DefaultValue { get; set; }
        string ActualValue { get; set; }
        string ArgumentName { get; set; }
        string CollectionKey { get; }
        string Description { get; set; }
        bool IsBoolean { get; set; }
        bool Optional { get; set; }
    }
}
