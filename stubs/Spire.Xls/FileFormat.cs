// Stand-in for Spire.Xls, which no package registry here serves: only the FileFormat enum that
// TwinfieldFileService names. The workbook itself is written as xlsx through ClosedXML.
namespace Spire.Xls
{
    public enum FileFormat
    {
    }
}
