/*
 * Opens frmMain's other panels and checks what they show: CSV import against stored readings, the
 * user list, a new manual reading, a reset sync panel, help and the window buttons. Two users are
 * stored for every test, and readings fall on one fixed day so that the CSV lines can give its
 * date as text. Import answers the real open-file dialog from a timer, because the dialog is modal
 * and Click returns only after it closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DalnoLio.Tests
{
    public class PanelTests : FormTest
    {
        static readonly DateTime Day = new DateTime(2026, 12, 10);

        public PanelTests()
        {
            AddUser("Boris", "1", "Male");
            AddUser("Anna", "0", "FeMale");
        }

        /// <summary>
        /// Clicks Import Data and answers the file dialog with a CSV file of the given lines.
        /// </summary>
        void Import(params string[] lines)
        {
            string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            File.WriteAllLines(csv, lines);
            OpenFileDialog dialog = Field<OpenFileDialog>("oFD");
            // Waits until Mono's file dialog form is open, then types the CSV path into its
            // private file name box and presses its open button.
            Timer chooser = new Timer { Interval = 50 };
            chooser.Tick += (s, e) =>
            {
                if (Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "DialogForm"))
                {
                    chooser.Stop();
                    ((ComboBox)Private(dialog, "fileNameComboBox")).Text = csv;
                    ((Button)Private(dialog, "openSaveButton")).PerformClick();
                }
            };
            chooser.Start();
            Click("btnImport");
            // By now the dialog has closed and the import has run, so the file can go.
            File.Delete(csv);
        }

        static object Private(object owner, string field)
        {
            // fileNameComboBox and openSaveButton are private fields of Mono's FileDialog.
            return typeof(FileDialog).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void CsvCheckListsTheReadingsNotStoredYet()
        {
            AddReading("Boris", "Glucose", "Before Meal", Day.AddHours(8), 90);
            Start();

            // Of the four lines after the header, the first matches the stored 08:00 glucose
            // reading and the blank one gives no row, so the two marked new are listed.
            Import("Category,Data,Date,Time,Type,Remark",
                "Glucose,90,10/12/2026,08:00,Meter,stored",
                "BP,120-80,10/12/2026,09:15,Meter,new",
                "",
                "Glucose-After Lunch,90,10/12/2026,13:00,Manual,new too");

            DataGridView grid = Get<DataGridView>("dgvImportData");
            Assert.True(Get<Panel>("pnlImport").Visible);
            Assert.Empty(Messages);
            Assert.Equal(2, grid.RowCount);
            // Cells run: serial number, category, date, time, data, remark, type.
            Assert.Equal(new object[] { 1, "BP", "10/12/2026", "09:15", "120-80", "new", "Meter" }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
            Assert.Equal(new object[] { 2, "Glucose-After Lunch", "13:00", "90" }, new[] { grid[0, 1].Value, grid[1, 1].Value, grid[3, 1].Value, grid[4, 1].Value });
        }

        [Fact]
        public void CsvCheckOfStoredReadingsSaysNoRecordFound()
        {
            AddReading("Boris", "Glucose", "Before Meal", Day.AddHours(8), 90);
            AddReading("Boris", "BP", "", Day.AddHours(9).AddMinutes(15), 120, 80);
            Start();

            // Every line matches a stored reading, so the grid stays empty and one message says
            // so.
            Import("Category,Data,Date,Time,Type,Remark",
                "Glucose-Before Meal,90,10/12/2026,08:00,Meter,",
                "BP,120-80,10/12/2026,09:15,Meter,");

            Assert.Equal(new[] { "No record found." }, Messages);
            Assert.Equal(0, Get<DataGridView>("dgvImportData").RowCount);
        }

        [Fact]
        public void AllUsersListsTheUsers()
        {
            Start();

            Click("btnAllUser");

            DataGridView users = Get<DataGridView>("dgvAllUsers");
            Assert.True(Get<Panel>("pnlAllUsers").Visible);
            // Users appear in the order they were stored.
            Assert.Equal(new[] { "Boris", "Anna" }, users.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["userName"].Value));
            Assert.Equal(new[] { "Male", "FeMale" }, users.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["userSex"].Value));
        }

        [Fact]
        public void ManualPanelStartsANewGlucoseReadingNow()
        {
            Start();
            // Values typed before the click show that Manual resets the fields to a new glucose
            // reading.
            Get<TextBox>("txtValue").Text = "120";
            Get<ComboBox>("cmbMMType").Text = "BP";

            Click("btnManual");

            Assert.True(Get<Panel>("pnlManual").Visible);
            Assert.Equal(new[] { "Glucose", "Before Meal", "mg/dL", "" }, new[] { "cmbMMType", "cmbMValue", "cmbUType", "txtValue" }.Select(n => Get<Control>(n).Text));
            Assert.Equal(DateTime.Today, Get<DateTimePicker>("txtDate").Value);
            Assert.InRange(Get<DateTimePicker>("txtTime").Value, DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.True(Get<Button>("btnAdd").Visible);
            Assert.False(Get<Button>("btnUpdate").Visible);
            // OnKeyPress is protected, so it is called through reflection; each combo must mark
            // the key handled, which blocks typing into it.
            MethodInfo keyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (string combo in new[] { "cmbMMType", "cmbMValue", "cmbUType" })
            {
                KeyPressEventArgs key = new KeyPressEventArgs('x');
                keyPress.Invoke(Get<ComboBox>(combo), new object[] { key });
                Assert.True(key.Handled);
            }
        }

        [Fact]
        public void SyncPanelStartsFromZero()
        {
            Start();
            ComboBox category = Get<ComboBox>("cmbSCategory");
            category.Items.Add("Glucose");
            category.SelectedIndex = 0;
            // Non-zero counts, a selected category and a set strSCategory let the test show that
            // btnSync clears them all.
            Get<Label>("lblNew").Text = "New : 7";
            Program.strSCategory = "Glucose";

            Click("btnSync");

            Assert.True(Get<Panel>("pnlSyncStart").Visible);
            Assert.Equal(new[] { "Duplicate : 0", "New : 0", "Invalid : 0", "Total : 0" }, new[] { "lblDuplicate", "lblNew", "lblInvalid", "lblTotal" }.Select(n => Get<Label>(n).Text));
            Assert.Equal(-1, category.SelectedIndex);
            Assert.Equal("", Program.strSCategory);
            Assert.False(Get<Button>("btnDataSync").Enabled);
        }

        [Fact]
        public void HelpShowsItsPanelOnTheFirstImage()
        {
            Start();

            Click("btnHelp");

            Assert.True(Get<Panel>("pnlHelpNew").Visible);
            Assert.False(Get<Panel>("pnlLChart").Visible);
            // The help images are read from the images folder under strFName, starting with 1.png.
            Assert.True(File.Exists(new Uri(Program.strFName + "\\images\\1.png").LocalPath));
        }

        [Fact]
        public void WindowButtonsRestoreMaximiseAndMinimise()
        {
            // Not shown: under Xvfb no window manager changes the state of a shown window, while
            // the form keeps the state that its buttons set before its window exists.
            Form = new frmMain();
            // OnClick is called directly because PerformClick does nothing on a button that can't
            // be selected, as on a form that was never shown.
            MethodInfo onClick = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            Action<string> click = name => onClick.Invoke(Get<Button>(name), new object[] { EventArgs.Empty });
            // A new form starts maximized; btnMaximize toggles between maximized and normal.
            Assert.Equal(FormWindowState.Maximized, Form.WindowState);

            click("btnMaximize");
            Assert.Equal(FormWindowState.Normal, Form.WindowState);
            click("btnMaximize");
            Assert.Equal(FormWindowState.Maximized, Form.WindowState);
            click("btnMinimize");
            Assert.Equal(FormWindowState.Minimized, Form.WindowState);
        }
    }
}
