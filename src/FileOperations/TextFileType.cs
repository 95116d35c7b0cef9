/*
 * Lists the two text file kinds, TXT and CSV, as enumeration values.
 */
namespace FileOperations
{
    public enum TextFileType
    {
        TXT, CSV
    }
}
