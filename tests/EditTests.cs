/*
 * Drives frmMain's list, edit and delete actions through its buttons against a fresh database
 * holding one user, and checks three things: the message box texts in the order they appeared, the
 * rows left in MeterMaster, and the grid. Each test stores readings with AddReading before Start,
 * lists one category with view type All, ticks rows, then clicks Edit, Delete or Update. Confirm
 * boxes take the value of Answer, so a test sets Answer before the click that opens one. Readings
 * fall on fixed hours of a day three days back, which fixes their time texts, such as 13:00.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DalnoLio.Tests
{
    public class EditTests : FormTest
    {
        static readonly DateTime Day = DateTime.Today.AddDays(-3);

        public EditTests()
        {
            AddUser("Boris", "1", "Male");
        }

        /// <summary>
        /// Opens the list panel and submits the category, so dgMeterData holds only that category's
        /// readings.
        /// </summary>
        void List(string category)
        {
            Click("btnList");
            Get<ComboBox>("cmbMType").Text = category;
            Get<ComboBox>("cmbVType").Text = "All";
            Click("btnSubmit");
        }

        void Tick(params int[] rows)
        {
            foreach (int row in rows)
            {
                // Column 8 of dgMeterData holds the tick box that Edit and Delete read; row
                // numbers follow the grid's order.
                Grid[8, row].Value = true;
            }
        }

        object[] Stored(string column)
        {
            // Reads straight from SQLite rather than from the form, in insertion order (mId), so
            // indexes match the order of AddReading calls.
            return Query("select " + column + " from MeterMaster order by mId").Rows.Cast<DataRow>().Select(r => r[0]).ToArray();
        }

        /// <summary>
        /// Edits the first listed reading of the category; the second value goes to txtValue1,
        /// which is BP's diastolic field, and is cleared otherwise.
        /// </summary>
        void Edit(string category, params string[] values)
        {
            List(category);
            Tick(0);
            Click("btnEdit");
            Get<TextBox>("txtValue").Text = values[0];
            Get<TextBox>("txtValue1").Text = values.Length > 1 ? values[1] : "";
            Click("btnUpdate");
        }

        [Fact]
        public void DeleteRemovesTheTickedReadingsAfterYes()
        {
            AddReading("Boris", "Glucose", "Before Meal", Day.AddHours(7), 90);
            AddReading("Boris", "Glucose", "After Lunch", Day.AddHours(13), 120);
            AddReading("Boris", "Glucose", "After Dinner", Day.AddHours(20), 150);
            Start();
            List("Glucose");
            Answer = DialogResult.Yes;

            // Rows 0 and 2 hold 90 and 150, so only the 120 reading should survive, in the table
            // and in grid column 5.
            Tick(0, 2);
            Click("btnDelete");

            Assert.Equal(new[] { "Are you sure you want to delete the record ?", "Record Deleted" }, Messages);
            Assert.Equal(new object[] { 120.0 }, Stored("Data"));
            Assert.Equal(new[] { "120" }, Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Value.ToString()));
        }

        [Fact]
        public void DeleteNeedsATickAndKeepsAllOnNo()
        {
            AddReading("Boris", "Glucose", "Before Meal", Day.AddHours(7), 90);
            Start();
            List("Glucose");

            // The first click has nothing ticked and only warns; the second is confirmed with No,
            // so the one reading stays.
            Click("btnDelete");
            Answer = DialogResult.No;
            Tick(0);
            Click("btnDelete");

            Assert.Equal(new[] { "Please select the record.", "Are you sure you want to delete the record ?" }, Messages);
            Assert.Single(Stored("mId"));
        }

        [Fact]
        public void DeletingTheLastReadingInRangeSaysNoDataNotFound()
        {
            AddReading("Boris", "Glucose", "Before Meal", Day.AddHours(7), 90);
            Start();
            List("Glucose");
            Answer = DialogResult.Yes;

            Tick(0);
            Click("btnDelete");
            // Submitting again after the only reading is gone makes the list report that no data
            // is found.
            Click("btnSubmit");

            Assert.Equal(new[] { "Are you sure you want to delete the record ?", "Record Deleted", "Data not found." }, Messages);
        }

        [Fact]
        public void EditAndUpdateStoresTheReadingAndShowsTheListAgain()
        {
            AddReading("Boris", "Glucose", "After Lunch", Day.AddHours(13), 120);
            Start();
            List("Glucose");

            Tick(0);
            Click("btnEdit");

            Assert.True(Get<Panel>("pnlManual").Visible);
            Assert.True(Get<Button>("btnUpdate").Visible);
            Assert.False(Get<Button>("btnAdd").Visible);
            Assert.Equal(new[] { "Glucose", "After Lunch", "120", "mg/dL" }, new[] { "cmbMMType", "cmbMValue", "txtValue", "cmbUType" }.Select(n => Get<Control>(n).Text));
            // The date picker gets the reading's date at midnight, and the time picker shows its
            // 13:00.
            Assert.Equal(Day, Get<DateTimePicker>("txtDate").Value);
            Assert.Equal("13:00", Get<DateTimePicker>("txtTime").Text);

            Get<TextBox>("txtValue").Text = "135";
            Get<DateTimePicker>("txtTime").Value = Day.AddHours(14).AddMinutes(5);
            Click("btnUpdate");

            Assert.Equal(new[] { "Record updated." }, Messages);
            Assert.Equal(new object[] { 135.0 }, Stored("Data"));
            // The stored DateTime joins the unchanged date with the new 14:05 time, and TimeValue
            // is rewritten to match.
            Assert.Equal(new object[] { Day.AddHours(14).AddMinutes(5) }, Stored("MeterDateTime"));
            Assert.Equal(new object[] { "14:05" }, Stored("TimeValue"));
            Assert.Equal("135", Grid[5, 0].Value.ToString());
            Assert.Equal("14:05", Grid[2, 0].Value);
        }

        [Fact]
        public void EditLoadsBpByItsOwnLayoutAndKeepsTheListCategory()
        {
            // BP keeps systolic in Data and diastolic in Data1; these readings have no mode.
            AddReading("Boris", "BP", "", Day.AddHours(8), 130, 85);
            AddReading("Boris", "Hemoglobin", "", Day.AddHours(8), 14.2);
            Start();

            List("Hemoglobin");
            Tick(0);
            Click("btnEdit");
            // Hemoglobin fills only txtValue, leaving the mode and second value empty.
            Assert.Equal(new[] { "", "14.2", "" }, new[] { "cmbMValue", "txtValue", "txtValue1" }.Select(n => Get<Control>(n).Text));

            List("BP");
            Tick(0);
            Click("btnEdit");
            // The BP grid shows systolic in column 4 and diastolic in column 5, as the check after
            // the update reads them.
            Assert.Equal(new[] { "BP", "", "130", "85", "mmHg" }, new[] { "cmbMType", "cmbMValue", "txtValue", "txtValue1", "cmbUType" }.Select(n => Get<Control>(n).Text));

            Get<TextBox>("txtValue").Text = "125";
            Click("btnUpdate");

            Assert.Equal(new[] { "Record updated." }, Messages);
            Assert.Equal(new[] { "125", "85" }, new[] { Grid[4, 0].Value.ToString(), Grid[5, 0].Value.ToString() });
        }

        [Fact]
        public void UpdateStoresEachCategoryInItsStorageUnit()
        {
            // With these storage units set, entered values are stored converted: glucose 5.5 as
            // 99.55, BP 16/10 as 120/75, hemoglobin 9 as 14.49, uric acid 357 as 6 and cholesterol
            // 0.9 as 79.71.
            Exec("update unitMaster set category1 = 'mmol', category2 = 'kpa'");
            AddReading("Boris", "Glucose", "Before Meal", Day.AddHours(7), 90);
            AddReading("Boris", "BP", "", Day.AddHours(8), 150, 95);
            AddReading("Boris", "Hemoglobin", "", Day.AddHours(9), 14);
            AddReading("Boris", "Uric Acid", "", Day.AddHours(10), 7);
            AddReading("Boris", "Cholesterol", "Triglyceride", Day.AddHours(11), 177.14);
            Start();

            Edit("Glucose", "5.5");
            Edit("BP", "16", "10");
            Edit("Hemoglobin", "9");
            Edit("Uric Acid", "357");
            Edit("Cholesterol", "0.9");

            Assert.Equal(Enumerable.Repeat("Record updated.", 5), Messages);
            Assert.Equal(new[] { 99.55, 120, 14.49, 6, 79.71 }, Stored("Data").Select(d => Math.Round(Convert.ToDouble(d), 2)));
            Assert.Equal(75.0, Stored("Data1")[1]);

            // With category2 set to mmhg, BP is stored as entered, 120/80, and the grid shows the
            // same.
            Exec("update unitMaster set category2 = 'mmhg'");
            Edit("BP", "120", "80");
            Assert.Equal(new object[] { 120.0, 80.0 }, new[] { Stored("Data")[1], Stored("Data1")[1] });
            Assert.Equal(new[] { "120", "80" }, new[] { Grid[4, 0].Value.ToString(), Grid[5, 0].Value.ToString() });
        }

        [Fact]
        public void UpdateRefusesEmptyFieldsAndValuesPastTheLimits()
        {
            AddReading("Boris", "Glucose", "Before Meal", Day.AddHours(7), 90);
            AddReading("Boris", "BP", "", Day.AddHours(8), 120, 80);
            Start();

            // Each refused update leaves its reading as it was, so Data still holds 90 and 120
            // afterwards; 1000 is past the 999 glucose limit and 400 past the 399 systolic limit.
            Edit("Glucose", "");
            Edit("Glucose", "1000");
            Edit("BP", "120", "");
            Edit("BP", "400", "80");

            Assert.Equal(new[]
            {
                "Please enter data.",
                "Glucose limit can not be greater than 999 mg/dl. please enter correct value.",
                "Please enter Diastolic data.",
                "BP Systolic limit can not be greater than 399 mmHg. please enter correct value.",
            }, Messages);
            Assert.Equal(new object[] { 90.0, 120.0 }, Stored("Data"));
        }

        [Fact]
        public void EditTakesOneReadingAtATime()
        {
            AddReading("Boris", "Glucose", "Before Meal", Day.AddHours(7), 90);
            AddReading("Boris", "Glucose", "After Lunch", Day.AddHours(13), 120);
            Start();
            List("Glucose");

            // The first Edit has nothing ticked and the second has two, so neither opens the
            // manual panel.
            Click("btnEdit");
            Tick(0, 1);
            Click("btnEdit");

            Assert.Equal(new[] { "Please select the record.", "You can edit one record at a time." }, Messages);
            Assert.False(Get<Panel>("pnlManual").Visible);
        }
    }
}
