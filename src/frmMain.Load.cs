/*
 * Switches the main window between its list, graph, pie chart and manual-entry views, and sets the
 * window up when it loads. Each view button first calls funDisable to hide every panel, then shows
 * its own controls, records the view in strType and restarts tmTimer at 50 ms. Submit calls
 * funDisplayRecord, which looks up the chosen user's sex in userMaster and then runs the view that
 * strType names. frmMain_Load must run first: it creates connAccess, which every query here uses,
 * builds the grid columns in a fixed order that btnList_Click relies on, and finally fills the
 * user list through funUserShow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO.Ports;
using System.Diagnostics;
using System.Windows.Forms.DataVisualization.Charting;

namespace DalnoLio
{
    public partial class frmMain : Form
    {
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            chkList.Checked = false;
            // The view is rebuilt from the current selections on every click, so each Submit also
            // runs the sex lookup query again.
            funDisplayRecord();
        }

        /// <summary>
        /// Runs the view that strType names, after strUSex is set to the sex that userMaster
        /// holds for the chosen user, which picks the HDL, uric acid and hemoglobin ranges.
        /// </summary>
        private void funDisplayRecord()
        {
            // Reset first, so that when the chosen user has no row in userMaster the views see an
            // empty value rather than the previous user's sex.
            strUSex = "";
            DataSet dsSex = new DataSet();
            OleDbDataAdapter daSex = new OleDbDataAdapter("select userSex from userMaster where userName = ?", connAccess);
            // OleDb matches parameters to the ? placeholders by position, so the name given here
            // is ignored and only the order counts.
            daSex.SelectCommand.Parameters.AddWithValue("@UserName", cmbUser.Text);
            // Fill opens connAccess itself if it is closed and closes it again afterwards, so no
            // explicit Open is needed.
            daSex.Fill(dsSex);
            if (dsSex.Tables[0].Rows.Count > 0)
            {
                // If several rows share the same user name, only the first row's sex is used.
                strUSex = dsSex.Tables[0].Rows[0]["userSex"].ToString();
            }
            // The checks are exact, case-sensitive string matches, so any other strType value runs
            // no view at all.
            if (strType == "List")
            {
                funListShow();
            }
            if (strType == "Line")
            {
                funLineShow();
            }
            if (strType == "Pie")
            {
                funPieShow();
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (Process p in Process.GetProcessesByName("MultiCheckManager"))
                {
                    // Every process with this name is killed, not just one. Failures such as a
                    // process that already exited are swallowed one by one, so the rest are still
                    // killed and Application.Exit is still reached.
                    try
                    {
                        p.Kill();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            catch (Exception ex)
            { }
            // This is reached even when GetProcessesByName throws, because the outer catch
            // swallows that error too.
            Application.Exit();
        }


        private void txtDFrom_TextChanged(object sender, EventArgs e)
        {

        }

        private void dgMeterData_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Hides every view panel and the Delete and Edit buttons. Callers then show only their
        /// own. It leaves strType and lblView unchanged.
        /// </summary>
        private void funDisable()
        {
            pnlImport.Visible = false;
            pnlLChart.Visible = false;
            dgMeterData.Visible = false;
            chMeter.Visible = false;
            pnlManual.Visible = false;
            chPie.Visible = false;
            // Delete and Edit are hidden along with the panels, and btnList_Click shows them
            // again.
            btnDelete.Visible = false;
            btnEdit.Visible = false;
            pnlCrUser.Visible = false;
            pnlAllUsers.Visible = false;
            pnlSync.Visible = false;
            pnlInstruction.Visible = false;
            pnlList.Visible = false;
            pnlUnit.Visible = false;
            pnlSyncStart.Visible = false;
            pnlTrouble.Visible = false;
            pnlHelpNew.Visible = false;
            pnlNew.Visible = false;
        }

        private void btnList_Click(object sender, EventArgs e)
        {
            pbSType.Visible = false;
            // Any exception from the Suspend call is ignored, so the view switch carries on.
            try { t.Suspend(); }
            catch (Exception ex)
            { }
            // funDisable must come before the panels are shown, because it hides pnlList,
            // pnlLChart and dgMeterData too and would undo them if called later.
            funDisable();
            pnlList.Visible = true;
            pnlLChart.Visible = true;
            dgMeterData.Visible = true;
            strType = "List";
            lblView.Text = "View >> List";
            btnDelete.Visible = true;
            btnEdit.Visible = true;
            // Cell 8 is the unbound Select All checkbox column, the ninth column added in
            // frmMain_Load, so every row is unticked on entering the list view. Changing the
            // column order in frmMain_Load would make this index point at another column.
            for (int x = 0; x < dgMeterData.Rows.Count; x++)
            {
                dgMeterData.Rows[x].Cells[8].Value = false;
            }
            // The interval is set before the timer is enabled, so the first tick comes 50 ms after
            // the switch.
            tmTimer.Interval = 50;
            tmTimer.Enabled = true;
        }

        private void btnLine_Click(object sender, EventArgs e)
        {
            pbSType.Visible = false;
            try { t.Suspend(); }
            catch (Exception ex)
            { }
            // lblView and strType are set before funDisable here and after it in btnList_Click.
            // Either order works because funDisable leaves both unchanged, which is not true of
            // the panel visibility.
            lblView.Text = "View >> Graph";
            strType = "Line";
            funDisable();

            pnlLChart.Visible = true;
            chMeter.Visible = true;

            tmTimer.Interval = 50;
            tmTimer.Enabled = true;
        }

        /// <summary>
        /// Overrides the window creation parameters so the handle created for the form carries an
        /// extra extended style.
        /// </summary>
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams cp = base.CreateParams;
                // The bit is ORed into ExStyle, so the extended style bits set by the base class
                // are kept.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // The timer stays off through setup, and the view buttons turn it on later.
            tmTimer.Enabled = false;
            // The category is set before the grid is built, because the Data column header chosen
            // below depends on cmbMType.Text.
            cmbMType.Text = "Glucose";
            cmbVType.Text = "All";

            // Any exception here ends the rest of the setup with its message. For example, if the
            // unit query fails, the grid columns are never built and funUserShow is never called.
            try
            {
                cmbUSex.Text = "Male";
                cmbUWeight.Text = "kg";
                cmbUHeight.Text = "cm";
                
                pnlInstrDisplay.BackgroundImage = null;

                lblIMsg.Visible = false;
                lLIMsg.Visible = false;
                lblDataMessage.Text = "";
                lblRecord.Text = "";


                dtpUDOB.CustomFormat = "dd/MM/yyyy";
                dtpUDOB.Format = DateTimePickerFormat.Custom;
                dtpUDOB.MaxDate = DateTime.Now;

                txtDFrom.CustomFormat = "dd/MM/yyyy";
                txtDFrom.Format = DateTimePickerFormat.Custom;
                // MaxDate stops future dates being picked. It is set before the Value assignments
                // below, which must stay at or below it or the picker throws.
                txtDFrom.MaxDate = DateTime.Now;

                txtDTo.CustomFormat = "dd/MM/yyyy";
                txtDTo.Format = DateTimePickerFormat.Custom;
                txtDTo.MaxDate = DateTime.Now;

                txtDate.CustomFormat = "dd/MM/yyyy";
                txtDate.Format = DateTimePickerFormat.Custom;
                txtDate.MaxDate = DateTime.Now;


                ToolTip1.SetToolTip(this.btnAllUser, "This menu displays all users. \nHere you can delete or edit user information. \nYou can also set a default user by simply clicking \"Make Default User\" and then clicking \"OK\" on the system prompt.");
                ToolTip1.SetToolTip(this.btnCrUser, "To add a user, click on the \"Add User\" icon. \nEnter user information and click \"Add Record\" to save.");
                ToolTip1.SetToolTip(this.btnExport, "The MultiCheck Manager System allows you to export your previously saved data. \nYou may need to do this if you change your computer or want to make a backup in case of computer problems. \nClick on the \"Export Data\" icon. \nChoose where you wish to store the file and click \"OK\". \nThe data has been saved and is ready to be imported into the system if necessary.");
                ToolTip1.SetToolTip(this.btnImport, "The MultiCheck Manager System allows you to import your previously saved data. \nYou may need to do this if you change your computer. \nClick on the \"Import Data\" icon. \nSelect the file in which your previous data is stored and click \"OK\". \nThe data will then be imported into the system.");
                ToolTip1.SetToolTip(this.btnLine, "To view a graph of your results, simply click on the \"Graph\" icon. \nSelect category, mode, and duration. Click \"Submit\" to produce your graph.");
                ToolTip1.SetToolTip(this.btnPie, "To view a graph of your results, simply click on the \"Pie Chart\" icon. \nSelect category, mode, and duration. Click \"Submit\" to produce your pie chart.");
                ToolTip1.SetToolTip(this.btnList, "To view a list of your results, simply click on the \"List\" icon. \nSelect category, mode, and duration. Click \"Submit\" to produce your list.");
                ToolTip1.SetToolTip(this.btnManual, "To manually add a result, just click on the Add Result menu. Enter the category, mode, date, time, unit and the result. \nClick \"Add Record\" to save the result.");
                ToolTip1.SetToolTip(this.btnHelp, "Help");
                ToolTip1.SetToolTip(this.btnSync, "To sync results from your meter, click on the \"Sync\" icon. \nSelect the COM Port to which your meter is attached. \nSelect the category you would like to sync. \nPress the sync button.\nOnce the results have loaded, you can choose the user, and choose a subcategory for each result. Finally, \npress \"sync\" to save the results to your software.");
                ToolTip1.SetToolTip(this.btnTrouble, "Troubleshooting");
                ToolTip1.SetToolTip(this.btnUnit, "Unit");

                int iMonth = DateTime.Now.Month;
                int iDay = DateTime.Now.Day;
                int iYear = DateTime.Now.Year;

                // Rebuilding the date from its parts drops the time of day, giving today at
                // midnight, which is at or below the MaxDate values set above.
                DateTime newDate = new DateTime(iYear, iMonth, iDay);

                txtDTo.Value = newDate;
                // The date-of-birth picker starts at today, the latest date its MaxDate allows.
                dtpUDOB.Value = newDate;
                int iMonths = 18;
                // The default range starts 18 months back. AddMonths clamps the day, so from the
                // 31st of August it lands on the 28th or 29th of February of the previous year.
                DateTime newDate1 = newDate.AddMonths(-iMonths);

                // For example, on 15 March 2024 the default range runs from 15 September 2022 to
                // 15 March 2024.
                txtDFrom.Value = newDate1;

                cmbUType.Text = "mg/dL";
                strUSex = "";

                lblLimit.Text = "";

                // The connection is only created here, not opened; each adapter's Fill opens it
                // when needed. It must exist before funUserShow and funDisplayRecord run.
                connAccess = new OleDbConnection(Program.sourceAccess);

                funDisable();

                // strType defaults to List, so a Submit before any view button is pressed runs the
                // list view, even though funDisable has just hidden its panels.
                strType = "List";
                string strUnitQuery = "";
                string iUnit = "";
                strUnitQuery = "select category1,category2,userWeight,userHeight from unitMaster";
                DataSet uds = new DataSet();
                OleDbDataAdapter uda = new OleDbDataAdapter(strUnitQuery, connAccess);
                uda.Fill(uds);
                // Only the first row of unitMaster is read. If the table is empty, iUnit stays
                // empty and the Data column below gets no header text.
                if (uds.Tables[0].Rows.Count > 0)
                {
                    iUnit = uds.Tables[0].Rows[0]["category1"].ToString();
                }


                #region Grid Data
                DataGridViewTextBoxColumn sno = new DataGridViewTextBoxColumn();
                sno.DataPropertyName = "SNo";
                sno.HeaderText = "No.";
                sno.Width = 50;
                sno.SortMode = DataGridViewColumnSortMode.NotSortable;
                sno.ReadOnly = true;

                DataGridViewTextBoxColumn date = new DataGridViewTextBoxColumn();
                date.DataPropertyName = "MeterDate";
                date.HeaderText = "Date";
                date.Width = 160;
                date.ReadOnly = true;
                date.SortMode = DataGridViewColumnSortMode.NotSortable;

                DataGridViewTextBoxColumn time = new DataGridViewTextBoxColumn();
                time.DataPropertyName = "MeterTime";
                time.HeaderText = "Time";
                time.Width = 150;
                time.SortMode = DataGridViewColumnSortMode.NotSortable;
                time.ReadOnly = true;

                DataGridViewTextBoxColumn cat = new DataGridViewTextBoxColumn();
                cat.DataPropertyName = "MeterType";
                cat.HeaderText = "Category";
                cat.Width = 150;
                cat.Visible = false;
                cat.SortMode = DataGridViewColumnSortMode.NotSortable;
                cat.ReadOnly = true;

                DataGridViewTextBoxColumn mod = new DataGridViewTextBoxColumn();
                mod.DataPropertyName = "MeterVType";
                mod.HeaderText = "Mode";
                mod.Width = 200;
                mod.SortMode = DataGridViewColumnSortMode.NotSortable;
                mod.ReadOnly = true;

                DataGridViewTextBoxColumn data = new DataGridViewTextBoxColumn();
                data.DataPropertyName = "MeterValue";
                // Because cmbMType was set to Glucose above, this branch is always taken at load.
                // For example, "mg" gives Data (mg/dL), and "mmol" gives Data (mmol/L), or Data
                // (umol/L) for Uric Acid. Any other iUnit value leaves the header blank.
                if (cmbMType.Text == "Cholesterol" || cmbMType.Text == "Glucose" || cmbMType.Text == "Uric Acid")
                {
                    if (iUnit == "mg")
                    {
                        data.HeaderText = "Data (mg/dL)";
                    }
                    if (iUnit == "mmol")
                    {
                        if (cmbMType.Text == "Uric Acid")
                        {
                            data.HeaderText = "Data (umol/L)";
                        }
                        else
                        {
                            data.HeaderText = "Data (mmol/L)";
                        }
                    }
                }
                data.Width = 150;
                data.SortMode = DataGridViewColumnSortMode.NotSortable;
                data.ReadOnly = true;

                DataGridViewTextBoxColumn user = new DataGridViewTextBoxColumn();
                user.DataPropertyName = "UserName";
                user.HeaderText = "User Name";
                user.Width = 180;
                user.SortMode = DataGridViewColumnSortMode.NotSortable;
                user.Visible = false;
                user.ReadOnly = true;

                DataGridViewTextBoxColumn etype = new DataGridViewTextBoxColumn();
                etype.DataPropertyName = "EntryType";
                etype.HeaderText = "Entry Type";
                etype.Width = 180;
                etype.Visible = true;
                etype.SortMode = DataGridViewColumnSortMode.NotSortable;
                etype.ReadOnly = true;

              
                // This column has no DataPropertyName, so it is unbound and its ticks live only in
                // the grid. btnList_Click clears them through index 8.
                DataGridViewCheckBoxColumn select = new DataGridViewCheckBoxColumn();
                select.HeaderText = "Select All";
                select.SortMode = DataGridViewColumnSortMode.NotSortable;
                select.Width = 70;

                // The hidden mId column carries each record's id in the row without showing it.
                DataGridViewTextBoxColumn mid = new DataGridViewTextBoxColumn();
                mid.DataPropertyName = "mId";
                mid.HeaderText = "Meter Id";
                mid.Width = 120;
                mid.SortMode = DataGridViewColumnSortMode.NotSortable;
                mid.Visible = false;

                // Clearing first keeps a repeated load from adding duplicate columns. The add
                // order fixes the indexes: sno is 0 and so on, so select is 8 and mid is 9.
                dgMeterData.Columns.Clear();
                dgMeterData.Columns.Add(sno);
                dgMeterData.Columns.Add(date);
                dgMeterData.Columns.Add(time);
                dgMeterData.Columns.Add(cat);
                dgMeterData.Columns.Add(mod);
                dgMeterData.Columns.Add(data);
                dgMeterData.Columns.Add(user);
                dgMeterData.Columns.Add(etype);
                dgMeterData.Columns.Add(select);
                dgMeterData.Columns.Add(mid);
                #endregion

                // Called last, after the grid and connection are ready, so that selecting the
                // default user here finds everything set up.
                funUserShow();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void funUserShow()
        {
            // The list is cleared before it is refilled, so reloading it does not add duplicate
            // names.
            cmbUser.Items.Clear();
            try
            {
                string strQuery = "select userName from userMaster";
                DataSet ds = new DataSet();
                OleDbDataAdapter da = new OleDbDataAdapter(strQuery, connAccess);
                da.Fill(ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int x = 0; x < ds.Tables[0].Rows.Count; x++)
                    {
                        cmbUser.Items.Add(ds.Tables[0].Rows[x]["userName"].ToString());
                    }
                }
                else
                {
                    // With no users at all, every view is hidden and only the create-user panel is
                    // shown.
                    funDisable();
                    pnlCrUser.Visible = true;
                    // A flag value of 1 suppresses the warning once and is reset to 0, so the next
                    // call that finds no users shows the message again.
                    if (intUserFlag == 1)
                    {
                        intUserFlag = 0;
                    }
                    else
                    {
                        MessageBox.Show("No user exist. Create one to proceed ahead.");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // This second block runs even when the first one failed. Its errors are swallowed
            // silently, leaving cmbUser.Text as it was.
            try
            {
                string strDefQ = "select userName from userMaster where userType = '1'";
                DataSet dsDef = new DataSet();
                OleDbDataAdapter daDef = new OleDbDataAdapter(strDefQ, connAccess);
                daDef.Fill(dsDef);
                // When several users have userType 1, the first row returned becomes the default.
                // With none, cmbUser keeps its current text.
                if (dsDef.Tables[0].Rows.Count > 0)
                {
                    cmbUser.Text = dsDef.Tables[0].Rows[0]["userName"].ToString();
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void btnManual_Click(object sender, EventArgs e)
        {
            pbSType.Visible = false;
            pbSType.Hide();

            try { t.Suspend(); }
            catch (Exception ex)
            { }
            funDisable();
            pnlManual.Visible = true;

            btnAdd.Visible = true;
            btnUpdate.Visible = false;
            cmbMValue.Enabled = true;
            cmbMType.Enabled = true;
            cmbMValue.Enabled = true;
            cmbMMType.Enabled = true;

            // The fields are emptied before the Glucose defaults are set below, so no value from
            // an earlier edit is left behind.
            cmbMValue.Text = "";
            cmbUType.Text = "";
            txtValue.Text = "";
            txtValue1.Text = "";

            cmbMMType.Text = "";
            lblLimit.Text = "";
            cmbMMType.Text = "Glucose";
            cmbMValue.Text = "Before Meal";
            cmbUType.Text = "mg/dL";
            // The limit text matches the Glucose and mg/dL defaults set just above.
            lblLimit.Text = "Glucose limit : \n1-999 mg/dl. \n0.06-55.19 mmol.";
            txtTime.Value = DateTime.Now;
            txtDate.CustomFormat = "dd/MM/yyyy";
            txtDate.Format = DateTimePickerFormat.Custom;
            // MaxDate is reset to the current moment on each click, so dates up to now can be
            // picked even if the window has stayed open across midnight. It is set before Value,
            // which must not exceed it.
            txtDate.MaxDate = DateTime.Now;
            int iMonth = DateTime.Now.Month;
            int iDay = DateTime.Now.Day;
            int iYear = DateTime.Now.Year;

            // Today at midnight, which always lies at or below the MaxDate just set.
            DateTime newDate = new DateTime(iYear, iMonth, iDay);
            txtDate.Value = newDate;
            tmTimer.Interval = 50;
            tmTimer.Enabled = true;
        }
        

        private void btnPie_Click(object sender, EventArgs e)
        {
            pbSType.Visible = false;
            try { t.Suspend(); }
            catch (Exception ex)
            { }
            lblView.Text = "View >> Pie Chart";
            // strType is set to Pie so that Submit runs funPieShow. funDisable, called next,
            // leaves it unchanged.
            strType = "Pie";
            funDisable();
            // Like the graph view, the pie chart reuses pnlLChart and shows only its own chart
            // control inside it.
            pnlLChart.Visible = true;
            chPie.Visible = true;
            tmTimer.Interval = 50;
            tmTimer.Enabled = true;
        }
    }
}
