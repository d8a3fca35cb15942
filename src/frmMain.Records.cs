/*
 * Handles the main form's record screens: deleting and editing checked rows of the meter grid
 * against MeterMaster, validating and converting an edited reading before writing it back,
 * previewing CSV imports that are not yet in the database, printing the list grid, and opening the
 * help, users and sync panels. Edit stores the chosen grid row index in rowNum and its mId in
 * strGMId, and Update reads both, so Edit has to run first. The print button resets the cnt row
 * cursor that PrintPage advances across pages. Import stores the chosen path in strImportfileName
 * before funImpData reads it. Most panel openers hide pbSType, call t.Suspend while ignoring its
 * errors, call funDisable, show their panel and start tmTimer.
 */
namespace DalnoLio
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;

    public partial class frmMain : Form
    {
        /// <summary>
        /// Deletes every meter row whose column 8 reads as true, using the mId in column 9, after
        /// checking that at least one row is checked and asking the user to confirm.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            int intSelected = 0;
            // The first pass only checks whether any row is checked, so the user is never asked to
            // confirm when nothing would be deleted.
            for (int i = 0; i < this.dgMeterData.Rows.Count; i++)
            {
                if (Convert.ToBoolean(this.dgMeterData.Rows[i].Cells[8].Value))
                {
                    intSelected = 1;
                    break;
                }
            }
            if (intSelected == 0)
            {
                MessageBox.Show("Please select the record.");
                return;
            }
            if (MessageBox.Show("Are you sure you want to delete the record ?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The loop only reads the grid; rows are removed from the database, and the grid
                // is not rebuilt until funListShow runs after the loop, so row indices stay stable
                // while it runs.
                for (int i = 0; i < this.dgMeterData.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(this.dgMeterData.Rows[i].Cells[8].Value))
                    {
                        // Column 9 holds the record key that goes into the where clause; the same
                        // column feeds strGMId in the edit path.
                        double dblMId = Convert.ToDouble(this.dgMeterData.Rows[i].Cells[9].Value.ToString());
                        string strSql = "delete from meterMaster where mId = " + dblMId;
                        DataSet dsDelete = new DataSet();
                        OleDbDataAdapter daDelete = new OleDbDataAdapter(strSql, this.connAccess);
                        // Fill is used here to run the delete statement; no rows come back, so
                        // dsDelete stays empty.
                        daDelete.Fill(dsDelete);
                    }
                }
                MessageBox.Show("Record Deleted");
                // intDFlag is set before funListShow so that the refresh runs with the flag
                // already at 1.
                this.intDFlag = 1;
                this.funListShow();
            }
        }

        /// <summary>
        /// Loads the single checked meter row into the manual entry panel and switches the form
        /// into update mode; btnUpdate_Click later writes the record identified by strGMId and
        /// patches grid row rowNum.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            int intSelected = 0;
            for (int i = 0; i < this.dgMeterData.Rows.Count; i++)
            {
                if (Convert.ToBoolean(this.dgMeterData.Rows[i].Cells[8].Value))
                {
                    intSelected = 1;
                    break;
                }
            }
            if (intSelected == 0)
            {
                MessageBox.Show("Please select the record.");
                return;
            }
            // rowNum ends up as the index of the checked row; it is reset to 0 on every exit that
            // does not reach edit mode.
            this.rowNum = 0;
            int intCount = 0;
            for (int i = 0; i < this.dgMeterData.Rows.Count; i++)
            {
                if (!Convert.ToBoolean(this.dgMeterData.Rows[i].Cells[8].Value))
                {
                    continue;
                }
                intCount++;
                this.rowNum = i;
                // Meeting a second checked row stops the edit with a message; the first row's
                // values are already in the form controls, but the panel and button changes at the
                // end are not made.
                if (intCount == 2)
                {
                    MessageBox.Show("You can edit one record at a time.");
                    this.rowNum = 0;
                    return;
                }
                DataGridViewRow row = this.dgMeterData.Rows[i];
                this.cmbMMType.Text = row.Cells[3].Value.ToString();
                // The date cell is read as day/month/year: piece 2 is the year, piece 1 the month
                // and piece 0 the day passed to the DateTime constructor.
                string[] arrDate = row.Cells[1].Value.ToString().Split('/');
                DateTime dtDate = new DateTime(Convert.ToInt32(arrDate[2]), Convert.ToInt32(arrDate[1]), Convert.ToInt32(arrDate[0]));
                this.txtDate.Value = dtDate;
                this.txtTime.Text = row.Cells[2].Value.ToString();
                // For every category but BP, column 4 holds the mode and column 5 the value. For
                // BP, columns 4 and 5 hold the first and second values and there is no mode.
                if (this.cmbMType.Text != "BP")
                {
                    this.cmbMValue.Text = row.Cells[4].Value.ToString();
                    this.txtValue.Text = row.Cells[5].Value.ToString();
                }
                else
                {
                    this.cmbMValue.Text = "";
                    this.txtValue.Text = row.Cells[4].Value.ToString();
                    this.txtValue1.Text = row.Cells[5].Value.ToString();
                }
                // Only the first unitMaster row is read; if the table is empty both categories
                // stay empty and each reading falls back to its first unit, mg/dL, g/dL or kPa.
                string strCategory1 = "";
                string strCategory2 = "";
                string strSql = "select category1,category2,userWeight,userHeight from unitMaster";
                DataSet dsUnit = new DataSet();
                OleDbDataAdapter daUnit = new OleDbDataAdapter(strSql, this.connAccess);
                daUnit.Fill(dsUnit);
                if (dsUnit.Tables[0].Rows.Count > 0)
                {
                    strCategory1 = dsUnit.Tables[0].Rows[0]["category1"].ToString();
                    strCategory2 = dsUnit.Tables[0].Rows[0]["category2"].ToString();
                }
                // Each category rebuilds the unit list and picks a default from the stored
                // preference: category1 equal to "mmol" selects the molar unit for glucose,
                // cholesterol, uric acid and hemoglobin, and category2 equal to "mmhg" selects
                // mmHg for BP.
                if (this.cmbMMType.Text == "Glucose")
                {
                    this.cmbUType.Items.Clear();
                    this.cmbUType.Items.Add("mg/dL");
                    this.cmbUType.Items.Add("mmol/L");
                    this.lblLimit.Text = "Glucose limit : 1-999 mg/dl.";
                    this.cmbUType.Text = "mg/dL";
                    if (strCategory1 == "mmol")
                    {
                        this.cmbUType.Text = "mmol/L";
                    }
                }
                if (this.cmbMMType.Text == "BP")
                {
                    this.cmbUType.Items.Clear();
                    this.cmbUType.Items.Add("kPa");
                    this.cmbUType.Items.Add("mmHg");
                    this.lblLimit.Text = "BP limit : 20-399 mmHg.";
                    this.cmbUType.Text = "kPa";
                    if (strCategory2 == "mmhg")
                    {
                        this.cmbUType.Text = "mmHg";
                    }
                }
                if (this.cmbMMType.Text == "Cholesterol")
                {
                    this.cmbUType.Items.Clear();
                    this.cmbUType.Items.Add("mg/dL");
                    this.cmbUType.Items.Add("mmol/L");
                    this.lblLimit.Text = "Cholesterol limit : 1-799 mg/dl.";
                    this.cmbUType.Text = "mg/dL";
                    if (strCategory1 == "mmol")
                    {
                        this.cmbUType.Text = "mmol/L";
                    }
                }
                if (this.cmbMMType.Text == "Uric Acid")
                {
                    this.cmbUType.Items.Clear();
                    this.cmbUType.Items.Add("mg/dL");
                    this.cmbUType.Items.Add("umol/L");
                    this.cmbUType.Text = "mg/dL";
                    if (strCategory1 == "mmol")
                    {
                        this.cmbUType.Text = "umol/L";
                    }
                }
                if (this.cmbMMType.Text == "Hemoglobin")
                {
                    this.cmbUType.Items.Clear();
                    this.cmbUType.Items.Add("g/dL");
                    this.cmbUType.Items.Add("mmol/L");
                    this.cmbUType.Text = "g/dL";
                    if (strCategory1 == "mmol")
                    {
                        this.cmbUType.Text = "mmol/L";
                    }
                }
                // HbA1c has one unit, so no stored preference is consulted.
                if (this.cmbMMType.Text == "HbA1c")
                {
                    this.cmbUType.Items.Clear();
                    this.cmbUType.Items.Add("%");
                    this.cmbUType.Text = "%";
                    this.lblLimit.Text = "HbA1c limit : 1.0%-99.9% (rounded to nearest tenth).";
                }
                // The key is kept as text and converted to a number only when the update query
                // runs.
                this.strGMId = row.Cells[9].Value.ToString();
            }
            // Category and mode are locked so that only the date, time and values can change for
            // an existing record.
            this.cmbMValue.Enabled = false;
            this.cmbMMType.Enabled = false;
            this.btnEdit.Visible = false;
            this.btnDelete.Visible = false;
            this.funDisable();
            this.pnlManual.Visible = true;
            this.btnUpdate.Visible = true;
            this.btnAdd.Visible = false;
        }

        private void txtDFrom_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {

        }

        /// <summary>
        /// Validates the edited reading, converts it to the category's stored unit, updates the
        /// MeterMaster row whose mId is strGMId, then writes the typed values back into grid row
        /// rowNum.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Checks run from user to category, mode, date, time and values, and the first empty
            // field stops the update with its own message.
            if (this.cmbUser.Text == "")
            {
                MessageBox.Show("Please select username.");
                return;
            }
            if (this.cmbMMType.Text == "")
            {
                MessageBox.Show("Please select Category.");
                return;
            }
            // A mode is required only for glucose and cholesterol; other categories may leave it
            // empty.
            if ((this.cmbMMType.Text == "Glucose" || this.cmbMMType.Text == "Cholesterol") && this.cmbMValue.Text == "")
            {
                MessageBox.Show("Please select Mode.");
                return;
            }
            if (this.txtDate.Text == "")
            {
                MessageBox.Show("Please enter date.");
                return;
            }
            if (this.txtTime.Text == "")
            {
                MessageBox.Show("Please enter time.");
                return;
            }
            if (this.cmbMMType.Text == "BP")
            {
                if (this.txtValue.Text == "")
                {
                    MessageBox.Show("Please enter Systolic data.");
                    return;
                }
                if (this.txtValue1.Text == "")
                {
                    MessageBox.Show("Please enter Diastolic data.");
                    return;
                }
            }
            else if (this.txtValue.Text == "")
            {
                MessageBox.Show("Please enter data.");
                return;
            }
            // The limits are in the units a reading is stored in, so a number typed in another
            // unit is checked as the unit conversion below will store it: 5.5 mmol/L glucose as
            // 99.55 mg/dL, 16 kPa as 120 mmHg.
            if (this.cmbMMType.Text == "Glucose")
            {
                double dblUnit = this.cmbUType.Text == "mmol/L" ? 18.1 : 1d;
                if (Convert.ToDouble(this.txtValue.Text) * dblUnit < 1d)
                {
                    MessageBox.Show("Glucose limit can not be less than 1 mg/dl. please enter correct value.");
                    return;
                }
                if (Convert.ToDouble(this.txtValue.Text) * dblUnit > 999d)
                {
                    MessageBox.Show("Glucose limit can not be greater than 999 mg/dl. please enter correct value.");
                    return;
                }
            }
            if (this.cmbMMType.Text == "BP")
            {
                double dblUnit = this.cmbUType.Text == "kPa" ? 7.5 : 1d;
                if (Convert.ToDouble(this.txtValue.Text) * dblUnit < 20d)
                {
                    MessageBox.Show("BP Systolic limit can not be less than 20 mmHg. please enter correct value.");
                    return;
                }
                if (Convert.ToDouble(this.txtValue.Text) * dblUnit > 399d)
                {
                    MessageBox.Show("BP Systolic limit can not be greater than 399 mmHg. please enter correct value.");
                    return;
                }
                if (Convert.ToDouble(this.txtValue1.Text) * dblUnit < 20d)
                {
                    MessageBox.Show("BP Diastolic limit can not be less than 20 mmHg. please enter correct value.");
                    return;
                }
                if (Convert.ToDouble(this.txtValue1.Text) * dblUnit > 399d)
                {
                    MessageBox.Show("BP Diastolic limit can not be greater than 399 mmHg. please enter correct value.");
                    return;
                }
            }
            if (this.cmbMMType.Text == "Cholesterol")
            {
                // The factor depends on both the unit and the mode: mg/dL gives 1, mmol/L with
                // Triglyceride gives 88.57, and any other mmol/L mode gives 38.67, so 5.0 mmol/L
                // is checked as 193.35 mg/dL.
                double dblUnit = this.cmbUType.Text != "mmol/L" ? 1d : this.cmbMValue.Text == "Triglyceride" ? 88.57 : 38.67;
                if (Convert.ToDouble(this.txtValue.Text) * dblUnit < 1d)
                {
                    MessageBox.Show("Cholesterol limit can not be less than 1 mg/dl. please enter correct value.");
                    return;
                }
                if (Convert.ToDouble(this.txtValue.Text) * dblUnit > 799d)
                {
                    MessageBox.Show("Cholesterol limit can not be greater than 799 mg/dl. please enter correct value.");
                    return;
                }
            }
            if (this.cmbMMType.Text == "Uric Acid")
            {
                // Micromoles are divided by 59.5, so 59.5 umol/L checks as exactly 1 mg/dL, the
                // lowest value accepted.
                double dblUnit = this.cmbUType.Text == "umol/L" ? 1 / 59.5 : 1d;
                if (Convert.ToDouble(this.txtValue.Text) * dblUnit < 1d)
                {
                    MessageBox.Show("Uric Acid limit can not be less than 1 mg/dl. please enter correct value.");
                    return;
                }
                if (Convert.ToDouble(this.txtValue.Text) * dblUnit > 39d)
                {
                    MessageBox.Show("Uric Acid limit can not be greater than 39 mg/dl. please enter correct value.");
                    return;
                }
            }
            if (this.cmbMMType.Text == "Hemoglobin")
            {
                // Millimoles are divided by 0.621, so 9 mmol/L checks as about 14.49 against the 1
                // to 49 range.
                double dblUnit = this.cmbUType.Text == "mmol/L" ? 1 / 0.621 : 1d;
                if (Convert.ToDouble(this.txtValue.Text) * dblUnit < 1d)
                {
                    MessageBox.Show("Hemoglobin limit can not be less than 1 mg/dl. please enter correct value.");
                    return;
                }
                if (Convert.ToDouble(this.txtValue.Text) * dblUnit > 49d)
                {
                    MessageBox.Show("Hemoglobin limit can not be greater than 49 mg/dl. please enter correct value.");
                    return;
                }
            }
            // HbA1c has no unit conversion, so the typed percentage is checked as it is.
            if (this.cmbMMType.Text == "HbA1c")
            {
                if (Convert.ToDouble(this.txtValue.Text) < 1d)
                {
                    MessageBox.Show("HbA1c limit can not be less than 1.0 %. please enter correct value.");
                    return;
                }
                if (Convert.ToDouble(this.txtValue.Text) > 99.9)
                {
                    MessageBox.Show("HbA1c limit can not be greater than 99.9 %. please enter correct value.");
                    return;
                }
            }
            try
            {
                // An empty second value is stored as 0; the "0" test below keeps that 0 out of the
                // unit conversion.
                string strValue1 = this.txtValue1.Text == "" ? "0" : this.txtValue1.Text;
                double dblData = 0d;
                double dblData1 = 0d;
                // Each category is stored in one unit: mg/dL for glucose, cholesterol and uric
                // acid, g/dL for hemoglobin and mmHg for BP. A unit text that matches no branch
                // leaves both values at 0.
                if (this.cmbMMType.Text == "Glucose")
                {
                    if (this.cmbUType.Text == "mg/dL")
                    {
                        dblData = Convert.ToDouble(this.txtValue.Text);
                        dblData1 = Convert.ToDouble(strValue1);
                    }
                    if (this.cmbUType.Text == "mmol/L")
                    {
                        dblData1 = Convert.ToDouble(strValue1);
                        if (strValue1 != "0")
                        {
                            dblData1 *= 18.1;
                        }
                        dblData = Convert.ToDouble(this.txtValue.Text) * 18.1;
                    }
                }
                if (this.cmbMMType.Text == "Cholesterol")
                {
                    if (this.cmbUType.Text == "mg/dL")
                    {
                        dblData = Convert.ToDouble(this.txtValue.Text);
                        dblData1 = Convert.ToDouble(strValue1);
                    }
                    if (this.cmbUType.Text == "mmol/L")
                    {
                        // Triglyceride has its own factor: 2.0 mmol/L is stored as 2.0 × 88.57 =
                        // 177.14 mg/dL.
                        double dblMmol = this.cmbMValue.Text == "Triglyceride" ? 88.57 : 38.67;
                        dblData1 = Convert.ToDouble(strValue1);
                        if (strValue1 != "0")
                        {
                            dblData1 *= dblMmol;
                        }
                        dblData = Convert.ToDouble(this.txtValue.Text) * dblMmol;
                    }
                }
                if (this.cmbMMType.Text == "Uric Acid")
                {
                    if (this.cmbUType.Text == "mg/dL")
                    {
                        dblData = Convert.ToDouble(this.txtValue.Text);
                        dblData1 = Convert.ToDouble(strValue1);
                    }
                    if (this.cmbUType.Text == "umol/L")
                    {
                        dblData1 = Convert.ToDouble(strValue1);
                        if (strValue1 != "0")
                        {
                            dblData1 /= 59.5;
                        }
                        // Example: 300 umol/L uric acid is stored as 300 / 59.5, about 5.04 mg/dL.
                        dblData = Convert.ToDouble(this.txtValue.Text) / 59.5;
                    }
                }
                if (this.cmbMMType.Text == "Hemoglobin")
                {
                    if (this.cmbUType.Text == "g/dL")
                    {
                        dblData = Convert.ToDouble(this.txtValue.Text);
                        dblData1 = Convert.ToDouble(strValue1);
                    }
                    if (this.cmbUType.Text == "mmol/L")
                    {
                        dblData1 = Convert.ToDouble(strValue1);
                        if (strValue1 != "0")
                        {
                            dblData1 /= 0.621;
                        }
                        // Example: 9 mmol/L hemoglobin is stored as 9 / 0.621, about 14.49 g/dL.
                        dblData = Convert.ToDouble(this.txtValue.Text) / 0.621;
                    }
                }
                if (this.cmbMMType.Text == "HbA1c" && this.cmbUType.Text == "%")
                {
                    // HbA1c is stored to one decimal place: 6.54 becomes 6.5.
                    dblData = Math.Round(Convert.ToDouble(this.txtValue.Text), 1);
                    dblData1 = Math.Round(Convert.ToDouble(strValue1), 1);
                }
                if (this.cmbMMType.Text == "BP")
                {
                    if (this.cmbUType.Text == "mmHg")
                    {
                        dblData = Convert.ToDouble(this.txtValue.Text);
                        dblData1 = Convert.ToDouble(strValue1);
                    }
                    if (this.cmbUType.Text == "kPa")
                    {
                        dblData1 = Convert.ToDouble(strValue1);
                        if (strValue1 != "0")
                        {
                            dblData1 *= 7.5;
                        }
                        // 16 kPa systolic is stored as 16 × 7.5 = 120 mmHg.
                        dblData = Convert.ToDouble(this.txtValue.Text) * 7.5;
                    }
                }
                // The time is formatted on a 24-hour clock, so 2:05 PM becomes "14:05"; the same
                // text fills TimeValue, the date-time text and the grid cell.
                string strTime = this.txtTime.Value.ToString("HH:mm");
                string strDateTime = this.txtDate.Text + " " + strTime;
                // OLE DB parameters are positional, so the AddWithValue calls below must stay in
                // the same order as the question marks: two date-times, the converted value, three
                // texts, the second value and the key.
                string strSql = "update MeterMaster set MeterDateTime = ?,MeterDate = ?,";
                strSql += " Data = ?,DateValue = ?,";
                strSql += " DateTimeValue = ?,TimeValue = ?,";
                strSql += " Data1 = ? where mId = ?";
                DataSet dsUpdate = new DataSet();
                OleDbDataAdapter daUpdate = new OleDbDataAdapter(strSql, this.connAccess);
                daUpdate.SelectCommand.Parameters.AddWithValue("?", Convert.ToDateTime(strDateTime));
                daUpdate.SelectCommand.Parameters.AddWithValue("?", Convert.ToDateTime(this.txtDate.Text));
                daUpdate.SelectCommand.Parameters.AddWithValue("?", dblData);
                daUpdate.SelectCommand.Parameters.AddWithValue("?", this.txtDate.Text);
                daUpdate.SelectCommand.Parameters.AddWithValue("?", strDateTime);
                daUpdate.SelectCommand.Parameters.AddWithValue("?", strTime);
                daUpdate.SelectCommand.Parameters.AddWithValue("?", dblData1);
                daUpdate.SelectCommand.Parameters.AddWithValue("?", Convert.ToDouble(this.strGMId));
                // Fill runs the update statement through the adapter's select command; no rows
                // come back.
                daUpdate.Fill(dsUpdate);
                MessageBox.Show("Record updated.");
                // The grid gets the values as typed, not the converted values that were stored, so
                // a reading entered in mmol/L shows its mmol/L number until the grid is reloaded.
                this.dgMeterData[1, this.rowNum].Value = this.txtDate.Text;
                this.dgMeterData[2, this.rowNum].Value = strTime;
                if (this.cmbMType.Text != "BP")
                {
                    this.dgMeterData[4, this.rowNum].Value = this.cmbMValue.Text;
                    this.dgMeterData[5, this.rowNum].Value = this.txtValue.Text;
                }
                else
                {
                    this.dgMeterData[4, this.rowNum].Value = this.txtValue.Text;
                    this.dgMeterData[5, this.rowNum].Value = this.txtValue1.Text;
                }
                // The grid cells are patched before the three show methods are called.
                this.funLineShow();
                this.funPieShow();
                this.funListShow();
            }
            catch (Exception ex)
            {
                // Conversion errors from the value parsing and database errors from the update
                // both end here as a message, and the grid is left unchanged.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the help panel showing one image from the images folder under Program.strFName.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.pbSType.Visible = false;
            try
            {
                // Any exception from Suspend is swallowed so that the panel still opens.
                this.t.Suspend();
            }
            catch (Exception)
            {
            }
            this.funDisable();
            this.pnlHelpNew.Visible = true;
            // Uri.AbsoluteUri turns the local path into an escaped file URI that the browser
            // control can load as an img source.
            string strRow = string.Format("<tr><td><img src=\"{0}\" /></td></tr>", new Uri(Program.strFName + "\\images\\1.png").AbsoluteUri);
            this.wbHelp.DocumentText = "<html><body><table>" + strRow + "</table></body></html>";
            this.tmTimer.Interval = 50;
            this.tmTimer.Enabled = true;
        }

        /// <summary>
        /// Opens the import panel with a cleared preview grid and asks for a CSV file; the path is
        /// stored in strImportfileName before funImpData reads it.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            this.pbSType.Visible = false;
            try
            {
                this.t.Suspend();
            }
            catch (Exception)
            {
            }
            this.chkImport.Checked = false;
            this.strImportfileName = "";
            this.dgvImportData.RowCount = 0;
            this.funDisable();
            this.pnlImport.Visible = true;
            this.oFD.Filter = "CSV files (*.csv)|*.csv";
            this.oFD.Title = "MultiCheck Manager [Please select a csv file.]";
            this.oFD.FileName = "";
            // If the dialog is cancelled, the panel stays open with an empty grid and tmTimer is
            // not started.
            if (this.oFD.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            this.strImportfileName = this.oFD.FileName;
            this.funImpData();
            this.tmTimer.Interval = 50;
            this.tmTimer.Enabled = true;
        }

        /// <summary>
        /// Reads the CSV file line by line and lists in dgvImportData only the readings that
        /// MeterMaster does not already hold. Fields are category, value, date, time, a field shown
        /// in grid column 6, and remark.
        /// </summary>
        private void funImpData()
        {
            int intLine = 0;
            this.dgvImportData.RowCount = 0;
            StreamReader reader = new StreamReader(File.OpenRead(this.strImportfileName));
            while (!reader.EndOfStream)
            {
                string strLine = reader.ReadLine();
                string[] arrFields = strLine.Split(',');
                // The first non-empty line is skipped as a header; empty lines are skipped and do
                // not count, so a blank line before the header leaves the next line treated as the
                // header.
                if (intLine > 0 && strLine != "")
                {
                    string[] arrDate = arrFields[2].Split('/');
                    // The file date is day/month/year; swapping the first two pieces gives
                    // month/day/year, which the invariant culture parses.
                    string strDateTime = arrDate[1] + "/" + arrDate[0] + "/" + arrDate[2] + " " + arrFields[3];
                    DateTime dtMeter = DateTime.Parse(strDateTime, CultureInfo.InvariantCulture);
                    string strSql;
                    string strRemark = arrFields[5];
                    DataSet dsCheck = new DataSet();
                    OleDbDataAdapter daCheck;
                    // BP values hold both readings joined by a dash: "120-80" gives Data 120 and
                    // Data1 80, and all four fields must match for a duplicate.
                    if (arrFields[0] == "BP")
                    {
                        string[] arrValues = arrFields[1].Split('-');
                        double dblData = Convert.ToDouble(arrValues[0]);
                        double dblData1 = Convert.ToDouble(arrValues[1]);
                        strSql = "select * from MeterMaster where Category = ? and ";
                        strSql += " MeterDateTime = ? and ";
                        strSql += " Data = ? and ";
                        strSql += " Data1 = ? ";
                        daCheck = new OleDbDataAdapter(strSql, this.connAccess);
                        daCheck.SelectCommand.Parameters.AddWithValue("?", arrFields[0]);
                        daCheck.SelectCommand.Parameters.AddWithValue("?", dtMeter);
                        daCheck.SelectCommand.Parameters.AddWithValue("?", dblData);
                        daCheck.SelectCommand.Parameters.AddWithValue("?", dblData1);
                    }
                    else
                    {
                        // For other categories only the text before the first dash is compared
                        // with the stored Category, while the grid shows the full field.
                        string[] arrCategory = arrFields[0].Split('-');
                        double dblData = Convert.ToDouble(arrFields[1]);
                        strSql = "select * from MeterMaster where Category = ? and ";
                        strSql += " MeterDateTime = ? and ";
                        strSql += " Data = ? ";
                        daCheck = new OleDbDataAdapter(strSql, this.connAccess);
                        daCheck.SelectCommand.Parameters.AddWithValue("?", arrCategory[0]);
                        daCheck.SelectCommand.Parameters.AddWithValue("?", dtMeter);
                        daCheck.SelectCommand.Parameters.AddWithValue("?", dblData);
                    }
                    daCheck.Fill(dsCheck);
                    // A reading is listed only when no stored row has the same category, date-time
                    // and value; matches are dropped without notice.
                    if (dsCheck.Tables[0].Rows.Count <= 0)
                    {
                        this.dgvImportData.RowCount = this.dgvImportData.RowCount + 1;
                        int intRow = this.dgvImportData.RowCount - 1;
                        // Column 0 gets the new row count, a 1-based number for the row just
                        // added.
                        this.dgvImportData[0, intRow].Value = this.dgvImportData.RowCount;
                        this.dgvImportData[1, intRow].Value = arrFields[0];
                        this.dgvImportData[2, intRow].Value = arrFields[2];
                        this.dgvImportData[3, intRow].Value = arrFields[3];
                        this.dgvImportData[4, intRow].Value = arrFields[1];
                        this.dgvImportData[5, intRow].Value = strRemark;
                        this.dgvImportData[6, intRow].Value = arrFields[4];
                    }
                }
                if (strLine != "")
                {
                    intLine++;
                }
            }
            reader.Close();
            // When intSImport is 1 it is reset to 0, and the empty-result message is skipped for
            // this run.
            if (this.intSImport == 1)
            {
                this.intSImport = 0;
                return;
            }
            if (this.dgvImportData.RowCount == 0)
            {
                MessageBox.Show("No record found.");
            }
        }

        private void btnMinimize_Click(object sender, EventArgs e)
        {
            base.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Toggles the window state through strN: "0" restores to Normal and sets "1", "1"
        /// maximizes and sets "0", and any other value does nothing. The return stops the second
        /// check from undoing the first.
        /// </summary>
        private void btnMaximize_Click(object sender, EventArgs e)
        {
            if (this.strN == "0")
            {
                base.WindowState = FormWindowState.Normal;
                this.strN = "1";
                return;
            }
            if (this.strN == "1")
            {
                base.WindowState = FormWindowState.Maximized;
                this.strN = "0";
            }
        }

        private void txtTime_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void txtTime_Validating(object sender, CancelEventArgs e)
        {
            
        }

        /// <summary>
        /// Prints one page of dgMeterData's first six columns. The cnt field is the next row to
        /// print and is kept between calls, so each page starts where the last one stopped.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            int xOut = 0;
            int yOut = 0;
            StringFormat sfl = new StringFormat();
            sfl.Alignment = StringAlignment.Near;
            sfl.LineAlignment = StringAlignment.Center;
            sfl.Trimming = StringTrimming.EllipsisCharacter;
            Pen p1 = new Pen(Color.Black, 2.5f);
            // The header row is drawn at y 100 with columns starting at x 50, 100, 200, 270, 390
            // and 592 and widths of 50, 100, 70, 120, 202 and 202, and it is repeated on every
            // page.
            e.Graphics.FillRectangle(Brushes.LightGray, new Rectangle(50, 100, 50, 20));
            e.Graphics.DrawRectangle(Pens.Black, 50, 100, 50, 20);
            e.Graphics.DrawString(this.dgMeterData.Columns[0].HeaderText, this.dgMeterData.Font, Brushes.Black, new RectangleF(50f, 100f, 50f, 20f), sfl);
            e.Graphics.FillRectangle(Brushes.LightGray, new Rectangle(100, 100, 100, 20));
            e.Graphics.DrawRectangle(Pens.Black, 100, 100, 100, 20);
            e.Graphics.DrawString(this.dgMeterData.Columns[1].HeaderText, this.dgMeterData.Font, Brushes.Black, new RectangleF(100f, 100f, 100f, 20f), sfl);
            e.Graphics.FillRectangle(Brushes.LightGray, new Rectangle(200, 100, 70, 20));
            e.Graphics.DrawRectangle(Pens.Black, 200, 100, 70, 20);
            e.Graphics.DrawString(this.dgMeterData.Columns[2].HeaderText, this.dgMeterData.Font, Brushes.Black, new RectangleF(200f, 100f, 70f, 20f), sfl);
            e.Graphics.FillRectangle(Brushes.LightGray, new Rectangle(270, 100, 120, 20));
            e.Graphics.DrawRectangle(Pens.Black, 270, 100, 120, 20);
            e.Graphics.DrawString(this.dgMeterData.Columns[3].HeaderText, this.dgMeterData.Font, Brushes.Black, new RectangleF(270f, 100f, 120f, 20f), sfl);
            e.Graphics.FillRectangle(Brushes.LightGray, new Rectangle(390, 100, 202, 20));
            e.Graphics.DrawRectangle(Pens.Black, 390, 100, 202, 20);
            e.Graphics.DrawString(this.dgMeterData.Columns[4].HeaderText, this.dgMeterData.Font, Brushes.Black, new RectangleF(390f, 100f, 202f, 20f), sfl);
            e.Graphics.FillRectangle(Brushes.LightGray, new Rectangle(592, 100, 202, 20));
            e.Graphics.DrawRectangle(Pens.Black, 592, 100, 202, 20);
            e.Graphics.DrawString(this.dgMeterData.Columns[5].HeaderText, this.dgMeterData.Font, Brushes.Black, new RectangleF(592f, 100f, 202f, 20f), sfl);
            xOut = 100 + this.dgMeterData.Columns[0].Width;
            yOut = 100;
            // Each call prints rows until cnt reaches the row count or the page fills.
            while (cnt < this.dgMeterData.Rows.Count)
            {
                // Once yOut passes the margin height, the page ends with HasMorePages set, and the
                // next call resumes at row cnt.
                if (yOut > e.MarginBounds.Height)
                {
                    yOut = 100;
                    xOut = 100;
                    e.HasMorePages = true;
                    return;
                }
                // yOut is advanced before drawing, so the first row sits one row height below the
                // header's top at 100; each cell is drawn with the height of row 0.
                yOut += this.dgMeterData.Rows[cnt].Height;
                e.Graphics.DrawRectangle(Pens.Black, 50, yOut, 50, this.dgMeterData.Rows[0].Height);
                e.Graphics.DrawString(this.dgMeterData.Rows[cnt].Cells[0].FormattedValue.ToString(), this.dgMeterData.Font, Brushes.Black, new RectangleF(50f, yOut, 50f, this.dgMeterData.Rows[0].Height), sfl);
                e.Graphics.DrawRectangle(Pens.Black, 100, yOut, 100, this.dgMeterData.Rows[0].Height);
                e.Graphics.DrawString(this.dgMeterData.Rows[cnt].Cells[1].Value.ToString(), this.dgMeterData.Font, Brushes.Black, new RectangleF(100f, yOut, 100f, this.dgMeterData.Rows[0].Height), sfl);
                e.Graphics.DrawRectangle(Pens.Black, 200, yOut, 70, this.dgMeterData.Rows[0].Height);
                e.Graphics.DrawString(this.dgMeterData.Rows[cnt].Cells[2].Value.ToString(), this.dgMeterData.Font, Brushes.Black, new RectangleF(200f, yOut, 70f, this.dgMeterData.Rows[0].Height), sfl);
                e.Graphics.DrawRectangle(Pens.Black, 270, yOut, 120, this.dgMeterData.Rows[0].Height);
                e.Graphics.DrawString(this.dgMeterData.Rows[cnt].Cells[3].Value.ToString(), this.dgMeterData.Font, Brushes.Black, new RectangleF(270f, yOut, 120f, this.dgMeterData.Rows[0].Height), sfl);
                e.Graphics.DrawRectangle(Pens.Black, 390, yOut, 202, this.dgMeterData.Rows[0].Height);
                e.Graphics.DrawString(this.dgMeterData.Rows[cnt].Cells[4].Value.ToString(), this.dgMeterData.Font, Brushes.Black, new RectangleF(390f, yOut, 202f, this.dgMeterData.Rows[0].Height), sfl);
                e.Graphics.DrawRectangle(Pens.Black, 592, yOut, 202, this.dgMeterData.Rows[0].Height);
                e.Graphics.DrawString(this.dgMeterData.Rows[cnt].Cells[5].Value.ToString(), this.dgMeterData.Font, Brushes.Black, new RectangleF(592f, yOut, 202f, this.dgMeterData.Rows[0].Height), sfl);
                xOut += this.dgMeterData.Columns[0].Width;
                cnt++;
            }
        }

        /// <summary>
        /// Prints the List view's grid from its first row. A printer error is shown as a message.
        /// </summary>
        private void btnPrintList_Click(object sender, EventArgs e)
        {
            // cnt is the row cursor that printDocument1_PrintPage advances across pages, so it has
            // to be reset before each print.
            this.cnt = 0;
            try
            {
                this.printDocument1.Print();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Marking the key press as handled discards typed characters, so the box can only be
        /// changed by choosing from its list.
        /// </summary>
        private void cmbUType_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbMValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbMMType_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Opens the All Users panel, refills its grid from userMaster and shows the user edit and
        /// delete buttons.
        /// </summary>
        private void btnAllUser_Click(object sender, EventArgs e)
        {
            this.pbSType.Visible = false;
            try
            {
                this.t.Suspend();
            }
            catch (Exception)
            {
            }
            this.funDisable();
            this.pnlAllUsers.Visible = true;
            this.funUGridShow();
            this.btnUEdit.Visible = true;
            this.btnUDelete.Visible = true;
            this.tmTimer.Interval = 50;
            this.tmTimer.Enabled = true;
        }

        /// <summary>
        /// Fills the All Users grid with the rows of userMaster.
        /// </summary>
        private void funUGridShow()
        {
            DataSet dsUsers = new DataSet();
            OleDbDataAdapter daUsers = new OleDbDataAdapter("select * from userMaster", this.connAccess);
            daUsers.Fill(dsUsers);
            this.dgvAllUsers.DataSource = dsUsers.Tables[0];
        }

        /// <summary>
        /// Opens the sync panel in its starting state: counters at zero, no type, port or category
        /// selected, and the port, category and data sync controls disabled.
        /// </summary>
        private void btnSync_Click(object sender, EventArgs e)
        {
            // The timer is started with a 10 ms interval here, unlike the 50 ms used by the other
            // panel openers.
            this.tmTimer.Interval = 10;
            this.tmTimer.Enabled = true;
            this.pbSType.Visible = false;
            try
            {
                this.t.Suspend();
            }
            catch (Exception)
            {
                this.pbSType.Visible = false;
            }
            // The four counter labels are reset so that figures from an earlier sync are not
            // shown.
            this.lblDuplicate.Text = "Duplicate : 0";
            this.lblNew.Text = "New : 0";
            this.lblInvalid.Text = "Invalid : 0";
            this.lblTotal.Text = "Total : 0";
            this.intSyncSFlag = 0;
            this.cmbSType.SelectedIndex = -1;
            this.cmbComport.SelectedIndex = -1;
            this.cmbSCategory.SelectedIndex = -1;
            Program.strSCategory = "";
            this.funDisable();
            this.pnlSyncStart.Visible = true;
            this.lblRSync.Text = "";
            // These controls are only disabled here; this method never enables them.
            this.lblSCategory.Enabled = false;
            this.lblComport.Enabled = false;
            this.cmbComport.Enabled = false;
            this.cmbSCategory.Enabled = false;
            this.btnDataSync.Enabled = false;
        }

    }
}
