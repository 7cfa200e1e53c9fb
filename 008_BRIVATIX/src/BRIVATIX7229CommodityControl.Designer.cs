namespace BRIVATIX
{
    partial class BRIVATIX7229CommodityControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ContractName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OrdNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TradeTimer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Bid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Price = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Ask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MarketBid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MarketPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MarketAsk = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OI = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Limit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Qty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Diff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Offset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonthGap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PriceGap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Active = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Span = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_pDDEinteractiveCb = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_tbMiniQty = new System.Windows.Forms.TextBox();
            this.m_tbAutoOffsetValue = new System.Windows.Forms.TextBox();
            this.m_cbAutoOffset = new System.Windows.Forms.CheckBox();
            this.m_btnCancelAll = new System.Windows.Forms.Button();
            this.m_btnActiveAll = new System.Windows.Forms.Button();
            this.m_rbHuman = new System.Windows.Forms.RadioButton();
            this.m_rbDDE = new System.Windows.Forms.RadioButton();
            this.m_tbTotalLimit = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem_setBgColor = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Size = new System.Drawing.Size(1584, 146);
            this.groupBox1.TabIndex = 35;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.HotTrack;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeight = 45;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ContractName,
            this.OrdNo,
            this.TradeTimer,
            this.Bid,
            this.Price,
            this.Ask,
            this.MarketBid,
            this.MarketPrice,
            this.MarketAsk,
            this.OI,
            this.Limit,
            this.Qty,
            this.Diff,
            this.Offset,
            this.MonthGap,
            this.PriceGap,
            this.Active,
            this.Span});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView1.Location = new System.Drawing.Point(4, 54);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(13, 12, 13, 12);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView1.Size = new System.Drawing.Size(1576, 88);
            this.dataGridView1.TabIndex = 35;
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseClick);
            this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            this.dataGridView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragDrop);
            this.dataGridView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragEnter);
            // 
            // ContractName
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ContractName.DefaultCellStyle = dataGridViewCellStyle4;
            this.ContractName.Frozen = true;
            this.ContractName.HeaderText = "合約名稱";
            this.ContractName.Name = "ContractName";
            this.ContractName.ReadOnly = true;
            // 
            // OrdNo
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.OrdNo.DefaultCellStyle = dataGridViewCellStyle5;
            this.OrdNo.HeaderText = "委託單號";
            this.OrdNo.Name = "OrdNo";
            this.OrdNo.ReadOnly = true;
            // 
            // TradeTimer
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.TradeTimer.DefaultCellStyle = dataGridViewCellStyle6;
            this.TradeTimer.HeaderText = "送單_計時";
            this.TradeTimer.Name = "TradeTimer";
            this.TradeTimer.ReadOnly = true;
            this.TradeTimer.Width = 30;
            // 
            // Bid
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.Format = "N4";
            dataGridViewCellStyle7.NullValue = "0";
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Bid.DefaultCellStyle = dataGridViewCellStyle7;
            this.Bid.HeaderText = "Bid_(A)";
            this.Bid.Name = "Bid";
            this.Bid.ReadOnly = true;
            this.Bid.ToolTipText = "B-G+H";
            this.Bid.Width = 50;
            // 
            // Price
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.Format = "N4";
            dataGridViewCellStyle8.NullValue = null;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.Price.DefaultCellStyle = dataGridViewCellStyle8;
            this.Price.HeaderText = "核心價格_(B)";
            this.Price.Name = "Price";
            this.Price.ToolTipText = "最近月核心價格-I";
            this.Price.Width = 50;
            // 
            // Ask
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle9.Format = "N4";
            dataGridViewCellStyle9.NullValue = "0";
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.Ask.DefaultCellStyle = dataGridViewCellStyle9;
            this.Ask.HeaderText = "Ask_(C)";
            this.Ask.Name = "Ask";
            this.Ask.ReadOnly = true;
            this.Ask.ToolTipText = "B+G+H";
            this.Ask.Width = 50;
            // 
            // MarketBid
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle10.Format = "N4";
            dataGridViewCellStyle10.NullValue = "0";
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.MarketBid.DefaultCellStyle = dataGridViewCellStyle10;
            this.MarketBid.HeaderText = "市場Bid";
            this.MarketBid.Name = "MarketBid";
            this.MarketBid.ReadOnly = true;
            this.MarketBid.Width = 50;
            // 
            // MarketPrice
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle11.Format = "N4";
            dataGridViewCellStyle11.NullValue = "0";
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.MarketPrice.DefaultCellStyle = dataGridViewCellStyle11;
            this.MarketPrice.HeaderText = "市場_價格";
            this.MarketPrice.Name = "MarketPrice";
            this.MarketPrice.ReadOnly = true;
            this.MarketPrice.Width = 50;
            // 
            // MarketAsk
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle12.Format = "N4";
            dataGridViewCellStyle12.NullValue = "0";
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.MarketAsk.DefaultCellStyle = dataGridViewCellStyle12;
            this.MarketAsk.HeaderText = "市場Ask";
            this.MarketAsk.Name = "MarketAsk";
            this.MarketAsk.ReadOnly = true;
            this.MarketAsk.Width = 50;
            // 
            // OI
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.OI.DefaultCellStyle = dataGridViewCellStyle13;
            this.OI.HeaderText = "今日淨成交_口數(D)";
            this.OI.Name = "OI";
            this.OI.ReadOnly = true;
            this.OI.Width = 75;
            // 
            // Limit
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Limit.DefaultCellStyle = dataGridViewCellStyle14;
            this.Limit.HeaderText = "今日淨成交_口數上限_含委託(E)";
            this.Limit.Name = "Limit";
            this.Limit.Width = 75;
            // 
            // Qty
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle15.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle15.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Qty.DefaultCellStyle = dataGridViewCellStyle15;
            this.Qty.HeaderText = "每次下單口數_(F)";
            this.Qty.Name = "Qty";
            this.Qty.Width = 75;
            // 
            // Diff
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle16.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle16.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle16.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle16.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Diff.DefaultCellStyle = dataGridViewCellStyle16;
            this.Diff.HeaderText = "核心價差_(G)";
            this.Diff.Name = "Diff";
            this.Diff.Width = 75;
            // 
            // Offset
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle17.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle17.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle17.Format = "+#;-#;0";
            dataGridViewCellStyle17.NullValue = "0";
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle17.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle17.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Offset.DefaultCellStyle = dataGridViewCellStyle17;
            this.Offset.HeaderText = "買賣偏移_(H)";
            this.Offset.Name = "Offset";
            this.Offset.Width = 75;
            // 
            // MonthGap
            // 
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.MonthGap.DefaultCellStyle = dataGridViewCellStyle18;
            this.MonthGap.HeaderText = "跨月價差(I)";
            this.MonthGap.Name = "MonthGap";
            this.MonthGap.Width = 75;
            // 
            // PriceGap
            // 
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle19.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle19.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle19.Format = "N4";
            dataGridViewCellStyle19.NullValue = "0";
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.PriceGap.DefaultCellStyle = dataGridViewCellStyle19;
            this.PriceGap.HeaderText = "價格_間距";
            this.PriceGap.Name = "PriceGap";
            this.PriceGap.ReadOnly = true;
            this.PriceGap.Width = 50;
            // 
            // Active
            // 
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle20.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle20.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle20.NullValue = false;
            dataGridViewCellStyle20.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle20.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.Active.DefaultCellStyle = dataGridViewCellStyle20;
            this.Active.FalseValue = "0";
            this.Active.HeaderText = "啟動_開關";
            this.Active.Name = "Active";
            this.Active.TrueValue = "1";
            this.Active.Width = 50;
            // 
            // Span
            // 
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle21.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle21.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle21.NullValue = "--:--:--";
            dataGridViewCellStyle21.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle21.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.Span.DefaultCellStyle = dataGridViewCellStyle21;
            this.Span.HeaderText = "累計時間";
            this.Span.Name = "Span";
            this.Span.ReadOnly = true;
            this.Span.Width = 75;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_pDDEinteractiveCb);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.m_tbMiniQty);
            this.panel1.Controls.Add(this.m_tbAutoOffsetValue);
            this.panel1.Controls.Add(this.m_cbAutoOffset);
            this.panel1.Controls.Add(this.m_btnCancelAll);
            this.panel1.Controls.Add(this.m_btnActiveAll);
            this.panel1.Controls.Add(this.m_rbHuman);
            this.panel1.Controls.Add(this.m_rbDDE);
            this.panel1.Controls.Add(this.m_tbTotalLimit);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(4, 22);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1576, 32);
            this.panel1.TabIndex = 1;
            // 
            // m_pDDEinteractiveCb
            // 
            this.m_pDDEinteractiveCb.AutoSize = true;
            this.m_pDDEinteractiveCb.Enabled = false;
            this.m_pDDEinteractiveCb.Location = new System.Drawing.Point(337, 5);
            this.m_pDDEinteractiveCb.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_pDDEinteractiveCb.Name = "m_pDDEinteractiveCb";
            this.m_pDDEinteractiveCb.Size = new System.Drawing.Size(89, 19);
            this.m_pDDEinteractiveCb.TabIndex = 62;
            this.m_pDDEinteractiveCb.Text = "被動模式";
            this.m_pDDEinteractiveCb.UseVisualStyleBackColor = true;
            this.m_pDDEinteractiveCb.Visible = false;
            this.m_pDDEinteractiveCb.CheckedChanged += new System.EventHandler(this.m_pDDEinteractiveCb_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(827, 9);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 15);
            this.label1.TabIndex = 61;
            this.label1.Text = "最小下單口數";
            // 
            // m_tbMiniQty
            // 
            this.m_tbMiniQty.Location = new System.Drawing.Point(937, 2);
            this.m_tbMiniQty.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_tbMiniQty.Name = "m_tbMiniQty";
            this.m_tbMiniQty.Size = new System.Drawing.Size(63, 25);
            this.m_tbMiniQty.TabIndex = 60;
            this.m_tbMiniQty.Text = "5";
            this.m_tbMiniQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_tbMiniQty.Leave += new System.EventHandler(this.m_tbMiniQty_Leave);
            // 
            // m_tbAutoOffsetValue
            // 
            this.m_tbAutoOffsetValue.Location = new System.Drawing.Point(1183, 2);
            this.m_tbAutoOffsetValue.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_tbAutoOffsetValue.Name = "m_tbAutoOffsetValue";
            this.m_tbAutoOffsetValue.Size = new System.Drawing.Size(63, 25);
            this.m_tbAutoOffsetValue.TabIndex = 59;
            this.m_tbAutoOffsetValue.Text = "5";
            this.m_tbAutoOffsetValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_tbAutoOffsetValue.Leave += new System.EventHandler(this.m_tbAutoOffsetValue_Leave);
            // 
            // m_cbAutoOffset
            // 
            this.m_cbAutoOffset.AutoSize = true;
            this.m_cbAutoOffset.Location = new System.Drawing.Point(1079, 9);
            this.m_cbAutoOffset.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_cbAutoOffset.Name = "m_cbAutoOffset";
            this.m_cbAutoOffset.Size = new System.Drawing.Size(89, 19);
            this.m_cbAutoOffset.TabIndex = 58;
            this.m_cbAutoOffset.Text = "自動偏移";
            this.m_cbAutoOffset.UseVisualStyleBackColor = true;
            this.m_cbAutoOffset.CheckedChanged += new System.EventHandler(this.m_cbAutoOffset_CheckedChanged);
            // 
            // m_btnCancelAll
            // 
            this.m_btnCancelAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancelAll.Location = new System.Drawing.Point(1472, 0);
            this.m_btnCancelAll.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_btnCancelAll.Name = "m_btnCancelAll";
            this.m_btnCancelAll.Size = new System.Drawing.Size(100, 29);
            this.m_btnCancelAll.TabIndex = 57;
            this.m_btnCancelAll.Text = "全部取消";
            this.m_btnCancelAll.UseVisualStyleBackColor = true;
            this.m_btnCancelAll.Click += new System.EventHandler(this.m_btnCancelAll_Click);
            // 
            // m_btnActiveAll
            // 
            this.m_btnActiveAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnActiveAll.Location = new System.Drawing.Point(1364, 0);
            this.m_btnActiveAll.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_btnActiveAll.Name = "m_btnActiveAll";
            this.m_btnActiveAll.Size = new System.Drawing.Size(100, 29);
            this.m_btnActiveAll.TabIndex = 56;
            this.m_btnActiveAll.Text = "全部啟動";
            this.m_btnActiveAll.UseVisualStyleBackColor = true;
            this.m_btnActiveAll.Click += new System.EventHandler(this.m_btnActiveAll_Click);
            // 
            // m_rbHuman
            // 
            this.m_rbHuman.AutoSize = true;
            this.m_rbHuman.Checked = true;
            this.m_rbHuman.Location = new System.Drawing.Point(4, 6);
            this.m_rbHuman.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_rbHuman.Name = "m_rbHuman";
            this.m_rbHuman.Size = new System.Drawing.Size(148, 19);
            this.m_rbHuman.TabIndex = 55;
            this.m_rbHuman.TabStop = true;
            this.m_rbHuman.Text = "人工輸入核心價格";
            this.m_rbHuman.UseVisualStyleBackColor = true;
            // 
            // m_rbDDE
            // 
            this.m_rbDDE.AutoSize = true;
            this.m_rbDDE.Location = new System.Drawing.Point(171, 6);
            this.m_rbDDE.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_rbDDE.Name = "m_rbDDE";
            this.m_rbDDE.Size = new System.Drawing.Size(147, 19);
            this.m_rbDDE.TabIndex = 54;
            this.m_rbDDE.Text = "DDE連動核心價格";
            this.m_rbDDE.UseVisualStyleBackColor = true;
            this.m_rbDDE.CheckedChanged += new System.EventHandler(this.m_rbDDE_CheckedChanged);
            // 
            // m_tbTotalLimit
            // 
            this.m_tbTotalLimit.Location = new System.Drawing.Point(723, 2);
            this.m_tbTotalLimit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_tbTotalLimit.Name = "m_tbTotalLimit";
            this.m_tbTotalLimit.Size = new System.Drawing.Size(73, 25);
            this.m_tbTotalLimit.TabIndex = 52;
            this.m_tbTotalLimit.Text = "500";
            this.m_tbTotalLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_tbTotalLimit.Leave += new System.EventHandler(this.m_tbTotalLimit_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(505, 9);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(197, 15);
            this.label5.TabIndex = 51;
            this.label5.Text = "今日淨總成交上限-含委託(K)";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_setBgColor});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(139, 28);
            // 
            // ToolStripMenuItem_setBgColor
            // 
            this.ToolStripMenuItem_setBgColor.Name = "ToolStripMenuItem_setBgColor";
            this.ToolStripMenuItem_setBgColor.Size = new System.Drawing.Size(152, 24);
            this.ToolStripMenuItem_setBgColor.Text = "設定底色";
            this.ToolStripMenuItem_setBgColor.Click += new System.EventHandler(this.ToolStripMenuItem_setBgColor_Click);
            // 
            // BRIVATIX7229CommodityControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "BRIVATIX7229CommodityControl";
            this.Size = new System.Drawing.Size(1584, 146);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox m_tbTotalLimit;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton m_rbDDE;
        private System.Windows.Forms.Button m_btnCancelAll;
        private System.Windows.Forms.Button m_btnActiveAll;
        public System.Windows.Forms.RadioButton m_rbHuman;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_tbMiniQty;
        private System.Windows.Forms.TextBox m_tbAutoOffsetValue;
        private System.Windows.Forms.CheckBox m_cbAutoOffset;
        private System.Windows.Forms.DataGridViewTextBoxColumn ContractName;
        private System.Windows.Forms.DataGridViewTextBoxColumn OrdNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn TradeTimer;
        private System.Windows.Forms.DataGridViewTextBoxColumn Bid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Price;
        private System.Windows.Forms.DataGridViewTextBoxColumn Ask;
        private System.Windows.Forms.DataGridViewTextBoxColumn MarketBid;
        private System.Windows.Forms.DataGridViewTextBoxColumn MarketPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn MarketAsk;
        private System.Windows.Forms.DataGridViewTextBoxColumn OI;
        private System.Windows.Forms.DataGridViewTextBoxColumn Limit;
        private System.Windows.Forms.DataGridViewTextBoxColumn Qty;
        private System.Windows.Forms.DataGridViewTextBoxColumn Diff;
        private System.Windows.Forms.DataGridViewTextBoxColumn Offset;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonthGap;
        private System.Windows.Forms.DataGridViewTextBoxColumn PriceGap;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Active;
        private System.Windows.Forms.DataGridViewTextBoxColumn Span;
        private System.Windows.Forms.CheckBox m_pDDEinteractiveCb;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_setBgColor;
        private System.Windows.Forms.ColorDialog colorDialog1;
    }
}
