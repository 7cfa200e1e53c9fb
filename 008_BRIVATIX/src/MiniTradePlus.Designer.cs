using System.Windows.Forms;

namespace BRIVATIX
{
    public partial class MiniTradePlus
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>The price ladder; InitializeComponent (MiniTradePlus.OrderModes.cs) creates it.</summary>
        public C1.Win.C1FlexGrid.C1FlexGrid dgBidAsk;

        // The host form (BRIVATIX72052, or the CD wizards) hands its own controls to the bar
        // before it loads: the account picker, open/close kind, inside-ticks box, quantity box,
        // position label and the panel tinted by the position.
        public BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        public ComboBox comOpenClose;
        public ComboBox cbxInside;
        public DualTextBox txtQty;
        public Label lblPosition;
        public Panel panel1;

        public MiniTradePlus()
        {
            InitializeComponent();
            // Price clicks are taken before the grid moves its cursor; InitializeComponent
            // (MiniTradePlus.OrderModes.cs) does not hook this one.
            this.dgBidAsk.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(dgBidAsk_BeforeMouseDown);
        }
    }
}
