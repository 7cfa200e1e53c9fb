/*
 * Declares the state held by the main window: three System.Timers timers, a SQLite connection with
 * its adapter and command builder, one field per child form type, the menu items and buttons that
 * make up its menus and button panel, report counters and two lookup dictionaries, plus two user32
 * imports for showing a window and bringing it forward. The constructor runs only
 * InitializeComponent, and the field initializers that create the status form and both
 * dictionaries run before it. Dispose releases the designer's component container only when called
 * with disposing true, and always finishes by calling the base form's Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using System.Data;
using Mono.Data.Sqlite;
using System.Timers;
using BRIVATIX.Initial;

namespace BRIVATIX
{
	public partial class MainFrm : System.Windows.Forms.Form
	{
        private System.Timers.Timer timerRecDataRate;   //计时器每个时间段取资料速率
        /// <summary>
        /// System.Timers timers raise Elapsed on a thread-pool thread unless SynchronizingObject is
        /// set, so any handler that touches controls must marshal back to the UI thread.
        /// </summary>
        private System.Timers.Timer autoLogin;
        private System.Timers.Timer CheckTimer;

        /// <summary>
        /// Declared as the base Form type, so members specific to the concrete login window need a
        /// cast.
        /// </summary>
        private Form loginFrm;

		public BRIVATIX.Initial.clsInitial theInitail;


		#region 下单显示试算窗口相关变量
		/// <summary>
		/// The three objects work as a set: the command builder generates insert, update and delete
		/// commands from the adapter's select command, and the adapter runs them over this
		/// connection.
		/// </summary>
		private SqliteConnection FLastFormShowConn;
		private SqliteDataAdapter FLastFormShowAdapter;
		private SqliteCommandBuilder FLastFormShowCB;

		#endregion 下单显示试算窗口相关变量

		/// <summary>
		/// Public so other forms can reach the tab container through the main form.
		/// </summary>
		public TFormsTab FFormsTab;
		private BRIVATIX7101 Frm7101;
		public BRIVATIX7103 Frm7103;
		public BRIVATIX7105 Frm7105;
		private BRIVATIX7201 Frm7201;
		private BRIVATIX7202 Frm7202;
		private BRIVATIX7203 Frm7203;
		private BRIVATIX7207 Frm7207;
		private BRIVATIX7208 Frm7208;
		private BRIVATIX7209 Frm7209;
		private BRIVATIX7210 Frm7210;
		private BRIVATIX7213 Frm7213;
		public BRIVATIXOrderSet FrmOrderSet;
        LineNotifySet FrmLineNotifySet;
		private BRIVATIX7221 Frm7221;
		internal BRIVATIX7222 Frm7222;
		public BRIVATIX7224 Frm7224;
		public CDWizardList Frm7224CD;
		public CDWizardList3 Frm7224CD3;
		private BRIVATIX7225 Frm7225;
        private BRIVATIX7226 Frm7226;
		internal BRIVATIX7301 Frm7301;
		private BRIVATIX7301EASY Frm7301EASY;
		internal BRIVATIX7301MONEY Frm7301MONEY;
		private BRIVATIX7302 Frm7302;
		private BRIVATIX7303 Frm7303;
		private BRIVATIX7303_1 Frm7303_1;
		private BRIVATIX7303_9 Frm7303_9;
		private BRIVATIX7306 Frm7306;
		private BRIVATIX7309 Frm7309;
		internal BRIVATIX7311 Frm7311;
		private BRIVATIX7312 Frm7312;
		private BRIVATIX7320 Frm7320;
		private BRIVATIX7401 Frm7401;
		private BRIVATIX7402 Frm7402;
		private BRIVATIX7403 Frm7403;
		private BRIVATIX74041 Frm74041;
		private BRIVATIX74042 Frm74042;
		private BRIVATIX7405 Frm7405;
		public BRIVATIX74051 Frm74051;
		private BRIVATIX74052 Frm74052;
		public BRIVATIX74053 Frm74053;
		private BRIVATIX7406 Frm7406;
        private BRIVATIX7408 Frm7408;
        private BRIVATIX7409 Frm7409;
		private BRIVATIX.BRIVATIX7703.BRIVATIX7703 Frm7703;
		private BRIVATIX7704 Frm7704;
		private BRIVATIX7801 Frm7801;
		private BRIVATIX7804 Frm7804;

		/// <summary>
		/// Built on the older MainMenu/MenuItem API rather than MenuStrip, so new entries must also
		/// be MenuItem instances attached to mainMenu1 or one of its children.
		/// </summary>
		private MainMenu mainMenu1;
		private MenuItem menuItem7100;
		private MenuItem menuItem7200;
		private MenuItem menuItem7300;
        private MenuItem menuItem7400;
		private MenuItem menuItem7101;
		private MenuItem menuItem7102;
		private MenuItem menuItem7301;
		private MenuItem menuItem7302;
		private MenuItem menuItem7303;
        private MenuItem menuItem7306;
		private MenuItem menuItem7401;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private MenuItem menuItem7703;
		private MenuItem menuItem7303_1;
		private MenuItem menuItem7303_2;
        private System.Windows.Forms.Label frmMainLable1;
		private ComboBox FFormInputComboBox;
		private MenuItem WebMenuItem;
		private OpenFileDialog openFileDialog1;
		private MenuItem menuItem7801;
        private MenuItem menuItem7405;
		private ImageList Photo_ImgList;
		private PictureBox Pic_Err;
		private PictureBox Pic_Ok;
		private Panel FTabControlPanel;
		private MenuItem menuItem3;
		private MenuItem menuItem7406;
		private MenuItem menuItem7803;
        private MenuItem menuItem7201;
        private MenuItem menuItem7202;
        private MenuItem menuItem7203;
        private MenuItem menuItem7;
        private MenuItem menuItem74041;
        private MenuItem menuItem74042;
        private MenuItem menuItem7221;
        private MenuItem menuItem7205;
        private MenuItem menuItem7103;
        private MenuItem menuItem10;
        private MenuItem menuItem74051;
        private MenuItem menuItem7309;
        private MenuItem menuItem7206;
        private MenuItem menuItem74052;
        private MenuItem menuItem7207;
        private MenuItem menuItem7303_5;
        private MenuItem menuItem7804;
        private MenuItem menuItem7208;
        internal MenuItem menuItem7311;
        private MenuItem menuItem7209;
        private MenuItem menuItem7303_6;
        private MenuItem menuItem7222;
        private MenuItem menuItem72051;
        private MenuItem menuItem7601;
        private MenuItem menuItem7210;
        private MenuItem menuItem72052;
        private NotifyIcon nlnSystemBar;
        private ContextMenuStrip cmsSystemBarMenu;
        private ToolStripMenuItem tsShowMenu;
        private ToolStripMenuItem tsExit;
        private MenuItem menuItem7312;
        private MenuItem menuItem7223;
        private MenuItem menuItem7225;
        private MenuItem menuItem7224;
        private MenuItem menuItem74053;
        private MenuItem menuItem7704;
        private MenuItem menuItem7105;
        private ToolStripMenuItem tsLock;
        private MenuItem menuItem7226;
        private MenuItem menuItem7407;
        private MenuItem menuItem7213;
        private MenuItem menuItem7313;
        private MenuItem menuItem7227;
        private MenuItem menuItem7228;
        private MenuItem menuItem7314;
        private MenuItem menuItem7303_7;
        private MenuItem menuItem7303_8;
        private MenuItem menuItemTest;
        private MenuItem menuItemLineNotify;
        private MenuItem menuItem7315;
        private MenuItem menuItem7229;
        private ToolTip toolTip1;
        private MenuItem menuItem7230;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button btnQ1M;
        private Button btnQ2MP;
        private Button btnQ3O;
        private Button btnQ4T;
        private Button btnQ5L;
        internal MenuItem menuItem7802;
        private MenuItem menuItem5;
        private MenuItem menuItem6;
        private Button btnQ7E;
        private Panel panel1;
        private MenuItem menuItem8;
        private MenuItem menuItem9;
        private MenuItem menuItem11;
        private MenuItem menuItem7408;
        private MenuItem menuItem12;
        private MenuItem menuItem7409;
        private MenuItem menuItem4;
        private MenuItem menuItem7240;
        private Button btnQ8C;
        private MenuItem menuItemYMFMSG;
        private MenuItem menuItem7231;
        private MenuItem menuItem7232;
        private MenuItem menuItem7806;
        private MenuItem menuItem7807;
        private MenuItem menuItem7310;
        private MenuItem menuItem7310_1;
        private MenuItem menuItemOFFICIAL;
        private MenuItem menuItem7320;
        private MenuItem menuItem7301_1;
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The value 1 matches the Win32 show-normal command, the cmdshow argument ShowWindowAsync
        /// expects.
        /// </summary>
        private const int WS_SHOWNORMAL = 1;
        /// <summary>
        /// Win32 imports from user32.dll, so this form only runs where that library exists;
        /// ShowWindowAsync posts the request and returns without waiting for the target window to
        /// act on it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hwnd, int cmdshow);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hwnd);

        /// <summary>
        /// Created by a field initializer, so the instance exists before the constructor body and
        /// InitializeComponent run.
        /// </summary>
        public BRIVATIX.Initial.StatusForm stxfrm = new BRIVATIX.Initial.StatusForm();

        /// <summary>
        /// Created at construction and public, so callers share one instance; the Dictionary
        /// indexer throws KeyNotFoundException for a missing key and Add throws on a duplicate key,
        /// while assigning through the indexer overwrites.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, DateTime> CheckNextTime = new System.Collections.Generic.Dictionary<string, DateTime>();


        /// <summary>
        /// Field initializers have already run when InitializeComponent is called here, so designer
        /// code may rely on stxfrm and both dictionaries being non-null.
        /// </summary>
        public MainFrm()
		{
			//
			// Windows 窗體設計工具支援必要的項目。
			//
			InitializeComponent();
        }

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
        protected override void Dispose( bool disposing )
		{
            // Managed members are released only when disposing is true, meaning Dispose was called
            // explicitly; on the finalizer path they may already be collected.
            if( disposing )
			{
				// components stays null when the designer added no components that need a
				// container, so the check avoids a NullReferenceException.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Runs on both paths so the base Form always releases its window handle.
			base.Dispose( disposing );
        }

        DataSet dts;
        /// <summary>
        /// Counters start at zero; in the default unchecked context an int that passes int.MaxValue
        /// wraps to a negative number instead of throwing.
        /// </summary>
        int cntRecData = 0;

        public int cntReport = 0;
        public int cntOrdReport = 0;
        public int cntTrdReport = 0;
        /// <summary>
        /// Defaults to false and is public, so other code can read and switch it.
        /// </summary>
        public bool isStartRefreshUI = false;

        #region 單檔最後一筆成交回報時間, 回報數

        /// <summary>
        /// Both times start at DateTime.MaxValue rather than a real time, so any actual timestamp
        /// compares earlier than the initial value.
        /// </summary>
        private DateTime xx最後收到回報時間 = DateTime.MaxValue;
        private DateTime xx第一個回報的時間 = DateTime.MaxValue;

        #endregion

        /// <summary>
        /// Distinct from Frm72052, which holds the same type; the two fields track separate
        /// instances.
        /// </summary>
        private BRIVATIX72052 Frm7205;
        

        private BRIVATIX7206 Frm7206;

        /// <summary>
        /// Defaults to false.
        /// </summary>
        private bool IgnoreErrorWriteMDB = false;
    	private BRIVATIX7310_1 Frm7310_1;

        private BRIVATIX7227 Frm7227;

        //成交統計表格 2023/9/12
        private BRIVATIX7314 Frm7314;

        /// <summary>
        /// Frm7310 and the fields below share the BRIVATIX7303_5 type, each kept in its own field so
        /// every menu entry tracks a separate instance.
        /// </summary>
        private BRIVATIX7303_5 Frm7310;
        private BRIVATIX7303_5 Frm7303_5;
        private BRIVATIX7303_5 Frm7303_6;

        private BRIVATIX72051 Frm72051;

        private BRIVATIX72231 Frm72231;

        public BRIVATIX72052 Frm72052;

        private BRIVATIX7303_5 Frm7806;

        private BRIVATIX7303_5 Frm7807;

        private ChartForm cf;

        /// <summary>
        /// Null until a thread is assigned, so code that starts or joins it must check first.
        /// </summary>
        private System.Threading.Thread th;
        private BRIVATIX7303_5 Frm7313;
        private BRIVATIX7303_5 Frm7303_7;
        private BRIVATIX7303_5 Frm7303_8;

        private TxtQuote t;

        private BRIVATIX7315 Frm7315;
        private BRIVATIX7229 Frm7229;

        /// <summary>
        /// Keyed by string, so several BRIVATIX72052 instances can be tracked at once, apart from
        /// the single Frm72052 field; adding a key that already exists throws, while indexer
        /// assignment replaces the stored form.
        /// </summary>
        public Dictionary<string, BRIVATIX72052> ListIDOrderForm = new Dictionary<string, BRIVATIX72052>();

    }
}
