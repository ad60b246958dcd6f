// Stand-in for ExcelDataReader.DataSet's AsDataSet() (not served) and for the older `Excel` namespace
// of ExcelDataReader, both over the served ExcelDataReader 3.6.0.
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace ExcelDataReader {
    static class CodePages {
        // ExcelDataReader asks for code page 1252 even for .xlsx; .NET serves it only once the
        // code pages are registered, which this does as the stand-in loads.
        [ModuleInitializer]
        internal static void Register() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }

    public static class ExcelDataReaderExtensions {
        // One table a sheet; columns as many as the widest row, rows as read.
        public static DataSet AsDataSet(this IExcelDataReader reader) {
            DataSet set = new DataSet();
            do {
                DataTable table = new DataTable(reader.Name);
                while (reader.Read()) {
                    while (table.Columns.Count < reader.FieldCount) table.Columns.Add(null, typeof(object));
                    object[] row = new object[reader.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = reader.GetValue(i);
                    table.Rows.Add(row);
                }
                set.Tables.Add(table);
            } while (reader.NextResult());
            return set;
        }
    }
}

namespace Excel {
    public interface IExcelDataReader : System.IDisposable {
        DataSet AsDataSet();
    }

    public static class ExcelReaderFactory {
        public static IExcelDataReader CreateOpenXmlReader(Stream stream) =>
            new Reader(ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(stream));

        class Reader(ExcelDataReader.IExcelDataReader reader) : IExcelDataReader {
            public DataSet AsDataSet() => ExcelDataReader.ExcelDataReaderExtensions.AsDataSet(reader);
            public void Dispose() => reader.Dispose();
        }
    }
}
