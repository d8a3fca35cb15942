using System.Collections;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;


namespace DalnoLio
{
    public partial class frmMain : Form
    {
        #region Variables
        /// <summary>
        /// Set to "List", "Line" or "Pie" by the view buttons. It defaults to "List" at load.
        /// </summary>
        string strType = "";
        string strUSex = "";
        ToolTip ToolTip1 = new ToolTip();

        //Family
        string strGMId = "";
        string strImportfileName = "";

        //ECG
        string strN = "0";
        ArrayList arrColumnLefts = new ArrayList();//ECG列头左侧位置
        ArrayList arrColumnWidths = new ArrayList();//ECG列头宽度
        /// <summary>
        /// The next dgMeterData row to print. It goes on from page to page and starts at 0 for
        /// each print.
        /// </summary>
        int cnt = 0;

        /// <summary>
        /// Starts unsignaled, so WaitOne blocks until Set is called, and it stays signaled until
        /// Reset.
        /// </summary>
        ManualResetEvent readNow = new ManualResetEvent(false);

        bool boolRDataFlag = true;
        int intFlagNext = 1;
        string strComName = "";
        string strDeviceType = "";

        OleDbConnection connAccess;
        int intDFlag = 0;
        int intUserFlag = 0;
        int intSImport = 0;
        int intSyncSFlag = 0;
        int rowNum = 0;
        /// <summary>
        /// The view buttons suspend it. Nothing starts it, so it stays null and the try around
        /// each Suspend covers that.
        /// </summary>
        Thread t;
        #endregion

        public frmMain()
        {
            // Builds the designer controls, so any code that touches them must come after this
            // call.
            InitializeComponent();
        }
    }
}
