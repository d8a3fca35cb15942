/*
 * Checks the form's first state after Start. With no users, it reports one message and shows the
 * create-user panel. With users, the combo is filled and the one flagged "1" is selected.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DalnoLio.Tests
{
    public class StartTests : FormTest
    {
        [Fact]
        public void EmptyDatabaseShowsTheCreateUserPanel()
        {
            Start();

            // Messages gathers the message texts shown during the test.
            Assert.Equal(new[] { "No user exist. Create one to proceed ahead." }, Messages);
            Assert.True(Get<Panel>("pnlCrUser").Visible);
            Assert.False(Get<DataGridView>("dgMeterData").Visible);
            Assert.Equal(10, Get<DataGridView>("dgMeterData").Columns.Count);
            Assert.Equal(DateTime.Today, Get<DateTimePicker>("txtDTo").Value);
            // By default, the range runs from 18 months back to today.
            Assert.Equal(DateTime.Today.AddMonths(-18), Get<DateTimePicker>("txtDFrom").Value);
        }

        [Fact]
        public void UsersAreListedAndTheDefaultOneChosen()
        {
            // Only Boris gets "1", and the test expects Boris to be the selected user.
            AddUser("Anna", "0", "FeMale");
            AddUser("Boris", "1", "Male");

            Start();

            Assert.Empty(Messages);
            Assert.Equal(new[] { "Anna", "Boris" }, Get<ComboBox>("cmbUser").Items.Cast<string>());
            Assert.Equal("Boris", Get<ComboBox>("cmbUser").Text);
            Assert.False(Get<Panel>("pnlCrUser").Visible);
        }
    }
}
