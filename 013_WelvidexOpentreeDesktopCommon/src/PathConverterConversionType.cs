namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Which part of a path PathConverter gives; FullPath resolves the whole path.
    /// </summary>
    public enum PathConverterConversionType
    {
        FullPath,
        Filename,
        FilenameWithoutExtension,
        DirectoryName,
        Extension
    }
}
