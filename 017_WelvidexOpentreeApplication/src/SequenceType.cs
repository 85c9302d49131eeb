/*
 * Distinguishes major from minor sequences; major is zero.
 */
namespace Welvidex.Opentree.Application
{
    public enum SequenceType
    {
        MajorSequence,
        MinorSequence
    }
}
