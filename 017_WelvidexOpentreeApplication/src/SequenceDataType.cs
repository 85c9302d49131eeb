/*
 * Sequence value types: None is 0, integer is 1, string is 2.
 */
namespace Welvidex.Opentree.Application
{
    public enum SequenceDataType
    {
        None = 0,
        SequenceInteger = 1,
        SequenceString = 2
    }
}
