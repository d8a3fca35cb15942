/*
 * The constructor builds the database and points Program.sourceAccess at it before any test calls
 * Start, so frmMain reads the fresh file from its first load. Dispose stops the timer, disposes
 * the form and deletes the file. Tests run one at a time because Program.sourceAccess and
 * Program.strSCategory are static and shared by every form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalnoLio;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalnoLio.Tests
{
    /// <summary>
    /// What the tests share: a fresh database from schema.sql for each test, Program.sourceAccess
    /// pointed at it, frmMain created and loaded as Main does, and message boxes closed by a
    /// timer that keeps their texts and answers them with Answer.
    /// </summary>
    public abstract class FormTest : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own file in the temp folder, which Dispose deletes.
        /// </summary>
        protected readonly string DbPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        protected readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Read when the timer fires, so it must be set before the click that opens the box.
        /// </summary>
        protected DialogResult Answer = DialogResult.OK;
        protected frmMain Form;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread only while a message loop runs, such as a
        /// message box's modal loop or DoEvents.
        /// </summary>
        readonly Timer closer = new Timer { Interval = 50 };

        protected FormTest()
        {
            Exec(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            Program.sourceAccess = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + DbPath;
            closer.Tick += CloseMessageBoxes;
            closer.Start();
        }

        void CloseMessageBoxes(object sender, EventArgs e)
        {
            // MessageBoxForm and msgbox_text are Mono's internal names, reached by reflection;
            // ToList copies the open forms before any box is closed.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.DialogResult = Answer;
            }
        }

        protected void Start()
        {
            Form = new frmMain();
            Form.Show();
            // DoEvents lets the form's Load and pending messages run before the test reads
            // controls.
            Application.DoEvents();
        }

        protected T Get<T>(string name) where T : Control
        {
            // Searches child controls at every depth; Single throws if the name is missing or
            // repeated.
            return (T)Form.Controls.Find(name, true).Single();
        }

        protected DataGridView Grid
        {
            get { return Get<DataGridView>("dgMeterData"); }
        }

        protected T Field<T>(string name)
        {
            return (T)typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        protected void Click(string button)
        {
            Get<Button>(button).PerformClick();
            Application.DoEvents();
        }

        protected DataTable Query(string sql, params object[] values)
        {
            // Opens its own connection on DbPath and binds values in order to the ? markers.
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + DbPath))
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                foreach (object value in values)
                {
                    command.Parameters.Add(new SqliteParameter { Value = value });
                }
                DataTable table = new DataTable();
                new SqliteDataAdapter(command).Fill(table);
                return table;
            }
        }

        protected void Exec(string sql, params object[] values)
        {
            Query(sql, values);
        }

        protected void AddUser(string name, string type, string sex)
        {
            Exec("insert into userMaster (userName, userType, userSex) values (?, ?, ?)", name, type, sex);
        }

        /// <summary>
        /// Stores a reading as the meter's sync would: the date columns as DateTime values and
        /// their texts in DateValue, DateTimeValue and TimeValue.
        /// </summary>
        protected void AddReading(string user, string category, string mode, DateTime at, double data, double data1 = 0, string entryType = "Meter")
        {
            Exec("insert into MeterMaster (Category, MeterDateTime, MeterDate, Data, Data1, UserName, Mode, DateValue, DateTimeValue, TimeValue, EntryType) values (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                category, at, at.Date, data, data1, user, mode, at.ToString("dd/MM/yyyy"), at.ToString("dd/MM/yyyy HH:mm"), at.ToString("HH:mm"), entryType);
        }

        public void Dispose()
        {
            closer.Stop();
            // The form is disposed before its database file is deleted.
            Form?.Dispose();
            File.Delete(DbPath);
        }
    }
}
