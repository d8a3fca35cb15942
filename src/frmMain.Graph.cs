/*
 * Draws a line chart on chMeter of one user's readings between two picked dates, averaged per
 * date, and colours each point's marker by the band its value falls in. The method first reads the
 * display units from the first row of unitMaster. It then builds month-first date strings from
 * txtDFrom and txtDTo and queries MeterMaster for per-date averages, filtered by measurement type,
 * mode and user. Finally it branches on cmbMType.Text into one of six plotting blocks: BP,
 * Hemoglobin, Uric Acid, Cholesterol, HbA1c or Glucose. Each block clears the series, adds points
 * in the chosen unit, colours the markers from the stored value, and applies much the same line,
 * grid, title and axis styling. chMeter is the only state it writes, and exceptions from the
 * reading query and plotting are swallowed, so a failure leaves the chart as far as it got.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace DalnoLio
{
    public partial class frmMain : Form
    {
       

        /// <summary>
        /// Takes no arguments and returns nothing. Every input comes from the form: cmbUser,
        /// cmbMType, cmbVType, the two date pickers and the strUSex field. chMeter must already
        /// have at least one entry in Titles and one in ChartAreas, because index 0 of each is
        /// written without a check.
        /// </summary>
        private void funLineShow()
        {
            // strCategory1 picks mg or mmol display for every measurement except BP. strCategory2
            // picks mmhg or kpa display for BP only. Both start empty and keep that value if
            // unitMaster has no rows.
            string strSql = "",strCategory1="",strCategory2="";
            strSql = "select category1,category2,userWeight,userHeight from unitMaster";
            DataSet dsUnit = new DataSet();
            // This query runs before the try block below, so a failure here propagates to the
            // caller. On the other hand, a failure in the reading query is caught and ignored.
            OleDbDataAdapter daUnit = new OleDbDataAdapter(strSql, connAccess);
            daUnit.Fill(dsUnit);
            // Only the first row is read. With an empty table both unit strings stay "", so none
            // of the unit branches further down match and no conversion happens.
            if (dsUnit.Tables[0].Rows.Count > 0)
            {
                strCategory1 = dsUnit.Tables[0].Rows[0]["category1"].ToString();
                strCategory2 = dsUnit.Tables[0].Rows[0]["category2"].ToString();
            }
            
                // These strings end up inside Access date literals in the query, so the padding
                // and the month/day order below decide which dates get selected.
                string strDay = "", strMonth = "", strYear = "", strSDate = "", strDay1 = "", strMonth1 = "", strYear1 = "", strEDate = "";
                // Pads a one-digit day with a leading zero: day 5 becomes "05", while day 15 stays
                // "15".
                if (txtDFrom.Value.Date.Day.ToString().Length == 1)
                {
                    strDay = "0" + txtDFrom.Value.Date.Day;
                }
                else { strDay = txtDFrom.Value.Date.Day.ToString(); }
                if (txtDFrom.Value.Date.Month.ToString().Length == 1)
                {
                    strMonth = "0" + txtDFrom.Value.Date.Month;
                }
                else { strMonth = txtDFrom.Value.Date.Month.ToString(); }
                // Only years 1 to 9 have a one-character form, so a normal four-digit year passes
                // through this check unchanged.
                if (txtDFrom.Value.Date.Year.ToString().Length == 1)
                {
                    strYear = "0" + txtDFrom.Value.Date.Year;
                }
                else { strYear = txtDFrom.Value.Date.Year.ToString(); }
                // Month comes first because Access reads a #…# literal as month/day/year. Day 5 of
                // month 3 therefore becomes "03/05/" followed by the year, meaning 5 March and not
                // 3 May.
                strSDate = strMonth + "/" + strDay + "/" + strYear;
                if (txtDTo.Value.Date.Day.ToString().Length == 1)
                {
                    strDay1 = "0" + txtDTo.Value.Date.Day;
                }
                else { strDay1 = txtDTo.Value.Date.Day.ToString(); }
                if (txtDTo.Value.Date.Month.ToString().Length == 1)
                {
                    strMonth1 = "0" + txtDTo.Value.Date.Month;
                }
                else { strMonth1 = txtDTo.Value.Date.Month.ToString(); }
                if (txtDTo.Value.Date.Year.ToString().Length == 1)
                {
                    strYear1 = "0" + txtDTo.Value.Date.Year;
                }
                else { strYear1 = txtDTo.Value.Date.Year.ToString(); }
                // Built exactly like strSDate. BETWEEN includes both ends, so readings on both the
                // From and the To day are selected.
                strEDate = strMonth1 + "/" + strDay1 + "/" + strYear1;

                // The title is cleared before any plotting. If the type matches no block, or
                // something throws before a block sets its title, the chart is left without a
                // title.
                chMeter.Titles[0].Text = "";
                // Wraps the reading query and all plotting. An empty catch discards any exception,
                // such as a bad number conversion or a missing series, and the series and points
                // added up to that moment stay on the chart.
                try
                {
                    // For "All" the mode filter stays empty, so the LIKE pattern below becomes
                    // just "%" and matches every mode.
                    string strVType="";
                            if(cmbVType.Text!="All")
                            {
                                strVType=cmbVType.Text;
                            }
                        // Result averages Data and Result1 averages Data1 for each MeterDate; only
                        // the BP block reads Result1. DateValue is day-first text used only as the
                        // point label, while the ORDER BY on the raw MeterDate keeps the rows in
                        // time order.
                        string strQuery = "SELECT AVG(Data) as  Result,AVG(Data1) as Result1,Format(MeterDate,'DD/MM/YYYY') as DateValue FROM MeterMaster ";
                        strQuery = strQuery + " WHERE Category = ? AND ";
                        strQuery = strQuery + " Mode like ? AND ";
                        strQuery = strQuery + " UserName = ? AND ";
                        // The dates go into the SQL as text between # marks instead of as
                        // parameters, so the three ? markers above stay the only positional
                        // parameters.
                        strQuery = strQuery + " MeterDate BETWEEN #" + strSDate + "# and #" + strEDate + "# ";
                        // Rows are grouped on the exact MeterDate value. If two readings on one
                        // day carry different stored times, they become two points with the same
                        // label.
                        strQuery = strQuery + " group by MeterDate ORDER BY MeterDate asc;";
                        DataSet ds1 = new DataSet();
                        OleDbDataAdapter da = new OleDbDataAdapter(strQuery, connAccess);
                        // OleDb ignores the parameter names and binds by position, so these three
                        // calls must stay in the same order as the ? marks in strQuery: Category,
                        // then Mode, then UserName.
                        da.SelectCommand.Parameters.AddWithValue("@Category", cmbMType.Text);
                        // The mode text gets a "%" wildcard appended, so "After" would also match
                        // any mode starting with that text. UserName, below, has to match exactly.
                        da.SelectCommand.Parameters.AddWithValue("@Mode", strVType + "%");
                        da.SelectCommand.Parameters.AddWithValue("@UserName", cmbUser.Text);
                        da.Fill(ds1);
                        // These six type checks are separate ifs, not else-ifs. They compare
                        // against different literals, though, so at most one block runs. A type
                        // matching none of them leaves the old series in place.
                        if (cmbMType.Text == "BP")
                        {
                            // Series are added in a fixed order, so Series[0] is SBP and Series[1]
                            // is DBP. All the index-based styling and marker colouring below
                            // relies on that order.
                            chMeter.Series.Clear();
                            chMeter.Series.Add("SBP");
                            chMeter.Series.Add("DBP");
                            if (ds1.Tables[0].Rows.Count > 0)
                            {
                                for(int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                                {
                                    string strResult1 = ds1.Tables[0].Rows[i]["Result"].ToString();
                                    string strResult2 = ds1.Tables[0].Rows[i]["Result1"].ToString();
                                    // Both start at 0. If strCategory2 is neither "mmhg" nor
                                    // "kpa", both series get a point at 0 for every date.
                                    double dbResult = 0, dbResult1 = 0;
                                    if (strCategory2 == "mmhg")
                                    {
                                       

                                        // With the mmHg setting, values are shown as stored,
                                        // rounded to one decimal place.
                                        dbResult = Math.Round(Convert.ToDouble(strResult1), 1);
                                        dbResult1 = Math.Round(Convert.ToDouble(strResult2), 1);
                                    }
                                    if (strCategory2 == "kpa")
                                    {
                                    
                                        // The kPa display divides by 7.5 and rounds to two places.
                                        // For example, 120 shows as 16.0 and 80 as 10.67.
                                        dbResult = Math.Round(Convert.ToDouble(strResult1) / 7.5, 2);
                                        dbResult1 = Math.Round(Convert.ToDouble(strResult2)/ 7.5, 2);
                                    }
                                    // X is the date label text, so the chart places points evenly
                                    // in row order and not by the time between readings. Exactly
                                    // one point per row goes into each series, which keeps
                                    // Points[i] aligned with row i.
                                    chMeter.Series["SBP"].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), dbResult);
                                    chMeter.Series["DBP"].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), dbResult1);
                                    // The stored values are read again before colouring, so the
                                    // bands are always judged in the stored unit. A point shown as
                                    // 16.0 kPa is classed as 120.
                                    dbResult = Convert.ToDouble(strResult1);
                                    dbResult1 = Convert.ToDouble(strResult2);
                                    // Bands are checked from highest to lowest, and either value
                                    // alone can push a point up a band. For example, 150/100 lands
                                    // here because the second value reaches 100.
                                    if (dbResult >= 180.0 || dbResult1 >= 100.0)
                                    {
                                        chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 127, 80);
                                        chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 127, 80);
                                        chMeter.Series[1].Points[i].MarkerBorderColor = Color.FromArgb(255, 127, 80);
                                        chMeter.Series[1].Points[i].MarkerColor = Color.FromArgb(255, 127, 80);
                                    }
                                    else if (dbResult >= 130.0 || dbResult1 >= 90.0)
                                    {
                                        chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 165, 0);
                                        chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 165, 0);
                                        chMeter.Series[1].Points[i].MarkerBorderColor = Color.FromArgb(255, 165, 0);
                                        chMeter.Series[1].Points[i].MarkerColor = Color.FromArgb(255, 165, 0);
                                    }
                                    else if (dbResult >= 90.0 && dbResult < 120.0 && dbResult1 >= 60.0 && dbResult1 < 80.0)
                                    {
                                        chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(154, 205, 50);
                                        chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(154, 205, 50);
                                        chMeter.Series[1].Points[i].MarkerBorderColor = Color.FromArgb(154, 205, 50);
                                        chMeter.Series[1].Points[i].MarkerColor = Color.FromArgb(154, 205, 50);
                                    }
                                    else
                                    {
                                        chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                        chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                        chMeter.Series[1].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                        chMeter.Series[1].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                    }

                                }

                            }
                            // Styling runs after the loop, so it also applies when there are no
                            // rows. The BP block styles both series; the blocks below style only
                            // Series[0].
                            chMeter.Series[0].ChartType = SeriesChartType.Line;
                            // Each point shows its displayed, converted value as a label. The
                            // marker colour came from the stored value.
                            chMeter.Series[0].IsValueShownAsLabel = true;
                            chMeter.ChartAreas[0].AxisX.IsMarginVisible = true;
                            chMeter.Series[0].MarkerStyle = MarkerStyle.Circle;
                            chMeter.Series[0].MarkerSize = 10;
                            chMeter.Series[0].MarkerBorderWidth = 2;
                            chMeter.Series[0].BorderWidth = 1;
                            chMeter.Series[0].Color = Color.DarkGreen;

                            chMeter.Series[1].ChartType = SeriesChartType.Line;
                            chMeter.Series[1].IsValueShownAsLabel = true;
                            chMeter.ChartAreas[0].AxisX.IsMarginVisible = true;
                            chMeter.Series[1].MarkerStyle = MarkerStyle.Circle;
                            chMeter.Series[1].MarkerSize = 10;
                            chMeter.Series[1].MarkerBorderWidth = 2;
                            chMeter.Series[1].BorderWidth = 1;
                            chMeter.Series[1].Color = Color.DarkBlue;
                            // The title joins user, type and the date pickers' own display text,
                            // so the dates appear as the pickers show them and not in the
                            // month-first query form.
                            chMeter.Titles[0].Text = cmbUser.Text + ",  " + cmbMType.Text + ",  " + txtDFrom.Text + " - " + txtDTo.Text;
                            chMeter.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
                            chMeter.ChartAreas[0].AxisX.MajorTickMark.Enabled = true;
                            chMeter.ChartAreas[0].AxisX.MinorGrid.LineColor = Color.Blue;
                        
                            chMeter.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.SeaGreen;
                            chMeter.ChartAreas[0].AxisX.MinorTickMark.LineDashStyle = ChartDashStyle.DashDotDot;
                            chMeter.ChartAreas[0].AxisX.MajorTickMark.LineDashStyle = ChartDashStyle.Dot;
                            chMeter.ChartAreas[0].AxisX.MajorGrid.LineWidth = 1;
                            // The chart control replaces #VALX and #VALY with each point's X label
                            // and Y value when the tooltip is shown.
                            chMeter.Series[0].ToolTip = "Date=#VALX, Result=#VALY";
                            chMeter.Series[1].ToolTip = "Date=#VALX, Result=#VALY";
                            chMeter.ChartAreas[0].AxisX.Title = "Date";
                            chMeter.ChartAreas[0].AxisX.TitleFont = new Font("Trebuchet MS", 14, FontStyle.Bold);
                            chMeter.ChartAreas[0].AxisX.TitleForeColor = Color.FromArgb(26, 59, 105);
                            // The Y axis title is set only for the two known units. Otherwise the
                            // chart area keeps whatever title an earlier call left there.
                            if (strCategory2 == "kpa")
                            {
                                chMeter.ChartAreas[0].AxisY.Title = "Unit(kPa)";

                            }
                            if (strCategory2 == "mmhg")
                            {
                                chMeter.ChartAreas[0].AxisY.Title = "Unit(mmHg)";

                            }
                            
                          

                            chMeter.ChartAreas[0].AxisY.TitleFont = new Font("Trebuchet MS", 16, FontStyle.Bold);
                            chMeter.ChartAreas[0].AxisY.TitleForeColor = Color.FromArgb(26, 59, 105);

                            // Lets the chart grow, shrink or wrap the date labels so that they fit
                            // along the X axis.
                            chMeter.ChartAreas[0].AxisX.IsLabelAutoFit = true;
                            chMeter.ChartAreas[0].AxisX.LabelAutoFitStyle = (LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.WordWrap);

                        }
                        // Hemoglobin uses strCategory1 for its unit choice and strUSex for its
                        // bands.
                        if (cmbMType.Text == "Hemoglobin")
                        {
                            chMeter.Series.Clear();
                            chMeter.Series.Add("Hemoglobin");
                            if (ds1.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                                {
                                    // With the "mg" setting, the stored value is shown rounded to
                                    // two places. The matching axis title further down is g/dL.
                                    if (strCategory1 == "mg")
                                    {
                                        chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString()), 2));
                                    }
                                    if (strCategory1 == "mmol")
                                    {
                                        // The mmol display multiplies by 0.621 and rounds to two
                                        // places. For example, 14.0 shows as 8.69.
                                        double dbResult = Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString()) * 0.621, 2);
                                        chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), dbResult);
                                    }
                                    // The stored, unconverted value drives the band colour. If
                                    // strCategory1 matched neither branch, no point was added, so
                                    // Points[i] throws and the catch ends the drawing.
                                    string strResult = ds1.Tables[0].Rows[i]["Result"].ToString();
                                
                                    Double dbResult1 = Convert.ToDouble(strResult);
                                    // Only the exact texts "Male" and "FeMale" are handled. Any
                                    // other strUSex value leaves every marker in the series'
                                    // default colour.
                                    if(strUSex=="Male")
                                    {
                                        // Values below 13.5 and above 16.5 get the same colour.
                                        // The window in between includes both ends, so exactly
                                        // 16.5 counts as inside.
                                        if (dbResult1 < 13.5)
                                        {
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                        }
                                        else if (dbResult1 >= 13.5 && dbResult1 <= 16.5)
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(154, 205, 50);
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(154, 205, 50);
                                        }
                                        else if (dbResult1 > 16.5)
                                        {
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                        }

                                    }
                                    if (strUSex == "FeMale")
                                    {
                                        // Same three-way split with an inclusive window of 12.1 to
                                        // 15.1. Outside it, both sides share one colour.
                                        if (dbResult1 < 12.1)
                                        {
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                        }
                                        else if (dbResult1 >=12.1 && dbResult1 <= 15.1  )
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(154, 205, 50);
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(154, 205, 50);
                                        }
                                        else if (dbResult1 > 15.1)
                                        {
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                        }
                                    }
                         
                               }
                            }
                            // Same single-series styling as the BP block's Series[0], repeated for
                            // each measurement type.
                            chMeter.Series[0].ChartType = SeriesChartType.Line;
                            chMeter.Series[0].IsValueShownAsLabel = true;
                            chMeter.ChartAreas[0].AxisX.IsMarginVisible = true;
                            chMeter.Series[0].MarkerStyle = MarkerStyle.Circle;
                            chMeter.Series[0].MarkerSize = 10;
                            chMeter.Series[0].MarkerBorderWidth = 2;
                            chMeter.Series[0].BorderWidth = 1;
                            chMeter.Series[0].Color = Color.DarkGreen;
                            chMeter.Titles[0].Text = cmbUser.Text + ",  " + cmbMType.Text + ",  " + txtDFrom.Text + " - " + txtDTo.Text;
                            chMeter.Series[0].ToolTip = "Date=#VALX, Result=#VALY";
                            chMeter.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
                            chMeter.ChartAreas[0].AxisX.MajorTickMark.Enabled = true;
                            chMeter.ChartAreas[0].AxisX.MinorGrid.LineColor = Color.Blue;
                       
                            chMeter.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.SeaGreen;
                            chMeter.ChartAreas[0].AxisX.MinorTickMark.LineDashStyle = ChartDashStyle.DashDotDot;
                            chMeter.ChartAreas[0].AxisX.MajorTickMark.LineDashStyle = ChartDashStyle.Dot;
                            chMeter.ChartAreas[0].AxisX.MajorGrid.LineWidth = 1;
                            chMeter.ChartAreas[0].AxisX.Title = "Date";
                            chMeter.ChartAreas[0].AxisX.TitleFont = new Font("Trebuchet MS", 14, FontStyle.Bold);
                            chMeter.ChartAreas[0].AxisX.TitleForeColor = Color.FromArgb(26, 59, 105);
                            // The "mg" setting is labelled g/dL for this type, matching the values
                            // that are shown unconverted.
                            if (strCategory1 == "mg")
                            {
                                chMeter.ChartAreas[0].AxisY.Title = "Unit(g/dL)";

                            }
                            if (strCategory1 == "mmol")
                            {
                                chMeter.ChartAreas[0].AxisY.Title = "Unit(mmol/L)";

                            }
                            
                          

                            chMeter.ChartAreas[0].AxisY.TitleFont = new Font("Trebuchet MS", 16, FontStyle.Bold);
                            chMeter.ChartAreas[0].AxisY.TitleForeColor = Color.FromArgb(26, 59, 105);

                            chMeter.ChartAreas[0].AxisX.IsLabelAutoFit = true;
                            chMeter.ChartAreas[0].AxisX.LabelAutoFitStyle = (LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.WordWrap);

                        }
                        // Uric Acid follows the Hemoglobin pattern: unit from strCategory1, bands
                        // from strUSex.
                        if (cmbMType.Text == "Uric Acid")
                        {
                            chMeter.Series.Clear();
                            chMeter.Series.Add("Uric Acid");
                            if (ds1.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                                {
                                    if (strCategory1 == "mg")
                                    {
                                        chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString()), 2));
                                    }
                                    if (strCategory1 == "mmol")
                                    {
                                        // The mmol display multiplies by 59.5 and rounds to one
                                        // place. For example, 6.0 shows as 357.0 and 7.2 as 428.4,
                                        // which is why the axis title below reads umol/L.
                                        double dbResult = Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString())*59.5, 1);
                                        chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), dbResult);
                                    }
                                    // The bands below use this stored value, not the scaled one
                                    // that was plotted.
                                    string strResult = ds1.Tables[0].Rows[i]["Result"].ToString();
                        
                                    Double dbResult1 = Convert.ToDouble(strResult);
                                    if (strUSex == "Male")
                                    {
                                        // Male window from 3 to 7.2, both ends included. Below and
                                        // above it share one colour.
                                        if (dbResult1 <3)
                                        {
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                        }
                                        else if (dbResult1 >=3 && dbResult1 <= 7.2)
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(154, 205, 50);
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(154, 205, 50);
                                        }
                                        else if (dbResult1 > 7.2)
                                        {
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                        }

                                    }
                                    if (strUSex == "FeMale")
                                    {
                                        // Female window from 2 to 6, both ends included, coloured
                                        // the same way as the male bands.
                                        if (dbResult1 < 2)
                                        {
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                        }
                                        else if (dbResult1 >= 2 && dbResult1 <= 6)
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(154, 205, 50);
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(154, 205, 50);
                                        }
                                        else if (dbResult1 > 6)
                                        {
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                        }
                                    }
                              
                                }
                            }
                            chMeter.Series[0].ChartType = SeriesChartType.Line;
                            chMeter.Series[0].IsValueShownAsLabel = true;
                            chMeter.ChartAreas[0].AxisX.IsMarginVisible = true;
                            chMeter.Series[0].MarkerStyle = MarkerStyle.Circle;
                            chMeter.Series[0].MarkerSize = 10;
                            chMeter.Series[0].MarkerBorderWidth = 2;
                            chMeter.Series[0].BorderWidth = 1;
                            chMeter.Series[0].Color = Color.DarkGreen;
                            chMeter.Titles[0].Text = cmbUser.Text + ",  " + cmbMType.Text + ",  " + txtDFrom.Text + " - " + txtDTo.Text;
                            chMeter.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
                            chMeter.ChartAreas[0].AxisX.MajorTickMark.Enabled = true;
                            chMeter.ChartAreas[0].AxisX.MinorGrid.LineColor = Color.Blue;
                       
                            chMeter.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.SeaGreen;
                            chMeter.Series[0].ToolTip = "Date=#VALX, Result=#VALY";
                            chMeter.ChartAreas[0].AxisX.MinorTickMark.LineDashStyle = ChartDashStyle.DashDotDot;
                            chMeter.ChartAreas[0].AxisX.MajorTickMark.LineDashStyle = ChartDashStyle.Dot;
                            chMeter.ChartAreas[0].AxisX.MajorGrid.LineWidth = 1;
                            chMeter.ChartAreas[0].AxisX.Title = "Date";
                            chMeter.ChartAreas[0].AxisX.TitleFont = new Font("Trebuchet MS", 14, FontStyle.Bold);
                            chMeter.ChartAreas[0].AxisX.TitleForeColor = Color.FromArgb(26, 59, 105);
                            if (strCategory1 == "mg")
                            {
                                chMeter.ChartAreas[0].AxisY.Title = "Unit(mg/dL)";

                            }
                            if (strCategory1 == "mmol")
                            {
                                // The label matches the 59.5 scaling above, even though the
                                // setting is named mmol.
                                chMeter.ChartAreas[0].AxisY.Title = "Unit(umol/L)";

                            }
                            
                            chMeter.ChartAreas[0].AxisY.TitleFont = new Font("Trebuchet MS", 16, FontStyle.Bold);
                            chMeter.ChartAreas[0].AxisY.TitleForeColor = Color.FromArgb(26, 59, 105);

                            chMeter.ChartAreas[0].AxisX.IsLabelAutoFit = true;
                            chMeter.ChartAreas[0].AxisX.LabelAutoFitStyle = (LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.WordWrap);

                        }
                        // Which series gets added depends on cmbVType. If the text matches none of
                        // the four sub-types, the collection stays empty, Series[0] in the styling
                        // below throws, and the catch leaves an empty chart.
                        if (cmbMType.Text == "Cholesterol")
                        {
                            chMeter.Series.Clear();
                            // "All" is plotted under the name Total. Because the query's mode
                            // pattern was just "%", its points are per-date averages over every
                            // mode.
                            if (cmbVType.Text == "Total" || cmbVType.Text == "All")
                            {
                                chMeter.Series.Add("Total");
                                if (ds1.Tables[0].Rows.Count > 0)
                                {
                                    for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                                    {
                                        if (strCategory1 == "mg")
                                        {
                                            // The mg display rounds to one place here, unlike the
                                            // two places used for Hemoglobin and Uric Acid.
                                            chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString()), 1));
                                        }
                                        if (strCategory1 == "mmol")
                                        {
                                            // 38.67 mg/dL per mmol/L, rounded to 2 places: 200
                                            // mg/dL shows as 5.17. HDL and LDL use the same
                                            // divisor, Triglyceride its own, 88.57.
                                            double dbResult = Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString())/38.67, 2);
                                            chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), dbResult);
                                        }

                                        string strResult = ds1.Tables[0].Rows[i]["Result"].ToString();
                                        Double dbResult1 = Convert.ToDouble(strResult);
                                        // Four bands on the stored value, with cut points at 160,
                                        // 200 and 240. For example, 210 falls in the third band
                                        // and gets the 255,165,0 colour.
                                        if(dbResult1<160)
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                        }
                                        else if (dbResult1 >=160 && dbResult1 < 200)
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(154, 205, 50);
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(154, 205, 50);
                                        }
                                        else if (dbResult1 >= 200 && dbResult1 < 240)
                                        {
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 165, 0);
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 165, 0);
                                        }
                                        else if (dbResult1 >= 240)
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 127, 80);
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 127, 80);
                                        }
                                    }
                                }
                            }
                            // From here on, each sub-type adds its own single series, so Series[0]
                            // always refers to the one just added.
                            if (cmbVType.Text == "HDL")
                            {
                                chMeter.Series.Add("HDL");
                                if (ds1.Tables[0].Rows.Count > 0)
                                {
                                    for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                                    {
                                        if (strCategory1 == "mg")
                                        {
                                            chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString()), 1));
                                        }
                                        if (strCategory1 == "mmol")
                                        {
                                            // Same 38.67 divisor as Total. For example, 50 shows
                                            // as 1.29.
                                            double dbResult = Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString())/38.67, 2);
                                            chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), dbResult);
                                        }

                                        string strResult = ds1.Tables[0].Rows[i]["Result"].ToString();
                                    
                                        Double dbResult1 = Convert.ToDouble(strResult);
                                        // The colour order here is the reverse of Total: the
                                        // lowest band gets 255,127,80 and values of 60 or more get
                                        // 154,205,50.
                                        if (strUSex == "Male")
                                        {
                                            if (dbResult1 < 40)
                                            {
                                                chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 127, 80);
                                                chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 127, 80);
                                            }
                                            else if (dbResult1 >= 40 && dbResult1 < 60)
                                            {
                                                chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                                chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                            }
                                            else if (dbResult1 >= 60)
                                            {
                                                chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(154, 205, 50);
                                                chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(154, 205, 50);
                                            }

                                        }
                                        if (strUSex == "FeMale")
                                        {
                                            // The under-50 test runs first, so the next branch
                                            // only ever sees values from 50 to under 60.
                                            if (dbResult1 < 50)
                                            {
                                                chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 127, 80);
                                                chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 127, 80);
                                            }
                                            else if (dbResult1 >= 40 && dbResult1 < 60)
                                            {
                                                chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                                chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                            }
                                            else if (dbResult1 >= 60)
                                            {
                                                chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(154, 205, 50);
                                                chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(154, 205, 50);
                                            }
                                        }
                                    }
                                }

                            }
                            // LDL uses fixed bands with no strUSex check.
                            if (cmbVType.Text == "LDL")
                            {

                                chMeter.Series.Add("LDL");
                                if (ds1.Tables[0].Rows.Count > 0)
                                {
                                    for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                                    {
                                        if (strCategory1 == "mg")
                                        {
                                            chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString()), 1));
                                        }
                                        if (strCategory1 == "mmol")
                                        {
                                            double dbResult = Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString())/38.67, 2);
                                            chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), dbResult);
                                        }

                                        string strResult = ds1.Tables[0].Rows[i]["Result"].ToString();
                                      
                                        Double dbResult1 = Convert.ToDouble(strResult);
                                        // Five branches on the stored value, with cut points at
                                        // 100, 130, 160 and 200. The last two branches set the
                                        // same colour, so anything from 160 up looks alike.
                                        if (dbResult1 < 100)
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(154, 205, 50); ;
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(154, 205, 50);
                                        }
                                        else if (dbResult1 >= 100 && dbResult1 < 130)
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                        }
                                        else if (dbResult1 >= 130 && dbResult1 < 160)
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 165, 0);
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 165, 0);
                                        }
                                        else if (dbResult1 >= 160 && dbResult1 < 200)
                                        {
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 127, 80);
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 127, 80);
                                        }
                                        else if (dbResult1 >= 200)
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 127, 80);
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 127, 80);
                                        }
                                    }
                                }

                            }
                            // Triglyceride is the one cholesterol sub-type with its own mmol
                            // divisor.
                            if (cmbVType.Text == "Triglyceride")
                            {

                                chMeter.Series.Add("Triglyceride");
                                if (ds1.Tables[0].Rows.Count > 0)
                                {
                                    for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                                    {
                                        if (strCategory1 == "mg")
                                        {
                                            chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString()), 1));
                                        }
                                        if (strCategory1 == "mmol")
                                        {
                                            // Divides by 88.57 and rounds to two places. For
                                            // example, 150 shows as 1.69.
                                            double dbResult = Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString())/88.57, 2);
                                            chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), dbResult);
                                        }

                                        string strResult = ds1.Tables[0].Rows[i]["Result"].ToString();
                                        Double dbResult1 = Convert.ToDouble(strResult);
                                        // Bands cut at 150, 200 and 500 on the stored value,
                                        // coloured from lowest to highest in the same order as
                                        // Total's upper bands.
                                        if (dbResult1 < 150)
                                        {
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(154, 205, 50);
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(154, 205, 50);
                                        }
                                        else if (dbResult1 >= 150 && dbResult1 < 200)
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                        }
                                        else if (dbResult1 >= 200 && dbResult1 < 500)
                                        {
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 165, 0);
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 165, 0);
                                        }
                                        else if (dbResult1 >= 500)
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 127, 80);
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 127, 80);
                                        }
                                    }
                                }

                            }
                            // One styling pass serves whichever of the four cholesterol sub-type
                            // series was added above.
                            chMeter.Series[0].ChartType = SeriesChartType.Line;
                            chMeter.Series[0].IsValueShownAsLabel = true;
                            chMeter.ChartAreas[0].AxisX.IsMarginVisible = true;
                            chMeter.Series[0].MarkerStyle = MarkerStyle.Circle;
                            chMeter.Series[0].MarkerSize = 10;
                            chMeter.Series[0].MarkerBorderWidth = 2;
                            chMeter.Series[0].BorderWidth = 1;
                            chMeter.Series[0].Color = Color.DarkGreen;
                            chMeter.Titles[0].Text = cmbUser.Text + ",  " + cmbMType.Text + ",  " + txtDFrom.Text + " - " + txtDTo.Text;
                            chMeter.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
                            chMeter.ChartAreas[0].AxisX.MajorTickMark.Enabled = true;
                            chMeter.ChartAreas[0].AxisX.MinorGrid.LineColor = Color.Blue;
                        
                            chMeter.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.SeaGreen;
                            chMeter.ChartAreas[0].AxisX.MinorTickMark.LineDashStyle = ChartDashStyle.DashDotDot;
                            chMeter.ChartAreas[0].AxisX.MajorTickMark.LineDashStyle = ChartDashStyle.Dot;
                            chMeter.ChartAreas[0].AxisX.MajorGrid.LineWidth = 1;
                            chMeter.ChartAreas[0].AxisX.Title = "Date";
                            chMeter.Series[0].ToolTip = "Date=#VALX, Result=#VALY";
                            chMeter.ChartAreas[0].AxisX.TitleFont = new Font("Trebuchet MS", 14, FontStyle.Bold);
                            chMeter.ChartAreas[0].AxisX.TitleForeColor = Color.FromArgb(26, 59, 105);
                            // The axis title is the same for all four sub-types, following only
                            // strCategory1.
                            if (strCategory1 == "mg")
                            {
                                chMeter.ChartAreas[0].AxisY.Title = "Unit(mg/dL)";

                            }
                            if (strCategory1 == "mmol")
                            {
                                chMeter.ChartAreas[0].AxisY.Title = "Unit(mmol/L)";

                            }
                            
                            chMeter.ChartAreas[0].AxisY.TitleFont = new Font("Trebuchet MS", 16, FontStyle.Bold);
                            chMeter.ChartAreas[0].AxisY.TitleForeColor = Color.FromArgb(26, 59, 105);

                            chMeter.ChartAreas[0].AxisX.IsLabelAutoFit = true;
                            chMeter.ChartAreas[0].AxisX.LabelAutoFitStyle = (LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.WordWrap);

                        }
                        // HbA1c has no unit choice, so strCategory1 is not read in this block.
                        if (cmbMType.Text == "HbA1c")
                        {
                            chMeter.Series.Clear();
                            chMeter.Series.Add("HbA1c");
                            if (ds1.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                                {
                                    // Every point is added without a unit branch, so unlike the
                                    // other single-series blocks, no unit setting can leave
                                    // Points[i] missing.
                                    chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString()), 2));

                                    string strResult = ds1.Tables[0].Rows[i]["Result"].ToString();
                                    Double dbResult1 = Convert.ToDouble(strResult);
                                    // Three bands on the plotted value, with cut points at 5.7 and
                                    // 6.5.
                                    if (dbResult1 < 5.7)
                                    {
                                        chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(154, 205, 50);
                                        chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(154, 205, 50);
                                    }
                                    else if (dbResult1 >= 5.7 && dbResult1 < 6.5)
                                    {
                                        chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                        chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                    }
                                    else if (dbResult1 >= 6.5)
                                    {
                                        chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 127, 80);
                                        chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 127, 80);
                                    }
                                }
                            }
                            chMeter.Series[0].ChartType = SeriesChartType.Line;
                            chMeter.Series[0].IsValueShownAsLabel = true;
                            chMeter.ChartAreas[0].AxisX.IsMarginVisible = true;
                            chMeter.Series[0].MarkerStyle = MarkerStyle.Circle;
                            chMeter.Series[0].MarkerSize = 10;
                            chMeter.Series[0].MarkerBorderWidth = 2;
                            chMeter.Series[0].BorderWidth = 1;
                            chMeter.Series[0].Color = Color.DarkGreen;
                            chMeter.Titles[0].Text = cmbUser.Text + ",  " + cmbMType.Text + ",  " + txtDFrom.Text + " - " + txtDTo.Text;
                            chMeter.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
                            chMeter.ChartAreas[0].AxisX.MajorTickMark.Enabled = true;
                            chMeter.ChartAreas[0].AxisX.MinorGrid.LineColor = Color.Blue;
                       
                            chMeter.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.SeaGreen;
                            chMeter.ChartAreas[0].AxisX.MinorTickMark.LineDashStyle = ChartDashStyle.DashDotDot;
                            chMeter.ChartAreas[0].AxisX.MajorTickMark.LineDashStyle = ChartDashStyle.Dot;
                            chMeter.ChartAreas[0].AxisX.MajorGrid.LineWidth = 1;
                            chMeter.ChartAreas[0].AxisX.Title = "Date";
                            chMeter.Series[0].ToolTip = "Date=#VALX, Result=#VALY";
                            chMeter.ChartAreas[0].AxisX.TitleFont = new Font("Trebuchet MS", 14, FontStyle.Bold);
                            chMeter.ChartAreas[0].AxisX.TitleForeColor = Color.FromArgb(26, 59, 105);
                            // The axis title is fixed because this type has only one display unit.
                            chMeter.ChartAreas[0].AxisY.Title = "Unit(%)";
                          

                            chMeter.ChartAreas[0].AxisY.TitleFont = new Font("Trebuchet MS", 16, FontStyle.Bold);
                            chMeter.ChartAreas[0].AxisY.TitleForeColor = Color.FromArgb(26, 59, 105);

                            chMeter.ChartAreas[0].AxisX.IsLabelAutoFit = true;
                            chMeter.ChartAreas[0].AxisX.LabelAutoFitStyle = (LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.WordWrap);

                        }
                        // Glucose combines fixed low bands with upper bands that depend on the
                        // mode chosen in cmbVType.
                        if (cmbMType.Text == "Glucose")
                        {
                            chMeter.Series.Clear();
                            chMeter.Series.Add("Glucose");
                            if (ds1.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                                {
                                    if (strCategory1 == "mg")
                                    {
                                        chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString()), 1));
                                    }
                                    if (strCategory1 == "mmol")
                                    {
                                        // The mmol display divides by 18.1 and rounds to two
                                        // places. For example, 99 shows as 5.47 and 140 as 7.73.
                                        double dbResult = Math.Round(Convert.ToDouble(ds1.Tables[0].Rows[i]["Result"].ToString()) / 18.1, 2);
                                        chMeter.Series[0].Points.AddXY(ds1.Tables[0].Rows[i]["DateValue"].ToString(), dbResult);
                                    }


                                    // The stored mg value decides the bands, whichever unit is
                                    // displayed.
                                    string strResult = ds1.Tables[0].Rows[i]["Result"].ToString();
                                    Double dbResult1 = Convert.ToDouble(strResult);
                                    // These two low bands apply whatever the mode. For example, 40
                                    // gets 255,127,80 and 60 gets 238,221,130. Values under 70 are
                                    // not touched again by the mode checks below.
                                    if (dbResult1 < 50)
                                    {
                                        chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 127, 80);
                                        chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 127, 80);
                                    }
                                    else if (dbResult1 < 70)
                                    {
                                        chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(238, 221, 130);
                                        chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(238, 221, 130);
                                    }
                                    // Before Meal counts 70 to 99 inclusive as the window. For
                                    // example, 100 takes the 255,127,80 colour.
                                    if (cmbVType.Text == "Before Meal")
                                    {
                                        if (dbResult1 >= 70 && dbResult1 <= 99)
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(154, 205, 50); ;
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(154, 205, 50);
                                        }
                                        else if (dbResult1 > 99)
                                        {
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 127, 80); ;
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 127, 80);
                                        }
                                    }
                                    // The after-meal modes and "All" share an inclusive window of
                                    // 70 to 140. Any other mode text leaves points of 70 or more
                                    // in the series' default marker colour.
                                    if (cmbVType.Text == "After Breakfast" || cmbVType.Text == "After Lunch" || cmbVType.Text == "After Dinner" || cmbVType.Text == "All")
                                    {
                                        if (dbResult1 >= 70 && dbResult1 <= 140)
                                        {
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(154, 205, 50); ;
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(154, 205, 50);
                                        }
                                        else if (dbResult1 > 140)
                                        {
                                            chMeter.Series[0].Points[i].MarkerColor = Color.FromArgb(255, 127, 80); ;
                                            chMeter.Series[0].Points[i].MarkerBorderColor = Color.FromArgb(255, 127, 80);
                                        }
                                    }




                                }
                            }
                            // Same single-series styling as the other blocks, with the axis titles
                            // set just below.
                            chMeter.Series[0].ChartType = SeriesChartType.Line;
                            chMeter.Series[0].IsValueShownAsLabel = true;
                            chMeter.ChartAreas[0].AxisX.IsMarginVisible = true;
                            chMeter.Series[0].MarkerStyle = MarkerStyle.Circle;
                            chMeter.Series[0].MarkerSize = 10;
                            chMeter.Series[0].MarkerBorderWidth = 2;
                            chMeter.Series[0].BorderWidth = 1;
                            chMeter.Series[0].Color = Color.DarkGreen;
                            chMeter.Titles[0].Text = cmbUser.Text + ",  " + cmbMType.Text + ",  " + txtDFrom.Text + " - " + txtDTo.Text;
                            chMeter.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
                            chMeter.ChartAreas[0].AxisX.MajorTickMark.Enabled = true;
                            chMeter.ChartAreas[0].AxisX.MinorGrid.LineColor = Color.Blue;
                       
                            chMeter.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.SeaGreen;
                            chMeter.ChartAreas[0].AxisX.MinorTickMark.LineDashStyle = ChartDashStyle.DashDotDot;
                            chMeter.ChartAreas[0].AxisX.MajorTickMark.LineDashStyle = ChartDashStyle.Dot;
                            chMeter.ChartAreas[0].AxisX.MajorGrid.LineWidth = 1;
                            chMeter.Series[0].ToolTip = "Date=#VALX, Result=#VALY";
                            chMeter.ChartAreas[0].AxisX.Title = "Date";
                            chMeter.ChartAreas[0].AxisX.TitleFont = new Font("Trebuchet MS", 14, FontStyle.Bold);
                            chMeter.ChartAreas[0].AxisX.TitleForeColor = Color.FromArgb(26, 59, 105);

                            // As elsewhere, a unit setting that is neither value leaves the Y axis
                            // title from the previous draw.
                            if (strCategory1 == "mg")
                            {
                                chMeter.ChartAreas[0].AxisY.Title = "Unit(mg/dL)";

                            }
                            if (strCategory1 == "mmol")
                            {
                                chMeter.ChartAreas[0].AxisY.Title = "Unit(mmol/L)";

                            }
                            
                            chMeter.ChartAreas[0].AxisY.TitleFont = new Font("Trebuchet MS", 16, FontStyle.Bold);
                            chMeter.ChartAreas[0].AxisY.TitleForeColor = Color.FromArgb(26, 59, 105);

                            chMeter.ChartAreas[0].AxisX.IsLabelAutoFit = true;
                            chMeter.ChartAreas[0].AxisX.LabelAutoFitStyle = (LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.WordWrap);
                        }

                    }
                    catch (Exception)
                    {

                    }
            

        }
    }
}
