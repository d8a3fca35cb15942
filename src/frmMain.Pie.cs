/*
 * Builds a pie chart in chPie that shows what share of one user's readings of one measurement type
 * falls into each band, over the date range set in txtDFrom and txtDTo. funPieShow first turns
 * both dates into month/day/year text for an Access date literal. It then fills a DataSet from
 * MeterMaster through the shared connAccess connection, filtered by cmbMType, cmbVType and
 * cmbUser. A branch chosen by the exact text of cmbMType sorts each row into Moderate, Normal,
 * Border High or High, using cmbVType and strUSex where the limits depend on them, and turns the
 * counts into rounded percentages. Each nonzero percentage becomes a colored slice, then shared
 * styling, sorting and the title are applied, and any exception ends the method silently.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

#endregion Using Directives

namespace DalnoLio
{
    public partial class frmMain : Form
    {
        #region "funPieShow"

        /// <summary>
        /// Reads the form's controls and fields (txtDFrom, txtDTo, cmbMType, cmbVType, cmbUser,
        /// strUSex, connAccess) and writes only to chPie. It takes no arguments and returns
        /// nothing, and it rebuilds the slices on each call because the old series is cleared
        /// before new points are added.
        /// </summary>
        private void funPieShow()
        {
            // Day, month and year are padded to two digits by hand, so day 5 becomes "05" while
            // month 11 stays "11". The three parts are joined month first below.
            string strD1 = "";
            string strM1 = "";
            string strY1 = "";
            if (Convert.ToString(txtDFrom.Value.Date.Day).Length == 1)
            {
                strD1 = "0" + Convert.ToString(txtDFrom.Value.Date.Day);
            }
            else
            {
                strD1 = Convert.ToString(txtDFrom.Value.Date.Day);
            }

            if (Convert.ToString(txtDFrom.Value.Date.Month).Length == 1)
            {
                strM1 = "0" + Convert.ToString(txtDFrom.Value.Date.Month);
            }
            else
            {
                strM1 = Convert.ToString(txtDFrom.Value.Date.Month);
            }

            // Only a one-digit year is padded, so a four-digit year passes through unchanged and
            // the literal ends up as MM/dd/yyyy.
            if (Convert.ToString(txtDFrom.Value.Date.Year).Length == 1)
            {
                strY1 = "0" + Convert.ToString(txtDFrom.Value.Date.Year);
            }
            else
            {
                strY1 = Convert.ToString(txtDFrom.Value.Date.Year);
            }

            // Month comes first because Access reads a #...# date literal as month/day/year; with
            // the day first, day and month would swap whenever both are 12 or less. Only the Date
            // part of the picker is used, so any time of day is dropped.
            string strFromD = strM1 + "/" + strD1 + "/" + strY1;

            // Same padding for the end date, read from txtDTo.
            string strD2 = "";
            string strM2 = "";
            string strY2 = "";
            if (Convert.ToString(txtDTo.Value.Date.Day).Length == 1)
            {
                strD2 = "0" + Convert.ToString(txtDTo.Value.Date.Day);
            }
            else
            {
                strD2 = Convert.ToString(txtDTo.Value.Date.Day);
            }

            if (Convert.ToString(txtDTo.Value.Date.Month).Length == 1)
            {
                strM2 = "0" + Convert.ToString(txtDTo.Value.Date.Month);
            }
            else
            {
                strM2 = Convert.ToString(txtDTo.Value.Date.Month);
            }

            if (Convert.ToString(txtDTo.Value.Date.Year).Length == 1)
            {
                strY2 = "0" + Convert.ToString(txtDTo.Value.Date.Year);
            }
            else
            {
                strY2 = Convert.ToString(txtDTo.Value.Date.Year);
            }

            // BETWEEN in the query below includes both ends, so readings on the end date itself
            // are returned.
            string strToD = strM2 + "/" + strD2 + "/" + strY2;

            // The title is blanked before the query runs, so if anything below throws, the chart
            // is left without the previous title.
            chPie.Titles[0].Text = "";
            try
            {
                // An empty mode turns the LIKE pattern below into just "%", which matches every
                // mode, so "All" puts no limit on Mode. Any other sub-type, for example "Before
                // Meal", becomes "Before Meal%" and matches each mode that starts with that text.
                string strMode = "";
                if (cmbVType.Text != "All")
                {
                    strMode = cmbVType.Text;
                }
                string strSelect;
                strSelect = "SELECT Category,MeterDateTime,MeterDate,Data,Data1,";
                strSelect = strSelect + " UserName,Mode,DateValue,DateTimeValue,";
                strSelect += " TimeValue,EntryType FROM MeterMaster ";
                // The three ? placeholders are positional. OleDb ignores the parameter names and
                // binds values in the order they are added below, so Category, Mode and UserName
                // must stay in this order.
                strSelect = strSelect + " WHERE Category = ? AND ";
                strSelect = strSelect + " Mode like ? AND ";
                strSelect = strSelect + " UserName = ? AND ";
                // The two dates are written into the text as literals rather than passed as
                // parameters, which is why they were formatted above. Rows come back sorted by
                // MeterDateTime.
                strSelect = strSelect + " MeterDate BETWEEN #" + strFromD + "# and #" + strToD + "# ";
                strSelect += " ORDER BY MeterDateTime;";
                DataSet dsRecord = new DataSet();

                OleDbDataAdapter daRecord = new OleDbDataAdapter(strSelect, connAccess);
                daRecord.SelectCommand.Parameters.AddWithValue("@Category", cmbMType.Text);
                daRecord.SelectCommand.Parameters.AddWithValue("@Mode", strMode + "%");
                daRecord.SelectCommand.Parameters.AddWithValue("@UserName", cmbUser.Text);
                // Fill creates Tables[0] even when no row matches, so the Rows.Count checks below
                // can run on an empty result.
                daRecord.Fill(dsRecord);
                // Because the series is cleared here, a type with no matching rows, or a type that
                // none of the branches below names, leaves the chart with no series at all.
                chPie.Series.Clear();

                // Each branch below compares cmbMType.Text exactly, case included, so at most one
                // of them runs. The counters are floats, so the percentage division later is not
                // integer division.
                if (cmbMType.Text == "BP")
                {
                    float sumHigh = 0;
                    float sumBorderHigh = 0;
                    float sumNormal = 0;
                    float sumModerate = 0;
                    float total = 0;
                    // With no rows, total stays zero and nothing is counted or added, which also
                    // avoids dividing by zero.
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {
                        // total is the number of rows returned, not the number counted into a
                        // band, and it is the divisor for every share below.
                        total = dsRecord.Tables[0].Rows.Count;
                        for (int i = 0; i < dsRecord.Tables[0].Rows.Count; i++)
                        {
                            string strValue = dsRecord.Tables[0].Rows[i]["Data"].ToString();
                            string strValue1 = dsRecord.Tables[0].Rows[i]["Data1"].ToString();
                            double dblValue = Convert.ToDouble(strValue);
                            double dblValue1 = Convert.ToDouble(strValue1);
                            // Checks run top-down and the first match wins, so each row lands in
                            // exactly one band. Data of 180 or more, or Data1 of 100 or more, is
                            // High, and otherwise 130 or 90 marks Border High. Normal needs Data
                            // from 90 to under 120 and Data1 from 60 to under 80. Everything else
                            // falls to Moderate, for example 125 with 85, or 85 with 70.
                            if (dblValue >= 180 || dblValue1 >= 100)
                            {
                                sumHigh++;
                            }
                            else if (dblValue >= 130 || dblValue1 >= 90)
                            {
                                sumBorderHigh++;
                            }
                            else if (dblValue >= 90 && dblValue < 120 && dblValue1 >= 60 && dblValue1 < 80)
                            {
                                sumNormal++;
                            }
                            else
                            {
                                sumModerate++;
                            }
                        }
                        // Each share is count × 100 / total, rounded to a whole number, so 1 row
                        // out of 3 gives 33.33, which becomes 33. Math.Round rounds halves to the
                        // even number (2.5 becomes 2), so the rounded shares need not add up to
                        // 100.
                        double ansModerate = (sumModerate * 100) / total;
                        ansModerate = Math.Round(ansModerate);

                        double ansNormal = (sumNormal * 100) / total;
                        ansNormal = Math.Round(ansNormal);

                        double ansBorderHigh = (sumBorderHigh * 100) / total;
                        ansBorderHigh = Math.Round(ansBorderHigh);

                        double ansHigh = (sumHigh * 100) / total;
                        ansHigh = Math.Round(ansHigh);

                        // The series is added as the only one in the collection, so Series[0]
                        // refers to it in the code below.
                        chPie.Series.Add("BP");
                        chPie.Series[0].ChartType = SeriesChartType.Pie;
                        // j is the index of the next point to be added, so Points[j] names the
                        // point just added by AddXY even when earlier bands were skipped. A band
                        // whose rounded share is zero gets no slice, so a band with 1 row out of
                        // 250 (0.4, rounding to 0) does not appear.
                        int j = 0;
                        if (ansModerate > 0)
                        {
                            chPie.Series[0].Points.AddXY("Moderate", ansModerate);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(238, 221, 130);
                            j++;
                        }
                        if (ansNormal > 0)
                        {
                            chPie.Series[0].Points.AddXY("Normal", ansNormal);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(154, 205, 50);
                            j++;
                        }
                        if (ansBorderHigh > 0)
                        {
                            chPie.Series[0].Points.AddXY("Border High", ansBorderHigh);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(255, 165, 0);
                            j++;
                        }
                        if (ansHigh > 0)
                        {
                            chPie.Series[0].Points.AddXY("High", ansHigh);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(255, 127, 80);
                            j++;
                        }
                    }
                }

                // Only Data is read here. Below 5.7 is Normal, 5.7 up to under 6.5 is Moderate,
                // and 6.5 or more is High, so 6.0 counts as Moderate. sumBorderHigh is not
                // incremented in this branch, so no Border High slice appears.
                if (cmbMType.Text == "HbA1c")
                {
                    float sumModerate = 0;
                    float sumNormal = 0;
                    float sumBorderHigh = 0;
                    float sumHigh = 0;
                    float total = 0;
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {
                        total = dsRecord.Tables[0].Rows.Count;
                        for (int i = 0; i < dsRecord.Tables[0].Rows.Count; i++)
                        {
                            string strValue = dsRecord.Tables[0].Rows[i]["Data"].ToString();
                            double dblValue = Convert.ToDouble(strValue);
                            if (dblValue < 5.7)
                            {
                                sumNormal++;
                            }
                            else if (dblValue >= 5.7 && dblValue < 6.5)
                            {
                                sumModerate++;
                            }
                            else if (dblValue >= 6.5)
                            {
                                sumHigh++;
                            }
                        }
                        // Shares and slices are built the same way as in the BP branch.
                        double ansModerate = (sumModerate * 100) / total;
                        ansModerate = Math.Round(ansModerate);

                        double ansNormal = (sumNormal * 100) / total;
                        ansNormal = Math.Round(ansNormal);

                        double ansBorderHigh = (sumBorderHigh * 100) / total;
                        ansBorderHigh = Math.Round(ansBorderHigh);

                        double ansHigh = (sumHigh * 100) / total;
                        ansHigh = Math.Round(ansHigh);
                        chPie.Series.Add("HbA1c");
                        chPie.Series[0].ChartType = SeriesChartType.Pie;

                        int j = 0;
                        if (ansModerate > 0)
                        {
                            chPie.Series[0].Points.AddXY("Moderate", ansModerate);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(238, 221, 130);
                            j++;
                        }
                        if (ansNormal > 0)
                        {
                            chPie.Series[0].Points.AddXY("Normal", ansNormal);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(154, 205, 50);
                            j++;
                        }
                        if (ansBorderHigh > 0)
                        {
                            chPie.Series[0].Points.AddXY("Border High", ansBorderHigh);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(255, 165, 0);
                            j++;
                        }
                        if (ansHigh > 0)
                        {
                            chPie.Series[0].Points.AddXY("High", ansHigh);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(255, 127, 80);
                            j++;
                        }
                    }
                }

                // Only Moderate and Normal are counted here, so the Border High and High shares
                // stay at zero. If strUSex is neither "Male" nor "FeMale", no row is counted and
                // no slice is added, but the series itself is still created.
                if (cmbMType.Text == "Hemoglobin")
                {
                    float sumModerate = 0;
                    float sumNormal = 0;
                    float sumBorderHigh = 0;
                    float sumHigh = 0;
                    float total = 0;
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {
                        total = dsRecord.Tables[0].Rows.Count;
                        for (int i = 0; i < dsRecord.Tables[0].Rows.Count; i++)
                        {
                            string strValue = dsRecord.Tables[0].Rows[i]["Data"].ToString();
                            double dblValue = Convert.ToDouble(strValue);
                            // The band limits depend on strUSex, which must be exactly "Male" or
                            // "FeMale". A reading outside the normal range counts as Moderate
                            // whether it is low or high. The normal range is 13.5 to 16.5 for
                            // "Male" and 12.1 to 15.1 for "FeMale".
                            if (strUSex == "Male")
                            {
                                if (dblValue < 13.5)
                                {
                                    sumModerate++;
                                }
                                else if (dblValue >= 13.5 && dblValue <= 16.5)
                                {
                                    sumNormal++;
                                }
                                else if (dblValue > 16.5)
                                {
                                    sumModerate++;
                                }
                            }
                            if (strUSex == "FeMale")
                            {
                                if (dblValue < 12.1)
                                {
                                    sumModerate++;
                                }
                                else if (dblValue >= 12.1 && dblValue <= 15.1)
                                {
                                    sumNormal++;
                                }
                                else if (dblValue > 15.1)
                                {
                                    sumModerate++;
                                }
                            }
                        }
                        double ansModerate = (sumModerate * 100) / total;
                        ansModerate = Math.Round(ansModerate);

                        double ansNormal = (sumNormal * 100) / total;
                        ansNormal = Math.Round(ansNormal);

                        double ansBorderHigh = (sumBorderHigh * 100) / total;
                        ansBorderHigh = Math.Round(ansBorderHigh);

                        double ansHigh = (sumHigh * 100) / total;
                        ansHigh = Math.Round(ansHigh);
                        chPie.Series.Add("HbA1c");
                        chPie.Series[0].ChartType = SeriesChartType.Pie;

                        int j = 0;
                        if (ansModerate > 0)
                        {
                            chPie.Series[0].Points.AddXY("Moderate", ansModerate);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(238, 221, 130);
                            j++;
                        }
                        if (ansNormal > 0)
                        {
                            chPie.Series[0].Points.AddXY("Normal", ansNormal);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(154, 205, 50);
                            j++;
                        }
                        if (ansBorderHigh > 0)
                        {
                            chPie.Series[0].Points.AddXY("Border High", ansBorderHigh);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(255, 165, 0);
                            j++;
                        }
                        if (ansHigh > 0)
                        {
                            chPie.Series[0].Points.AddXY("High", ansHigh);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(255, 127, 80);
                            j++;
                        }
                    }
                }

                // Same pattern as Hemoglobin with different limits. For "Male", 3 to 7.2 inclusive
                // is Normal, and for "FeMale", 2 to 6 inclusive is Normal; values on either side
                // count as Moderate. A reading of 7.5 is Moderate for both, while 6.5 is Normal
                // only for "Male".
                if (cmbMType.Text == "Uric Acid")
                {
                    float sumModerate = 0;
                    float sumNormal = 0;
                    float sumBorderHigh = 0;
                    float sumHigh = 0;
                    float total = 0;
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {
                        total = dsRecord.Tables[0].Rows.Count;
                        for (int i = 0; i < dsRecord.Tables[0].Rows.Count; i++)
                        {
                            string strValue = dsRecord.Tables[0].Rows[i]["Data"].ToString();
                            double dblValue = Convert.ToDouble(strValue);
                            if (strUSex == "Male")
                            {
                                if (dblValue < 3)
                                {
                                    sumModerate++;
                                }
                                else if (dblValue >= 3 && dblValue <= 7.2)
                                {
                                    sumNormal++;
                                }
                                else if (dblValue > 7.2)
                                {
                                    sumModerate++;
                                }
                            }
                            if (strUSex == "FeMale")
                            {
                                if (dblValue < 2)
                                {
                                    sumModerate++;
                                }
                                else if (dblValue >= 2 && dblValue <= 6)
                                {
                                    sumNormal++;
                                }
                                else if (dblValue > 6)
                                {
                                    sumModerate++;
                                }
                            }
                        }
                        double ansModerate = (sumModerate * 100) / total;
                        ansModerate = Math.Round(ansModerate);

                        double ansNormal = (sumNormal * 100) / total;
                        ansNormal = Math.Round(ansNormal);

                        double ansBorderHigh = (sumBorderHigh * 100) / total;
                        ansBorderHigh = Math.Round(ansBorderHigh);

                        double ansHigh = (sumHigh * 100) / total;
                        ansHigh = Math.Round(ansHigh);
                        chPie.Series.Add("HbA1c");
                        chPie.Series[0].ChartType = SeriesChartType.Pie;

                        int j = 0;
                        if (ansModerate > 0)
                        {
                            chPie.Series[0].Points.AddXY("Moderate", ansModerate);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(238, 221, 130);
                            j++;
                        }
                        if (ansNormal > 0)
                        {
                            chPie.Series[0].Points.AddXY("Normal", ansNormal);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(154, 205, 50);
                            j++;
                        }
                        if (ansBorderHigh > 0)
                        {
                            chPie.Series[0].Points.AddXY("Border High", ansBorderHigh);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(255, 165, 0);
                            j++;
                        }
                        if (ansHigh > 0)
                        {
                            chPie.Series[0].Points.AddXY("High", ansHigh);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(255, 127, 80);
                            j++;
                        }
                    }
                }

                // A reading under 50 counts as High and 50 up to under 70 as Moderate, whatever
                // the sub-type. Readings of 70 or more are then banded by cmbVType: "Before Meal"
                // treats 70 to 99 as Normal and above 99 as High, and the after-meal sub-types and
                // "All" treat 70 to 140 as Normal and above 140 as High.
                if (cmbMType.Text == "Glucose")
                {
                    float sumModerate = 0;
                    float sumNormal = 0;
                    float sumBorderHigh = 0;
                    float sumHigh = 0;
                    float total = 0;
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {
                        total = dsRecord.Tables[0].Rows.Count;
                        for (int i = 0; i < dsRecord.Tables[0].Rows.Count; i++)
                        {
                            string strValue = dsRecord.Tables[0].Rows[i]["Data"].ToString();
                            double dblValue = Convert.ToDouble(strValue);
                            if (dblValue < 50)
                            {
                                sumHigh++;
                            }
                            else if (dblValue < 70)
                            {
                                sumModerate++;
                            }
                            // The two sub-type checks are separate ifs, not else-ifs, but both
                            // need a value of 70 or more, so a reading already counted below 70 is
                            // not counted again. A reading of 120 counts as High before a meal and
                            // Normal after one.
                            if (cmbVType.Text == "Before Meal")
                            {
                                if (dblValue >= 70 && dblValue <= 99)
                                {
                                    sumNormal++;
                                }
                                else if (dblValue > 99)
                                {
                                    sumHigh++;
                                }
                            }
                            // A sub-type not named in either check leaves readings of 70 or more
                            // uncounted while total still includes them. The computed shares then
                            // add up to less than 100, though the legend's percent is taken from
                            // the slices actually shown.
                            if (cmbVType.Text == "After Breakfast" || cmbVType.Text == "After Lunch" || cmbVType.Text == "After Dinner" || cmbVType.Text == "All")
                            {
                                if (dblValue >= 70 && dblValue <= 140)
                                {
                                    sumNormal++;
                                }
                                else if (dblValue > 140)
                                {
                                    sumHigh++;
                                }
                            }
                        }
                        double ansModerate = (sumModerate * 100) / total;
                        ansModerate = Math.Round(ansModerate);

                        double ansNormal = (sumNormal * 100) / total;
                        ansNormal = Math.Round(ansNormal);

                        double ansBorderHigh = (sumBorderHigh * 100) / total;
                        ansBorderHigh = Math.Round(ansBorderHigh);

                        double ansHigh = (sumHigh * 100) / total;
                        ansHigh = Math.Round(ansHigh);
                        chPie.Series.Add("HbA1c");
                        chPie.Series[0].ChartType = SeriesChartType.Pie;
                        int j = 0;
                        if (ansModerate > 0)
                        {
                            chPie.Series[0].Points.AddXY("Moderate", ansModerate);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(238, 221, 130);
                            j++;
                        }
                        if (ansNormal > 0)
                        {
                            chPie.Series[0].Points.AddXY("Normal", ansNormal);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(154, 205, 50);
                            j++;
                        }
                        if (ansBorderHigh > 0)
                        {
                            chPie.Series[0].Points.AddXY("Border High", ansBorderHigh);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(255, 165, 0);
                            j++;
                        }
                        if (ansHigh > 0)
                        {
                            chPie.Series[0].Points.AddXY("High", ansHigh);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(255, 127, 80);
                            j++;
                        }
                    }
                }

                // Every row is banded by one table of limits, picked by cmbVType below. A sub-type
                // that matches none of the four checks leaves all counts at zero and adds an empty
                // series.
                if (cmbMType.Text == "Cholesterol")
                {
                    float sumModerate = 0;
                    float sumNormal = 0;
                    float sumBorderHigh = 0;
                    float sumHigh = 0;
                    float total = 0;
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {
                        total = dsRecord.Tables[0].Rows.Count;
                        // The sub-type chooses which table of limits applies. All sub-types share
                        // the same counters. "All" is banded with the Total limits.
                        if (cmbVType.Text == "Total" || cmbVType.Text == "All")
                        {
                            // Total cholesterol: under 160 is Moderate, 160 to under 200 Normal,
                            // 200 to under 240 Border High, and 240 or more High, so 210 counts as
                            // Border High.
                            for (int i = 0; i < dsRecord.Tables[0].Rows.Count; i++)
                            {
                                string strValue = dsRecord.Tables[0].Rows[i]["Data"].ToString();
                                double dblValue = Convert.ToDouble(strValue);
                                if (dblValue < 160)
                                {
                                    sumModerate++;
                                }
                                else if (dblValue >= 160 && dblValue < 200)
                                {
                                    sumNormal++;
                                }
                                else if (dblValue >= 200 && dblValue < 240)
                                {
                                    sumBorderHigh++;
                                }
                                else if (dblValue >= 240)
                                {
                                    sumHigh++;
                                }
                            }
                        }
                        // For HDL, a higher value falls in the better band. With "Male", under 40
                        // is High, 40 up to under 60 is Moderate, and 60 or more is Normal. With
                        // "FeMale", under 50 is High and 50 up to under 60 is Moderate, because
                        // the Moderate check is reached only for values of 50 or more.
                        if (cmbVType.Text == "HDL")
                        {
                            for (int i = 0; i < dsRecord.Tables[0].Rows.Count; i++)
                            {
                                string strValue = dsRecord.Tables[0].Rows[i]["Data"].ToString();
                                double dblValue = Convert.ToDouble(strValue);
                                if (strUSex == "Male")
                                {
                                    if (dblValue < 40)
                                    {
                                        sumHigh++;
                                    }
                                    else if (dblValue >= 40 && dblValue < 60)
                                    {
                                        sumModerate++;
                                    }
                                    else if (dblValue >= 60)
                                    {
                                        sumNormal++;
                                    }
                                }
                                if (strUSex == "FeMale")
                                {
                                    if (dblValue < 50)
                                    {
                                        sumHigh++;
                                    }
                                    else if (dblValue >= 40 && dblValue < 60)
                                    {
                                        sumModerate++;
                                    }
                                    else if (dblValue >= 60)
                                    {
                                        sumNormal++;
                                    }
                                }
                            }
                        }
                        // LDL: under 100 is Normal, 100 to under 130 Moderate, and 130 to under
                        // 160 Border High. Every value of 160 or more counts as High through one
                        // of the last two checks.
                        if (cmbVType.Text == "LDL")
                        {
                            for (int i = 0; i < dsRecord.Tables[0].Rows.Count; i++)
                            {
                                string strValue = dsRecord.Tables[0].Rows[i]["Data"].ToString();
                                double dblValue = Convert.ToDouble(strValue);
                                if (dblValue < 100)
                                {
                                    sumNormal++;
                                }
                                else if (dblValue >= 100 && dblValue < 130)
                                {
                                    sumModerate++;
                                }
                                else if (dblValue >= 130 && dblValue < 160)
                                {
                                    sumBorderHigh++;
                                }
                                else if (dblValue >= 160 && dblValue < 200)
                                {
                                    sumHigh++;
                                }
                                else if (dblValue >= 200)
                                {
                                    sumHigh++;
                                }
                            }
                        }
                        // Triglyceride: under 150 is Normal, 150 to under 200 Moderate, 200 to
                        // under 500 Border High, and 500 or more High, so 180 counts as Moderate.
                        if (cmbVType.Text == "Triglyceride")
                        {
                            for (int i = 0; i < dsRecord.Tables[0].Rows.Count; i++)
                            {
                                string strValue = dsRecord.Tables[0].Rows[i]["Data"].ToString();
                                double dblValue = Convert.ToDouble(strValue);
                                if (dblValue < 150)
                                {
                                    sumNormal++;
                                }
                                else if (dblValue >= 150 && dblValue < 200)
                                {
                                    sumModerate++;
                                }
                                else if (dblValue >= 200 && dblValue < 500)
                                {
                                    sumBorderHigh++;
                                }
                                else if (dblValue >= 500)
                                {
                                    sumHigh++;
                                }
                            }
                        }

                        double ansModerate = (sumModerate * 100) / total;
                        ansModerate = Math.Round(ansModerate);

                        double ansNormal = (sumNormal * 100) / total;
                        ansNormal = Math.Round(ansNormal);

                        double ansBorderHigh = (sumBorderHigh * 100) / total;
                        ansBorderHigh = Math.Round(ansBorderHigh);

                        double ansHigh = (sumHigh * 100) / total;
                        ansHigh = Math.Round(ansHigh);

                        chPie.Series.Add("BP");
                        chPie.Series[0].ChartType = SeriesChartType.Pie;

                        int j = 0;
                        if (ansModerate > 0)
                        {
                            chPie.Series[0].Points.AddXY("Moderate", ansModerate);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(238, 221, 130);
                            j++;
                        }
                        if (ansNormal > 0)
                        {
                            chPie.Series[0].Points.AddXY("Normal", ansNormal);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(154, 205, 50);
                            j++;
                        }
                        if (ansBorderHigh > 0)
                        {
                            chPie.Series[0].Points.AddXY("Border High", ansBorderHigh);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(255, 165, 0);
                            j++;
                        }
                        if (ansHigh > 0)
                        {
                            chPie.Series[0].Points.AddXY("High", ansHigh);
                            chPie.Series[0].Points[j].Color = Color.FromArgb(255, 127, 80);
                            j++;
                        }
                    }
                }
                // These settings run after whichever branch ran and all use Series[0]. When no
                // branch added a series, the first Series[0] access below throws and the catch
                // ends the method, leaving the chart empty and the title blank.
                chPie.ChartAreas[0].Area3DStyle.Enable3D = true;
                // PieLabelStyle, PieLabelOffset and PieLineColor are custom pie properties of the
                // chart control, given as strings. "Outside" places each label outside its slice,
                // joined to it by a black line.
                chPie.Series[0]["PieLabelStyle"] = "Outside";
                chPie.Series[0]["PieLabelOffset"] = "30:30";
                chPie.Series[0]["PieLineColor"] = "Black";
                chPie.Series[0]["PieLabelStyle"] = "Outside";
                // The legend is docked on the right, with its items aligned to the near edge.
                chPie.Legends[0].Enabled = true;
                chPie.Legends[0].Docking = Docking.Right;
                chPie.Legends[0].Alignment = StringAlignment.Near;
                // #VALX and #PERCENT are keywords the chart control replaces for each point with
                // the band name given to AddXY and that slice's share of the whole pie. The
                // percent is worked out from the slice values shown, so it can differ slightly
                // from the rounded numbers computed above.
                chPie.Series[0].LegendText = "#VALX (#PERCENT)";
                chPie.Series[0].AxisLabel = "Pa";
                // Sorting by value in descending order puts the largest band first in the pie and
                // legend. It reorders points whose colors were already set, and each point keeps
                // its own color.
                chPie.DataManipulator.Sort(PointSortOrder.Descending, chPie.Series[0]);
                // The title names the user, the measurement type and the two dates as the pickers
                // display them, not the month-first text used in the query.
                chPie.Titles[0].Text = cmbUser.Text + ",  " + cmbMType.Text + ",  " + txtDFrom.Text + " - " + txtDTo.Text;
            }
            catch (Exception)
            {
            }
        }

        #endregion "funPieShow"
    }
}
