using System.Collections;
using System.Windows.Forms;
using System.IO.Ports;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Threading;
using InTheHand.Net;
using InTheHand.Net.Sockets;
using InTheHand.Net.Bluetooth;
using BLE;


namespace DalnoLio
{
    public partial class frmMain : Form
    {
        #region Variables
        string strType = "";
        string strUType = "";
        ToolTip ToolTip1 = new ToolTip();

        //Family
        string strGMId = "";
        string strImportfileName = "";

        //ECG
        string strN = "0";
        ArrayList arrColumnLefts = new ArrayList();//ECG列头左侧位置
        ArrayList arrColumnWidths = new ArrayList();//ECG列头宽度

        /// <summary>
        /// Starts unsignaled, so WaitOne blocks until Set is called, and it stays signaled until
        /// Reset.
        /// </summary>
        ManualResetEvent readNow = new ManualResetEvent(false);

        bool boolRDataFlag = true;
        int intFlagNext = 1;
        string strComName = "";
        string strDeviceType = "";
        #endregion

        public frmMain()
        {
            // Builds the designer controls, so any code that touches them must come after this
            // call.
            InitializeComponent();
        }
    }
}
