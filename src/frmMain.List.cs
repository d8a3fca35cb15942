/*
 * Fills the dgMeterData grid with one user's meter readings for a chosen category, mode and date
 * range, then colours each reading by range. It first reads the display units from the first
 * unitMaster row and builds month-first date literals from txtDFrom and txtDTo. One path serves
 * blood pressure, with two value columns, and the other serves every other category, with a Mode
 * column and one value column. Each path rebuilds the columns in a fixed order, queries
 * MeterMaster through OleDb with positional parameters, writes rows into the grid by column index
 * and converts stored values into the chosen unit. A last pass turns the shown values back into
 * stored units and compares them with fixed bands. The form fields connAccess, intDFlag and
 * strUSex are shared with the rest of the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace DalnoLio
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Rebuilds the grid's columns and rows from scratch on each call, reading its filters from
        /// cmbMType, cmbVType, cmbUser, txtDFrom and txtDTo. Any earlier columns, rows and colours
        /// are replaced, so it can be called again whenever a filter changes.
        /// </summary>
        private void funListShow()
    {
        string stdsql = "";
        string uglu = "";
        string ubp = "";
        // Only the first unitMaster row is used: category1 picks the lab unit ("mg" or "mmol") and
        // category2 the blood pressure unit ("kpa" or "mmhg"). If the table is empty, both stay
        // "", and no unit header, conversion or band check below matches that empty value. The
        // comparisons are exact and case-sensitive.
        stdsql = "select category1,category2,userWeight,userHeight from unitMaster";
        DataSet dsUnit = new DataSet();
        OleDbDataAdapter daUnit = new OleDbDataAdapter(stdsql, connAccess);
        daUnit.Fill(dsUnit);
        if (dsUnit.Tables[0].Rows.Count > 0)
        {
            uglu = dsUnit.Tables[0].Rows[0]["category1"].ToString();
            ubp = dsUnit.Tables[0].Rows[0]["category2"].ToString();
        }

        string strDay = "";
        string strMon = "";
        string strYear = "";
        string strDFrom;
        // Day and month are padded to two digits so the literal has a fixed shape. For example,
        // day 5 becomes "05" and month 3 becomes "03".
        if (txtDFrom.Value.Date.Day.ToString().Length == 1)
        {
            strDay = "0" + txtDFrom.Value.Date.Day;
        }
        else
        {
            strDay = txtDFrom.Value.Date.Day.ToString();
        }
        if (txtDFrom.Value.Date.Month.ToString().Length == 1)
        {
            strMon = "0" + txtDFrom.Value.Date.Month;
        }
        else
        {
            strMon = txtDFrom.Value.Date.Month.ToString();
        }
        if (txtDFrom.Value.Date.Year.ToString().Length == 1)
        {
            strYear = "0" + txtDFrom.Value.Date.Year;
        }
        else
        {
            strYear = txtDFrom.Value.Date.Year.ToString();
        }
        // The literal is month/day/year because Access reads a #...# date literal month-first. Day
        // 5 of month 3 gives "03/05/" followed by the year. The query's own Format call shows
        // dates day-first in the grid.
        strDFrom = strMon + "/" + strDay + "/" + strYear;

        string strDay1 = "";
        string strMon1 = "";
        string strYear1 = "";
        string strDTo;
        if (txtDTo.Value.Date.Day.ToString().Length == 1)
        {
            strDay1 = "0" + txtDTo.Value.Date.Day;
        }
        else
        {
            strDay1 = txtDTo.Value.Date.Day.ToString();
        }
        if (txtDTo.Value.Date.Month.ToString().Length == 1)
        {
            strMon1 = "0" + txtDTo.Value.Date.Month;
        }
        else
        {
            strMon1 = txtDTo.Value.Date.Month.ToString();
        }
        if (txtDTo.Value.Date.Year.ToString().Length == 1)
        {
            strYear1 = "0" + txtDTo.Value.Date.Year;
        }
        else
        {
            strYear1 = txtDTo.Value.Date.Year.ToString();
        }
        // The end date is built the same way. BETWEEN includes both ends, so readings on the From
        // and To days are both listed.
        strDTo = strMon1 + "/" + strDay1 + "/" + strYear1;

        // Only the exact text "BP" selects the two-value layout. Every other category, including
        // an unknown one, takes the else branch.
        if (cmbMType.Text == "BP")
        {
            // The BP layout is No., Date, Time, hidden Category, SBP, DBP, hidden User Name, Entry
            // Type, a check box and hidden Meter Id. Their Add order below fixes the indexes 0 to
            // 9 that the fill and colour code use.
            DataGridViewTextBoxColumn Col1 = new DataGridViewTextBoxColumn();
            Col1.DataPropertyName = "SNo";
            Col1.HeaderText = "No.";
            Col1.Width = 50;
            Col1.ReadOnly = true;
            Col1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            DataGridViewTextBoxColumn Col2 = new DataGridViewTextBoxColumn();
            Col2.DataPropertyName = "MeterDate";
            Col2.HeaderText = "Date";
            Col2.Width = 185;
            Col2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col2.ReadOnly = true;
            DataGridViewTextBoxColumn Col3 = new DataGridViewTextBoxColumn();
            Col3.DataPropertyName = "MeterTime";
            Col3.HeaderText = "Time";
            Col3.Width = 155;
            Col3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col3.ReadOnly = true;
            DataGridViewTextBoxColumn Col4 = new DataGridViewTextBoxColumn();
            Col4.DataPropertyName = "MeterType";
            Col4.HeaderText = "Category";
            Col4.Width = 170;
            Col4.ReadOnly = true;
            Col4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // Category stays in the grid at index 3 while hidden, so it still takes a value in the
            // fill loop.
            Col4.Visible = false;
           

            DataGridViewTextBoxColumn Col6 = new DataGridViewTextBoxColumn();
            Col6.DataPropertyName = "MeterValue";
            Col6.Width = 190;
            Col6.Visible = true;
            Col6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col6.ReadOnly = true;
            // Col7 has the same DataPropertyName as Col6. The values are written cell by cell
            // below, so the two columns are told apart only by their index, 4 for systolic and 5
            // for diastolic.
            DataGridViewTextBoxColumn Col7 = new DataGridViewTextBoxColumn();
            Col7.DataPropertyName = "MeterValue";
            // The headers carry the unit only when ubp is exactly "kpa" or "mmhg". Any other value
            // leaves both value headers without a unit text.
            if (ubp == "kpa")
            {
                Col6.HeaderText = "SBP (kPa)";
                Col7.HeaderText = "DBP (kPa)";
            }
            if (ubp == "mmhg")
            {
                Col6.HeaderText = "SBP (mmHg)";
                Col7.HeaderText = "DBP (mmHg)";
            }
            Col7.Width = 190;
            Col7.ReadOnly = true;
            Col7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col7.Visible = true;

            DataGridViewTextBoxColumn Col9 = new DataGridViewTextBoxColumn();
            Col9.DataPropertyName = "UserName";
            Col9.HeaderText = "User Name";
            Col9.Width = 180;
            Col9.ReadOnly = true;
            Col9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
             Col9.Visible = false;
             DataGridViewTextBoxColumn Col10 = new DataGridViewTextBoxColumn();
             Col10.DataPropertyName = "EntryType";
            Col10.HeaderText = "Entry Type";
            Col10.Width = 120;
            Col10.ReadOnly = true;
            Col10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col10.Visible = true;


            // The check box column has no DataPropertyName and is not written here. Index 8 is
            // skipped in the fill loop.
            DataGridViewCheckBoxColumn Col13 = new DataGridViewCheckBoxColumn();
           
            Col13.HeaderText = "Select All";
            Col13.Width = 70;
            Col13.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

            DataGridViewTextBoxColumn Col12 = new DataGridViewTextBoxColumn();
            Col12.DataPropertyName = "mId";
            Col12.HeaderText = "Meter Id";
            Col12.Width = 120;
            Col12.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col12.Visible = false;
            
            // Clearing first and then adding in this order gives the indexes 0 No., 1 Date, 2
            // Time, 3 Category, 4 SBP, 5 DBP, 6 User Name, 7 Entry Type, 8 check box, 9 Meter Id.
            // Reordering these Add calls would shift every dgMeterData[col, i] write and every
            // row.Cells[n] read below.
            dgMeterData.Columns.Clear();
            dgMeterData.Columns.Add(Col1);
            dgMeterData.Columns.Add(Col2);
            dgMeterData.Columns.Add(Col3);
            dgMeterData.Columns.Add(Col4);
            dgMeterData.Columns.Add(Col6);
            dgMeterData.Columns.Add(Col7);
            dgMeterData.Columns.Add(Col9);
            dgMeterData.Columns.Add(Col10);
            dgMeterData.Columns.Add(Col13);
            dgMeterData.Columns.Add(Col12);
 

            // With "All", vType stays "", and the LIKE pattern becomes "%", which matches every
            // non-null Mode. Otherwise the pattern is a prefix match: "After Lunch" becomes "After
            // Lunch%", which also matches any Mode starting with that text.
            string vType = "";
            if (cmbVType.Text != "All")
            {
                vType = cmbVType.Text;
            }

            // Data holds the systolic value and Data1 the diastolic value. MeterDate is formatted
            // day-first as DateValue for display, while MeterDateTime is used for the sort.
            string strSQL = "SELECT mId,Category,MeterDateTime,Data,Data1,UserName,Mode,";
            strSQL = strSQL + " Format(MeterDate,'DD/MM/YYYY') as DateValue,DateTimeValue,TimeValue,EntryType FROM ";
            strSQL = strSQL + " MeterMaster WHERE Category = ? AND ";
            strSQL = strSQL + " Mode like ? AND ";
            strSQL = strSQL + " UserName = ? AND ";
            strSQL = strSQL + " MeterDate BETWEEN #" + strDFrom + "# and #" + strDTo + "# ";
            strSQL = strSQL + " ORDER BY MeterDateTime desc;";
            DataSet ds = new DataSet();
            OleDbDataAdapter da = new OleDbDataAdapter(strSQL, connAccess);
            // OleDb binds "?" markers by position, not by name. These three AddWithValue calls
            // must stay in the order Category, Mode, UserName to match the WHERE clause.
            da.SelectCommand.Parameters.AddWithValue("@Category", cmbMType.Text);
            da.SelectCommand.Parameters.AddWithValue("@Mode", vType + "%");
            da.SelectCommand.Parameters.AddWithValue("@UserName", cmbUser.Text);
            da.Fill(ds);
            // When no rows are found, the message is suppressed if intDFlag is 1. The flag is then
            // reset to 0, so only that one call stays silent. The flag is reset only on this empty
            // path, and the columns have already been replaced before the return.
            if (ds.Tables[0].Rows.Count == 0)
            {
                if (intDFlag != 1)
                {
                    MessageBox.Show("Data not found.");
                }
                intDFlag = 0;
                return;
            }
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Setting RowCount creates the rows for the writes below, and this only works
                // while the grid has no DataSource. Rows follow the query's descending
                // MeterDateTime order, so No. 1 is the newest reading.
                dgMeterData.RowCount = ds.Tables[0].Rows.Count;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each row has its own try. A row whose value fails to convert keeps the cells
                    // written before the failure, and the loop goes on with the next row.
                    try {
                        dgMeterData[0, i].Value = (i + 1).ToString();
                        dgMeterData[1, i].Value = ds.Tables[0].Rows[i]["DateValue"].ToString();
                        dgMeterData[2, i].Value = ds.Tables[0].Rows[i]["TimeValue"].ToString();
                        dgMeterData[3, i].Value = ds.Tables[0].Rows[i]["Category"].ToString();
                        // Stored values are treated as mmHg. In mmHg they are rounded to 1
                        // decimal. In kPa they are divided by 7.5 and rounded to 2 decimals, so
                        // 120 mmHg shows as 16.
                        if (ubp == "mmhg")
                        {
                            dgMeterData[4, i].Value = Math.Round(Convert.ToDouble(ds.Tables[0].Rows[i]["Data"].ToString()), 1);
                            dgMeterData[5, i].Value = Math.Round(Convert.ToDouble(ds.Tables[0].Rows[i]["Data1"].ToString()), 1);
                        }
                        if (ubp == "kpa")
                        {
                            dgMeterData[4, i].Value = Math.Round(Convert.ToDouble(ds.Tables[0].Rows[i]["Data"].ToString()) / 7.5, 2);
                            dgMeterData[5, i].Value = Math.Round(Convert.ToDouble(ds.Tables[0].Rows[i]["Data1"].ToString()) / 7.5, 2);
                        }
                        dgMeterData[6, i].Value = ds.Tables[0].Rows[i]["UserName"].ToString();
                        dgMeterData[7, i].Value = ds.Tables[0].Rows[i]["EntryType"].ToString();
                        // The hidden Meter Id at index 9 keeps the record key with the row. Index
                        // 8, the check box, is left untouched.
                        dgMeterData[9, i].Value = ds.Tables[0].Rows[i]["mId"].ToString();
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            // One try wraps the whole colour pass. An exception in any row ends colouring for the
            // rows after it, and the rows already coloured keep their colours.
            try
            {
                foreach (DataGridViewRow row in dgMeterData.Rows)
                {
                    string strEntryType = row.Cells[7].Value.ToString();
                    string strValue = row.Cells[4].Value.ToString();
                    string strValue1 = row.Cells[5].Value.ToString();
                    double dblValue = 0;
                    double dblValue1 = 0;
                    if (ubp == "mmhg")
                    {
                        dblValue = Convert.ToDouble(strValue);
                        dblValue1 = Convert.ToDouble(strValue1);
                    }
                    // kPa values are multiplied by 7.5 back to mmHg so that one set of mmHg bands
                    // serves both units. For example, 16 becomes 120.
                    if (ubp == "kpa")
                    {
                        dblValue = Convert.ToDouble(strValue) * 7.5;
                        dblValue1 = Convert.ToDouble(strValue1) * 7.5;
                    }
                    // Manual rows get a light cyan row background. A cell's own Style takes
                    // precedence over the row's DefaultCellStyle, so the band colour set on cells
                    // 4 and 5 still shows on those rows.
                    if (strEntryType == "Manual")
                    {
                        row.DefaultCellStyle.BackColor = Color.LightCyan;
                    }
                    // The bands are tested from highest to lowest, and either value alone can
                    // raise the band. For example, 135/85 misses the first test but meets 135 >=
                    // 130 in the second and gets (255,165,0), while 150/105 gets (255,127,80)
                    // because of the diastolic 105.
                    if (dblValue >= 180 || dblValue1 >= 100)
                    {
                        row.Cells[4].Style.BackColor = Color.FromArgb(255, 127, 80);
                        row.Cells[5].Style.BackColor = Color.FromArgb(255, 127, 80);
                    }
                    else if (dblValue >= 130 || dblValue1 >= 90)
                    {
                        row.Cells[4].Style.BackColor = Color.FromArgb(255, 165, 0);
                        row.Cells[5].Style.BackColor = Color.FromArgb(255, 165, 0);
                    }
                    else if (dblValue >= 90 && dblValue < 120 && dblValue1 >= 60 && dblValue1 < 80)
                    {
                        // This band needs both values in range: systolic from 90 up to but not
                        // including 120, and diastolic from 60 up to but not including 80. For
                        // example, 115/75 gets (154,205,50).
                        row.Cells[4].Style.BackColor = Color.FromArgb(154, 205, 50);
                        row.Cells[5].Style.BackColor = Color.FromArgb(154, 205, 50);
                    }
                    else
                    {
                        // Every remaining pair lands here. For example, 125/70 is below both upper
                        // bands but outside the 90 to 120 systolic range, so it gets
                        // (238,221,130).
                        row.Cells[4].Style.BackColor = Color.FromArgb(238, 221, 130);
                        row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);

                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        else
        {
            // The non-BP layout adds a Mode column at index 4 and has a single value column at
            // index 5. The other indexes match the BP layout: 6 User Name, 7 Entry Type, 8 check
            // box, 9 Meter Id.
            DataGridViewTextBoxColumn Col1 = new DataGridViewTextBoxColumn();
            Col1.DataPropertyName = "SNo";
            Col1.HeaderText = "No.";
            Col1.Width = 50;
            Col1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col1.ReadOnly = true;
            DataGridViewTextBoxColumn Col2 = new DataGridViewTextBoxColumn();
            Col2.DataPropertyName = "MeterDate";
            Col2.HeaderText = "Date";
            Col2.Width = 160;
            Col2.ReadOnly = true;
            Col2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            DataGridViewTextBoxColumn Col3 = new DataGridViewTextBoxColumn();
            Col3.DataPropertyName = "MeterTime";
            Col3.HeaderText = "Time";
            Col3.Width = 150;
            Col3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col3.ReadOnly = true;
            DataGridViewTextBoxColumn Col4 = new DataGridViewTextBoxColumn();
            Col4.DataPropertyName = "MeterType";
            Col4.HeaderText = "Category";
            Col4.Width = 150;
            Col4.Visible = false;
            Col4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col4.ReadOnly = true;
            DataGridViewTextBoxColumn Col5 = new DataGridViewTextBoxColumn();
            Col5.DataPropertyName = "MeterVType";
            Col5.HeaderText = "Mode";
            Col5.Width = 200;
            Col5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col5.ReadOnly = true;
            DataGridViewTextBoxColumn Col6 = new DataGridViewTextBoxColumn();
            Col6.DataPropertyName = "MeterValue";
            // The header unit depends on both category and uglu. Uric Acid in "mmol" shows umol/L,
            // which matches the ×59.5 conversion in the fill loop.
            if (cmbMType.Text == "Cholesterol" || cmbMType.Text == "Glucose" || cmbMType.Text == "Uric Acid")
            {
                if (uglu == "mg")
                {
                    Col6.HeaderText = "Data (mg/dL)";
                }
                if (uglu == "mmol")
                {
                    if (cmbMType.Text == "Uric Acid")
                    {
                        Col6.HeaderText = "Data (umol/L)";
                    }
                    else
                    {
                        Col6.HeaderText = "Data (mmol/L)";
                    }
                }
            }
            // Hemoglobin shows g/dL for "mg" and mmol/L for "mmol". A category outside these
            // checks gets no unit text in its header.
            if (cmbMType.Text == "Hemoglobin")
            {
                if (uglu == "mg")
                {
                    Col6.HeaderText = "Data (g/dL)";
                }
                if (uglu == "mmol")
                {
                    Col6.HeaderText = "Data (mmol/L)";
                }
            }
            // HbA1c is shown as a percentage whatever uglu holds, and its value is not converted.
            if (cmbMType.Text == "HbA1c")
            {
                Col6.HeaderText = "Data (%)";
            }
            Col6.Width = 150;
            Col6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col6.ReadOnly = true;
            DataGridViewTextBoxColumn Col9 = new DataGridViewTextBoxColumn();
            Col9.DataPropertyName = "UserName";
            Col9.HeaderText = "User Name";
            Col9.Width = 180;
            Col9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col9.Visible = false;
            Col9.ReadOnly = true;
            DataGridViewTextBoxColumn Col10 = new DataGridViewTextBoxColumn();
            Col10.DataPropertyName = "EntryType";
            Col10.HeaderText = "Entry Type";
            Col10.Width = 180;
            Col10.Visible = true;
            Col10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col10.ReadOnly = true;

            DataGridViewCheckBoxColumn Col13 = new DataGridViewCheckBoxColumn();
            
            Col13.HeaderText = "Select All";
            Col13.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col13.Width = 70;
            DataGridViewTextBoxColumn Col12 = new DataGridViewTextBoxColumn();
            Col12.DataPropertyName = "mId";
            Col12.HeaderText = "Meter Id";
            Col12.Width = 120;
            Col12.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Col12.Visible = false;
            
            dgMeterData.Columns.Clear();
            dgMeterData.Columns.Add(Col1);
            dgMeterData.Columns.Add(Col2);
            dgMeterData.Columns.Add(Col3);
            dgMeterData.Columns.Add(Col4);
            dgMeterData.Columns.Add(Col5);
            dgMeterData.Columns.Add(Col6);
            dgMeterData.Columns.Add(Col9);
            dgMeterData.Columns.Add(Col10);
            dgMeterData.Columns.Add(Col13);
            dgMeterData.Columns.Add(Col12);
 
            // The mode filter works as in the BP branch. "All" matches every non-null Mode, and
            // any other text matches by prefix.
            string vType = "";
            if (cmbVType.Text != "All")
            {
                vType = cmbVType.Text;
            }

            // Only Data is selected here because these categories hold a single value per reading.
            string strSQL = "SELECT mId,Category,MeterDateTime,Data,UserName,Mode,";
            strSQL = strSQL + " Format(MeterDate,'DD/MM/YYYY') as DateValue,DateTimeValue,TimeValue,EntryType FROM ";
            strSQL = strSQL + " MeterMaster WHERE Category = ? AND ";
            strSQL = strSQL + " Mode like ? AND ";
            strSQL = strSQL + " UserName = ? AND ";
            strSQL = strSQL + " MeterDate BETWEEN #" + strDFrom + "# and #" + strDTo + "# ";
            strSQL = strSQL + " ORDER BY MeterDateTime desc;";
            DataSet ds = new DataSet();

            OleDbDataAdapter da = new OleDbDataAdapter(strSQL, connAccess);
            da.SelectCommand.Parameters.AddWithValue("@Category", cmbMType.Text);
            da.SelectCommand.Parameters.AddWithValue("@Mode", vType + "%");
            da.SelectCommand.Parameters.AddWithValue("@UserName", cmbUser.Text);
            da.Fill(ds);
            // The empty result is handled the same way as in the BP branch, including the one-time
            // silencing by intDFlag.
            if (ds.Tables[0].Rows.Count == 0)
            {
                if (intDFlag != 1)
                {
                    MessageBox.Show("Data not found.");
                }
                intDFlag = 0;
                return;
            }
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Rows are created and numbered newest first, as in the BP branch.
                dgMeterData.RowCount = ds.Tables[0].Rows.Count;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    try
                    {
                        dgMeterData[0, i].Value = (i + 1).ToString();
                        dgMeterData[1, i].Value = ds.Tables[0].Rows[i]["DateValue"].ToString();
                        dgMeterData[2, i].Value = ds.Tables[0].Rows[i]["TimeValue"].ToString();
                        dgMeterData[3, i].Value = ds.Tables[0].Rows[i]["Category"].ToString();
                        // Mode is written to index 4 before the value. Both the Cholesterol
                        // conversion and the colour pass read the row's Mode from there.
                        dgMeterData[4, i].Value = ds.Tables[0].Rows[i]["Mode"].ToString();
                        // The stored value is converted to the chosen unit. Examples: cholesterol
                        // 200 becomes 200 / 38.67 = 5.17 mmol/L, a triglyceride reading 177.14
                        // becomes 177.14 / 88.57 = 2.0 mmol/L, glucose 100 becomes 100 / 18.1 =
                        // 5.52 mmol/L, and uric acid 6 becomes 6 × 59.5 = 357.0 umol/L.
                        if (cmbMType.Text == "Cholesterol" || cmbMType.Text == "Glucose" || cmbMType.Text == "Uric Acid")
                        {
                            // In "mg" the stored value is kept as is: Cholesterol and Glucose are
                            // rounded to 1 decimal and Uric Acid to 2.
                            if (uglu == "mg")
                            {
                                if (cmbMType.Text == "Cholesterol" || cmbMType.Text == "Glucose")
                                {
                                    dgMeterData[5, i].Value = Math.Round(Convert.ToDouble(ds.Tables[0].Rows[i]["Data"].ToString()), 1);
                                }
                                if (cmbMType.Text == "Uric Acid")
                                {
                                    dgMeterData[5, i].Value = Math.Round(Convert.ToDouble(ds.Tables[0].Rows[i]["Data"].ToString()),2);
                                }
                            }
                            if (uglu == "mmol")
                            {
                                if (cmbMType.Text == "Cholesterol")
                                {
                                    // The divisor is chosen from each row's own Mode, not from
                                    // cmbVType. Under "All", triglyceride rows and other
                                    // cholesterol rows in the same list each get their own factor.
                                    dgMeterData[5, i].Value = Math.Round(Convert.ToDouble(ds.Tables[0].Rows[i]["Data"].ToString()) / (ds.Tables[0].Rows[i]["Mode"].ToString() == "Triglyceride" ? 88.57 : 38.67), 2);
                                }
                                if (cmbMType.Text == "Glucose")
                                {
                                    dgMeterData[5, i].Value = Math.Round(Convert.ToDouble(ds.Tables[0].Rows[i]["Data"].ToString()) / 18.1, 2);
                                }
                                if (cmbMType.Text == "Uric Acid")
                                {
                                    dgMeterData[5, i].Value = Math.Round(Convert.ToDouble(ds.Tables[0].Rows[i]["Data"].ToString())*59.5, 1);
                                }
                            }
                        }
                        // In "mmol", hemoglobin is multiplied by 0.621 and rounded to 2 decimals.
                        // For example, 14 becomes 8.69.
                        if (cmbMType.Text == "Hemoglobin")
                        {
                            if (uglu == "mg")
                            {
                                dgMeterData[5, i].Value = Math.Round(Convert.ToDouble(ds.Tables[0].Rows[i]["Data"].ToString()), 2);
                            }
                            if (uglu == "mmol")
                            {
                                dgMeterData[5, i].Value = Math.Round(Convert.ToDouble(ds.Tables[0].Rows[i]["Data"].ToString()) * 0.621, 2);
                            }
                        }
                        // HbA1c is only rounded to 2 decimals, with no unit conversion.
                        if (cmbMType.Text == "HbA1c")
                        {
                            dgMeterData[5, i].Value = Math.Round(Convert.ToDouble(ds.Tables[0].Rows[i]["Data"].ToString()), 2);
                        }

                        dgMeterData[6, i].Value = ds.Tables[0].Rows[i]["UserName"].ToString();
                        dgMeterData[7, i].Value = ds.Tables[0].Rows[i]["EntryType"].ToString();
                        // A category that matches none of the checks above leaves index 5 unset,
                        // while the other cells are still filled.
                        dgMeterData[9, i].Value = ds.Tables[0].Rows[i]["mId"].ToString();
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            // Cholesterol colouring depends on cmbVType, and each mode has its own band set. A
            // mode text other than Total, All, HDL, LDL or Triglyceride leaves the values
            // uncoloured.
            if (cmbMType.Text == "Cholesterol")
            {
                // Under "All", every row, including HDL, LDL and triglyceride rows, is compared
                // with these total-cholesterol bands.
                if (cmbVType.Text == "Total" || cmbVType.Text == "All")
                {
                    try
                    {
                        foreach (DataGridViewRow row in dgMeterData.Rows)
                        {
                            string strEntryType = row.Cells[7].Value.ToString();
                            string strValue = row.Cells[5].Value.ToString();
                            double dblValue = 0;
                            if (uglu == "mg")
                            {
                                dblValue = Convert.ToDouble(strValue);
                            }
                            if (uglu == "mmol")
                            {
                                // The displayed mmol/L value is turned back into mg/dL, by the
                                // factor of the row's mode, before it is compared with the bands.
                                // For example, 180 shows as 4.65 and is compared as 179.82.
                                dblValue = Convert.ToDouble(strValue) * (row.Cells[4].Value.ToString() == "Triglyceride" ? 88.57 : 38.67);
                            }
                            if (strEntryType == "Manual")
                            {
                                row.DefaultCellStyle.BackColor = Color.LightCyan;
                            }
                            // The bands run in mg/dL: below 160 is (238,221,130), 160 to under 200
                            // is (154,205,50), 200 to under 240 is (255,165,0), and 240 or more is
                            // (255,127,80). For example, 180 gets (154,205,50).
                            if (dblValue < 160)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                            }
                            else if (dblValue >= 160 && dblValue < 200)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(154, 205, 50);
                            }
                            else if (dblValue >= 200 && dblValue < 240)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(255, 165, 0);
                            }
                            else if (dblValue >= 240)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(255, 127, 80);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
                // HDL rows are coloured against limits that depend on strUSex.
                if (cmbVType.Text == "HDL")
                {
                    try
                    {
                        foreach (DataGridViewRow row in dgMeterData.Rows)
                        {
                            string strEntryType = row.Cells[7].Value.ToString();
                            string strValue = row.Cells[5].Value.ToString();
                            double dblValue = 0;
                            if (uglu == "mg")
                            {
                                dblValue = Convert.ToDouble(strValue);
                            }
                            if (uglu == "mmol")
                            {
                                // Only the 38.67 factor is used here, since every row listed under
                                // HDL is a non-triglyceride reading. For example, 1.29 becomes
                                // 49.88.
                                dblValue = Convert.ToDouble(strValue) * 38.67;
                            }
                            if (strEntryType == "Manual")
                            {
                                row.DefaultCellStyle.BackColor = Color.LightCyan;
                            }
                            // strUSex must be exactly "Male" or "FeMale". Any other value leaves
                            // the reading cell uncoloured.
                            if (strUSex == "Male")
                            {
                                // For Male, below 40 is (255,127,80), 40 to under 60 is
                                // (238,221,130), and 60 or more is (154,205,50).
                                if (dblValue < 40)
                                {
                                    row.Cells[5].Style.BackColor = Color.FromArgb(255, 127, 80);
                                }
                                else if (dblValue >= 40 && dblValue < 60)
                                {
                                    row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                                }
                                else if (dblValue >= 60)
                                {
                                    row.Cells[5].Style.BackColor = Color.FromArgb(154, 205, 50);
                                }
                            }
                            if (strUSex == "FeMale")
                            {
                                // For FeMale, the first test takes everything below 50, so the
                                // next test's lower bound of 40 is only reached from 50 upward.
                                // The effective bands are below 50 (255,127,80), 50 to under 60
                                // (238,221,130), and 60 or more (154,205,50).
                                if (dblValue < 50)
                                {
                                    row.Cells[5].Style.BackColor = Color.FromArgb(255, 127, 80);
                                }
                                else if (dblValue >= 40 && dblValue < 60)
                                {
                                    row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                                }
                                if (dblValue >= 60)
                                {
                                    row.Cells[5].Style.BackColor = Color.FromArgb(154, 205, 50);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
                // LDL rows use one band set for everyone, with the value turned back into mg/dL by
                // 38.67 when it is shown in mmol/L.
                if (cmbVType.Text == "LDL")
                {
                    try
                    {
                        foreach (DataGridViewRow row in dgMeterData.Rows)
                        {
                            string strEntryType = row.Cells[7].Value.ToString();
                            string strValue = row.Cells[5].Value.ToString();
                            double dblValue = 0;
                            if (uglu == "mg")
                            {
                                dblValue = Convert.ToDouble(strValue);
                            }
                            if (uglu == "mmol")
                            {
                                dblValue = Convert.ToDouble(strValue) * 38.67;
                            }
                            if (strEntryType == "Manual")
                            {
                                row.DefaultCellStyle.BackColor = Color.LightCyan;
                            }
                            // Lower is better here: below 100 is (154,205,50), 100 to under 130 is
                            // (238,221,130), and 130 to under 160 is (255,165,0).
                            if (dblValue < 100)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(154, 205, 50);
                            }
                            else if (dblValue >= 100 && dblValue < 130)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                            }
                            else if (dblValue >= 130 && dblValue < 160)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(255, 165, 0);
                            }
                            else if (dblValue >= 160 && dblValue < 200)
                            {
                                // The last two tests give the same colour, so any value of 160 or
                                // more ends as (255,127,80).
                                row.Cells[5].Style.BackColor = Color.FromArgb(255, 127, 80);
                            }
                            else if (dblValue >= 200)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(255, 127, 80);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
                if (cmbVType.Text == "Triglyceride")
                {
                   
                    try
                    {
                        foreach (DataGridViewRow row in dgMeterData.Rows)
                        {
                            string strEntryType = row.Cells[7].Value.ToString();
                            string strValue = row.Cells[5].Value.ToString();
                            double dblValue = 0;
                            if (uglu == "mg")
                            {
                                dblValue = Convert.ToDouble(strValue);
                            }
                            if (uglu == "mmol")
                            {
                                // Triglyceride uses its own factor of 88.57 to return to mg/dL.
                                // For example, 2.0 becomes 177.14.
                                dblValue = Convert.ToDouble(strValue) * 88.57;
                            }
                            if (strEntryType == "Manual")
                            {
                                row.DefaultCellStyle.BackColor = Color.LightCyan;
                            }
                            // The bands are below 150 (154,205,50), 150 to under 200
                            // (238,221,130), 200 to under 500 (255,165,0), and 500 or more
                            // (255,127,80). For example, 177.14 gets (238,221,130).
                            if (dblValue < 150)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(154, 205, 50);
                            }
                            else if (dblValue >= 150 && dblValue < 200)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                            }
                            else if (dblValue >= 200 && dblValue < 500)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(255, 165, 0);
                            }
                            else if (dblValue >= 500)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(255, 127, 80);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            // Glucose colouring has two steps. The low bands apply to every mode, and a
            // meal-dependent upper band follows.
            if (cmbMType.Text == "Glucose")
            {
                try
                {
                    foreach (DataGridViewRow row in dgMeterData.Rows)
                    {
                        string strEntryType = row.Cells[7].Value.ToString();
                        string strValue = row.Cells[5].Value.ToString();
                        double dblValue = 0;
                        if (uglu == "mg")
                        {
                            dblValue = Convert.ToDouble(strValue);
                        }
                        if (uglu == "mmol")
                        {
                            // The display value is turned back into mg/dL with 18.1. For example,
                            // 120 shows as 6.63 and is compared as 120.003.
                            dblValue = Convert.ToDouble(strValue) * 18.1;
                        }
                        if (strEntryType == "Manual")
                        {
                            row.DefaultCellStyle.BackColor = Color.LightCyan;
                        }
                        // Below 50 is (255,127,80), and 50 to under 70 is (238,221,130). The meal
                        // checks below start at 70, so they never overwrite these low colours.
                        if (dblValue < 50)
                        {
                            row.Cells[5].Style.BackColor = Color.FromArgb(255, 127, 80);
                        }
                        else if (dblValue < 70)
                        {
                            row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                        }
                        // Before a meal, 70 to 99 is (154,205,50) and above 99 is (255,127,80).
                        // For example, 120 is marked (255,127,80) here.
                        if (cmbVType.Text == "Before Meal")
                        {
                            if (dblValue >= 70 && dblValue <= 99)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(154, 205, 50);
                            }
                            else if (dblValue > 99)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(255, 127, 80);
                            }
                        }
                        // After a meal or under "All", the upper limit is 140, so 120 is
                        // (154,205,50). A mode text not listed in either check gets only the
                        // low-band colours.
                        if (cmbVType.Text == "After Breakfast" || cmbVType.Text == "After Lunch" || cmbVType.Text == "After Dinner" || cmbVType.Text == "All")
                        {
                            if (dblValue >= 70 && dblValue <= 140)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(154, 205, 50);
                            }
                            else if (dblValue > 140)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(255, 127, 80);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
            // HbA1c values are parsed directly, since they are never unit-converted.
            if (cmbMType.Text == "HbA1c")
            {
                try
                {
                    foreach (DataGridViewRow row in dgMeterData.Rows)
                    {
                        string strEntryType = row.Cells[7].Value.ToString();
                        string strValue = row.Cells[5].Value.ToString();
                        double dblValue = Convert.ToDouble(strValue);
                        if (strEntryType == "Manual")
                        {
                            row.DefaultCellStyle.BackColor = Color.LightCyan;
                        }
                        // Below 5.7 is (154,205,50), 5.7 to under 6.5 is (238,221,130), and 6.5 or
                        // more is (255,127,80). For example, 6.0 gets (238,221,130).
                        if (dblValue < 5.7)
                        {
                            row.Cells[5].Style.BackColor = Color.FromArgb(154, 205, 50);
                        }
                        else if (dblValue >= 5.7 && dblValue < 6.5)
                        {
                            row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                        }
                        else if (dblValue >= 6.5)
                        {
                            row.Cells[5].Style.BackColor = Color.FromArgb(255, 127, 80);
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
            // Uric acid limits depend on strUSex. Values outside the normal range on either side
            // get the same (238,221,130).
            if (cmbMType.Text == "Uric Acid")
            {
                try
                {
                    foreach (DataGridViewRow row in dgMeterData.Rows)
                    {
                        string strEntryType = row.Cells[7].Value.ToString();
                        string strValue = row.Cells[5].Value.ToString();
                        double dblValue = 0;
                        if (uglu == "mg")
                        {
                            dblValue = Convert.ToDouble(strValue);
                        }
                        if (uglu == "mmol")
                        {
                            // The umol/L display is divided by 59.5 to return to mg/dL. For
                            // example, 357.0 becomes 6.0.
                            dblValue = Convert.ToDouble(strValue)/59.5;
                        }
                        if (strEntryType == "Manual")
                        {
                            row.DefaultCellStyle.BackColor = Color.LightCyan;
                        }
                        // For Male, 3 to 7.2 inclusive is (154,205,50), and anything outside that
                        // range is (238,221,130).
                        if (strUSex == "Male")
                        {
                            if (dblValue < 3)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                            }
                            else if (dblValue >= 3 && dblValue <= 7.2)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(154, 205, 50);
                            }
                            else if (dblValue > 7.2)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                            }
                        }
                        // For FeMale, 2 to 6 inclusive is (154,205,50). For example, 6.0 is still
                        // inside the range, while 6.1 gets (238,221,130).
                        if (strUSex == "FeMale")
                        {
                            if (dblValue < 2)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                            }
                            else if (dblValue >= 2 && dblValue <= 6)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(154, 205, 50);
                            }
                            else if (dblValue > 6)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
            // Hemoglobin limits depend on strUSex. Values below or above the range share the
            // (238,221,130) colour.
            if (cmbMType.Text == "Hemoglobin")
            {
                try
                {
                    foreach (DataGridViewRow row in dgMeterData.Rows)
                    {
                        string strEntryType = row.Cells[7].Value.ToString();
                        string strValue = row.Cells[5].Value.ToString();
                        double dblValue = 0;
                        if (uglu == "mg")
                        {
                            dblValue = Convert.ToDouble(strValue);
                        }
                        if (uglu == "mmol")
                        {
                            // The mmol/L display is divided by 0.621 to return to g/dL. For
                            // example, 8.69 becomes 13.99, which falls in the Male normal range.
                            dblValue = Convert.ToDouble(strValue) / 0.621;
                        }
                        if (strEntryType == "Manual")
                        {
                            row.DefaultCellStyle.BackColor = Color.LightCyan;
                        }
                        // For Male, 13.5 to 16.5 inclusive is (154,205,50), and anything outside
                        // that range is (238,221,130).
                        if (strUSex == "Male")
                        {
                            if (dblValue < 13.5)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                            }
                            else if (dblValue >= 13.5 && dblValue <= 16.5)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(154, 205, 50);
                            }
                            else if (dblValue > 16.5)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                            }
                        }
                        // For FeMale, 12.1 to 15.1 inclusive is (154,205,50). For example, 15.5
                        // gets (238,221,130) here but (154,205,50) under the Male range.
                        if (strUSex == "FeMale")
                        {
                            if (dblValue < 12.1)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                            }
                            else if (dblValue >= 12.1 && dblValue <= 15.1)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(154, 205, 50);
                            }
                            else if (dblValue > 15.1)
                            {
                                row.Cells[5].Style.BackColor = Color.FromArgb(238, 221, 130);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }
    }
    }
}
