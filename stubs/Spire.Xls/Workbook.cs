// Stand-in for Spire.XLS, which no package registry here serves. It holds only what the program's
// Excel export calls and hands the work on to EPPlus, which writes a real .xlsx workbook.
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using OfficeOpenXml;

namespace Spire.Xls
{
    public enum ExcelVersion
    {
        Version2016
    }

    public class Workbook
    {
        private readonly ExcelPackage package = new ExcelPackage();

        public Workbook()
        {
            Worksheets = new List<Worksheet> { new Worksheet(package.Workbook.Worksheets.Add("Sheet1")) };
        }

        public IList<Worksheet> Worksheets { get; private set; }

        /// <summary>
        /// Writes the workbook as Office Open XML, the format of every version named here.
        /// </summary>
        public void SaveToFile(string fileName, ExcelVersion version)
        {
            package.SaveAs(new FileInfo(fileName));
        }
    }

    public class Worksheet
    {
        private readonly ExcelWorksheet sheet;

        internal Worksheet(ExcelWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public string Name
        {
            get { return sheet.Name; }
            set { sheet.Name = value; }
        }

        public Color TabColor
        {
            get { return sheet.TabColor; }
            set { sheet.TabColor = value; }
        }

        /// <summary>
        /// Writes the table from the given one-based row and column, with a header row when asked.
        /// </summary>
        public void InsertDataTable(DataTable dataTable, bool columnHeaders, int firstRow, int firstColumn)
        {
            sheet.Cells[firstRow, firstColumn].LoadFromDataTable(dataTable, columnHeaders);
        }
    }
}
