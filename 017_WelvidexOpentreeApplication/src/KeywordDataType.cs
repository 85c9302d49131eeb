/*
 * Keyword data types; None is -1, so the default value 0 means String.
 */
namespace Welvidex.Opentree.Application
{
    public enum KeywordDataType
    {
        None = -1,
        String = 0,
        Date = 1,
        Boolean = 2,
        Exif = 3,
        Integer = 4
    }
}
