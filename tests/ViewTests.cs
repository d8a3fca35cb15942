/*
 * Checks the list, line and pie views against stored readings. Each test stores readings, calls
 * Start, then uses Show to choose a view, category, mode and user before pressing Submit.
 * Assertions read grid cells, their background colours, chart points and header texts, covering
 * ordering, daily averaging, unit conversion, sex-specific ranges and date bounds.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace DalnoLio.Tests
{
    public class ViewTests : FormTest
    {
        /// <summary>
        /// These are the band colours the views paint. The pie test shows Green for Normal, Yellow
        /// for Moderate and Red for High.
        /// </summary>
        static readonly Color Green = Color.FromArgb(154, 205, 50);
        static readonly Color Yellow = Color.FromArgb(238, 221, 130);
        static readonly Color Orange = Color.FromArgb(255, 165, 0);
        static readonly Color Red = Color.FromArgb(255, 127, 80);
        /// <summary>
        /// Both days lie within the default range, which starts 18 months before today.
        /// </summary>
        static readonly DateTime Day1 = DateTime.Today.AddDays(-10);
        static readonly DateTime Day2 = DateTime.Today.AddDays(-5);

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts with these two users and
        /// Boris flagged "1".
        /// </summary>
        public ViewTests()
        {
            AddUser("Boris", "1", "Male");
            AddUser("Anna", "0", "FeMale");
        }

        /// <summary>
        /// Clicks the view button first, then sets the three combo boxes by text and submits.
        /// </summary>
        void Show(string view, string category, string mode, string user = "Boris")
        {
            Click(view);
            Get<ComboBox>("cmbMType").Text = category;
            Get<ComboBox>("cmbVType").Text = mode;
            Get<ComboBox>("cmbUser").Text = user;
            Click("btnSubmit");
        }

        [Fact]
        public void ListShowsTheReadingsNewestFirstInBandColours()
        {
            AddReading("Boris", "Glucose", "Before Meal", Day1.AddHours(8), 45);
            AddReading("Boris", "Glucose", "After Lunch", Day2.AddHours(13), 120, entryType: "Manual");
            AddReading("Boris", "Glucose", "After Dinner", Day2.AddHours(20), 180);
            AddReading("Anna", "Glucose", "Before Meal", Day2.AddHours(9), 90);
            Start();

            Show("btnList", "Glucose", "All");

            Assert.Empty(Messages);
            // Rows come newest first. Anna's reading is left out because only Boris is selected.
            // Cell 4 holds the mode and cell 5 the value.
            Assert.Equal(new[] { "180", "120", "45" }, Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Value.ToString()));
            Assert.Equal(new[] { "After Dinner", "After Lunch", "Before Meal" }, Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[4].Value.ToString()));
            Assert.Equal(Day2.ToString("dd/MM/yyyy"), Grid[1, 0].Value);
            Assert.Equal("20:00", Grid[2, 0].Value);
            // 45 and 180 get Red and 120 gets Green. Only the Manual entry in row 1 gets a
            // LightCyan row.
            Assert.Equal(new[] { Red, Green, Red }, Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Style.BackColor));
            Assert.Equal(Color.LightCyan, Grid.Rows[1].DefaultCellStyle.BackColor);
            Assert.Equal("Data (mg/dL)", Grid.Columns[5].HeaderText);
        }

        [Fact]
        public void GraphDrawsDailyAveragesOfBothPressures()
        {
            AddReading("Boris", "BP", "", Day1.AddHours(8), 110, 70);
            AddReading("Boris", "BP", "", Day1.AddHours(20), 150, 90);
            AddReading("Boris", "BP", "", Day2.AddHours(8), 112, 72);
            Start();

            Show("btnLine", "BP", "All");

            Chart chart = Get<Chart>("chMeter");
            Assert.True(chart.Visible);
            Assert.Equal(new[] { "SBP", "DBP" }, chart.Series.Select(s => s.Name));
            // Day1's two readings are averaged: (110+150)/2 = 130 and (70+90)/2 = 80. Day2 has a
            // single reading, 112/72.
            Assert.Equal(new[] { 130.0, 112.0 }, chart.Series["SBP"].Points.Select(p => p.YValues[0]));
            Assert.Equal(new[] { 80.0, 72.0 }, chart.Series["DBP"].Points.Select(p => p.YValues[0]));
            Assert.Equal(new[] { Day1.ToString("dd/MM/yyyy"), Day2.ToString("dd/MM/yyyy") }, chart.Series[0].Points.Select(p => p.AxisLabel));
            // The diastolic average of 80 is marked Orange, and 72 is marked Green.
            Assert.Equal(new[] { Orange, Green }, chart.Series[1].Points.Select(p => p.MarkerColor));
            Assert.Equal(SeriesChartType.Line, chart.Series[0].ChartType);
            Assert.StartsWith("Boris,  BP,  ", chart.Titles[0].Text);
            Assert.Equal("Unit(mmHg)", chart.ChartAreas[0].AxisY.Title);
        }

        [Fact]
        public void PieShowsTheBandSharesInTheBandColours()
        {
            AddReading("Boris", "Glucose", "Before Meal", Day1.AddHours(8), 85);
            AddReading("Boris", "Glucose", "Before Meal", Day1.AddHours(9), 90);
            AddReading("Boris", "Glucose", "Before Meal", Day2.AddHours(8), 60);
            AddReading("Boris", "Glucose", "Before Meal", Day2.AddHours(9), 130);
            Start();

            Show("btnPie", "Glucose", "Before Meal");

            Series pie = Get<Chart>("chPie").Series[0];
            Assert.Equal(SeriesChartType.Pie, pie.ChartType);
            Assert.Equal(new[] { "Normal", "Moderate", "High" }, pie.Points.Select(p => p.AxisLabel));
            // Two of the four readings are Normal and one falls in each other band, so the shares
            // are 50, 25 and 25 percent.
            Assert.Equal(new[] { 50.0, 25.0, 25.0 }, pie.Points.Select(p => p.YValues[0]));
            Assert.Equal(new[] { Green, Yellow, Red }, pie.Points.Select(p => p.Color));
        }

        [Fact]
        public void ListConvertsToTheUnitsOfUnitMaster()
        {
            // Switches glucose to mmol and pressure to kPa for the rest of this test.
            Exec("update unitMaster set category1 = 'mmol', category2 = 'kpa'");
            AddReading("Boris", "Glucose", "Before Meal", Day1.AddHours(8), 100);
            AddReading("Boris", "BP", "", Day1.AddHours(8), 120, 80);
            AddReading("Boris", "Uric Acid", "", Day1.AddHours(8), 6);
            Start();

            Show("btnList", "Glucose", "All");
            // 100 mg/dL appears as 5.52, rounded to two places.
            Assert.Equal(5.52, Grid[5, 0].Value);
            Assert.Equal("Data (mmol/L)", Grid.Columns[5].HeaderText);

            Show("btnList", "BP", "All");
            // 120 and 80 mmHg appear as 16.0 and 10.67 kPa. SBP still gets a band colour after
            // conversion.
            Assert.Equal(new object[] { 16.0, 10.67 }, new[] { Grid[4, 0].Value, Grid[5, 0].Value });
            Assert.Equal("SBP (kPa)", Grid.Columns[4].HeaderText);
            Assert.Equal(Yellow, Grid[4, 0].Style.BackColor);

            Show("btnList", "Uric Acid", "All");
            // Uric acid 6 appears as 357.0 while keeping its Green band.
            Assert.Equal(357.0, Grid[5, 0].Value);
            Assert.Equal(Green, Grid[5, 0].Style.BackColor);
        }

        [Fact]
        public void TriglycerideConvertsToMmolByItsOwnFactor()
        {
            Exec("update unitMaster set category1 = 'mmol'");
            AddReading("Boris", "Cholesterol", "Total", Day1.AddHours(7), 193.35);
            // Triglyceride and total cholesterol use different factors: 177.14 becomes 2.0 and
            // 193.35 becomes 5.0.
            AddReading("Boris", "Cholesterol", "Triglyceride", Day1.AddHours(8), 177.14);
            Start();

            Show("btnList", "Cholesterol", "Triglyceride");
            Assert.Equal(2.0, Grid[5, 0].Value);
            Assert.Equal(Yellow, Grid[5, 0].Style.BackColor);

            Show("btnList", "Cholesterol", "All");
            // Newest first: the 8:00 triglyceride comes before the 7:00 total. Under All, both are
            // expected Green, while the Triglyceride mode above gives Yellow.
            Assert.Equal(new object[] { 2.0, 5.0 }, Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Value));
            Assert.Equal(new[] { Green, Green }, Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Style.BackColor));

            Show("btnLine", "Cholesterol", "Triglyceride");
            Assert.Equal(2.0, Get<Chart>("chMeter").Series[0].Points[0].YValues[0]);
        }

        [Fact]
        public void ModeMatchesAsAPrefixAndAllMatchesEvery()
        {
            AddReading("Boris", "Glucose", "Before Meal", Day1.AddHours(8), 90);
            AddReading("Boris", "Glucose", "After Lunch", Day1.AddHours(13), 150);
            Start();

            // Choosing After Lunch keeps only that row, while All keeps both.
            Show("btnList", "Glucose", "After Lunch");
            Assert.Equal(new[] { "After Lunch" }, Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[4].Value.ToString()));

            Show("btnList", "Glucose", "All");
            Assert.Equal(2, Grid.RowCount);
        }

        [Fact]
        public void TheDateRangeHoldsBothEndDays()
        {
            // The four readings fall just before Day1, at its midnight, at Day2's last minute and
            // just after Day2. Only the middle two should be listed.
            AddReading("Boris", "HbA1c", "", Day1.AddDays(-1).AddHours(23), 5.0);
            AddReading("Boris", "HbA1c", "", Day1.AddHours(0), 5.5);
            AddReading("Boris", "HbA1c", "", Day2.AddHours(23).AddMinutes(59), 6.0);
            AddReading("Boris", "HbA1c", "", Day2.AddDays(1).AddHours(1), 7.0);
            Start();
            Get<DateTimePicker>("txtDFrom").Value = Day1;
            Get<DateTimePicker>("txtDTo").Value = Day2;

            Show("btnList", "HbA1c", "All");

            // 6.0 at the end of Day2 comes first and gets Yellow. 5.5 gets Green.
            Assert.Equal(new object[] { 6.0, 5.5 }, Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Value));
            Assert.Equal(new[] { Yellow, Green }, Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Style.BackColor));
        }

        [Fact]
        public void SexPicksTheHdlAndHemoglobinRanges()
        {
            // Both users get identical values, so any colour difference comes from their sex.
            foreach (string user in new[] { "Boris", "Anna" })
            {
                AddReading(user, "Cholesterol", "HDL", Day1.AddHours(8), 45);
                AddReading(user, "Hemoglobin", "", Day1.AddHours(8), 13);
            }
            Start();

            Show("btnList", "Cholesterol", "HDL", "Boris");
            // HDL 45 is Yellow for Boris but Red for Anna.
            Assert.Equal(Yellow, Grid[5, 0].Style.BackColor);
            Show("btnList", "Cholesterol", "HDL", "Anna");
            Assert.Equal(Red, Grid[5, 0].Style.BackColor);

            Show("btnList", "Hemoglobin", "All", "Boris");
            // Hemoglobin 13 is Yellow for Boris but Green for Anna.
            Assert.Equal(Yellow, Grid[5, 0].Style.BackColor);
            Show("btnList", "Hemoglobin", "All", "Anna");
            Assert.Equal(Green, Grid[5, 0].Style.BackColor);

            // The chart markers and pie bands use the same sex-specific ranges as the list.
            Show("btnLine", "Hemoglobin", "All", "Anna");
            Assert.Equal(Green, Get<Chart>("chMeter").Series[0].Points[0].MarkerColor);
            Show("btnPie", "Hemoglobin", "All", "Boris");
            Assert.Equal(new[] { "Moderate" }, Get<Chart>("chPie").Series[0].Points.Select(p => p.AxisLabel));
        }

        [Fact]
        public void TriglycerideOf150IsInTheMiddleBand()
        {
            AddReading("Boris", "Cholesterol", "Triglyceride", Day1.AddHours(8), 150);
            AddReading("Boris", "Cholesterol", "Triglyceride", Day1.AddHours(9), 100);
            Start();

            Show("btnList", "Cholesterol", "Triglyceride");
            // The 100 reading at 9:00 is listed first with Green, and 150 gets Yellow.
            Assert.Equal(new[] { Green, Yellow }, Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Style.BackColor));

            Show("btnPie", "Cholesterol", "Triglyceride");
            // One reading in each of two bands gives an even split.
            Assert.Equal(new[] { 50.0, 50.0 }, Get<Chart>("chPie").Series[0].Points.Select(p => p.YValues[0]));
        }

        [Fact]
        public void AnEmptyRangeSaysDataNotFound()
        {
            AddReading("Boris", "Glucose", "Before Meal", Day1.AddHours(8), 90);
            Start();
            // Fills the grid first, so the next query must empty it.
            Show("btnList", "Glucose", "All");

            Show("btnList", "Glucose", "After Dinner");

            Assert.Equal(new[] { "Data not found." }, Messages);
            // With no match, a single message appears, the rows are cleared and all 10 columns
            // remain.
            Assert.Equal(0, Grid.RowCount);
            Assert.Equal(10, Grid.ColumnCount);
        }
    }
}
