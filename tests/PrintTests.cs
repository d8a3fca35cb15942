/*
 * Checks that printing the list view spans several pages and stops. It stores 65 readings, lists
 * them, then calls the print document's page handler once per page on a bitmap-backed surface. It
 * then checks that the page count matches the rows that fit on each page.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DalnoLio.Tests
{
    public class PrintTests : FormTest
    {
        [Fact]
        public void PrintingTheListGoesOnPageAfterPageAndEnds()
        {
            AddUser("Boris", "1", "Male");
            for (int i = 0; i < 65; i++)
            {
                AddReading("Boris", "Glucose", "Before Meal", DateTime.Today.AddDays(-1).AddMinutes(i), 80 + i);
            }
            Start();
            Click("btnList");
            Click("btnSubmit");
            PrintDocument document = Field<PrintDocument>("printDocument1");
            // OnPrintPage is protected, so reflection is used to raise PrintPage without a printer
            // or print dialog.
            MethodInfo onPrintPage = typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance);
            Rectangle margins = new Rectangle(100, 100, 627, 969);
            int pages = 0;
            PrintPageEventArgs page;
            using (Bitmap paper = new Bitmap(827, 1169))
            using (Graphics graphics = Graphics.FromImage(paper))
            {
                do
                {
                    page = new PrintPageEventArgs(graphics, margins, new Rectangle(0, 0, 827, 1169), new PageSettings());
                    onPrintPage.Invoke(document, new object[] { page });
                    pages++;
                    // After each page, more pages are expected only while the form's cnt field is
                    // still below the grid's row count.
                    Assert.Equal(Field<int>("cnt") < Grid.RowCount, page.HasMorePages);
                }
                while (page.HasMorePages && pages < 20);
            }

            // Ceiling division. For example, with rows 22 pixels high: (969-100)/22+1 = 40 rows
            // per page, so (65+39)/40 = 2 pages.
            int rowsPerPage = (margins.Height - 100) / Grid.Rows[0].Height + 1;
            Assert.Equal(65, Grid.RowCount);
            Assert.Equal(65, Field<int>("cnt"));
            Assert.Equal((65 + rowsPerPage - 1) / rowsPerPage, pages);
            Assert.True(pages > 1);
        }
    }
}
