/*
 * Hosts forms inside tab pages. TTabPage records the form it stands for, either a TBrivatixForm in
 * FForm or any Form in NForm, depending on which constructor built it. TFormsTab creates such
 * pages, finds them by caption or by form name, and reacts to selection and right-clicks. Every
 * page shares one context menu whose items act on the selected tab, so OnMouseDown selects the tab
 * under the cursor before showing it. Selecting a tab focuses its form, closing a tab closes its
 * form, and restoring moves the form to the top-left corner of Global.frmMain.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BRIVATIX
{
	// 一般分頁.
	public class TTabPage : System.Windows.Forms.TabPage
	{
		// 基本物件.
		public BRIVATIX.TBrivatixForm FForm;

        // 新形式
        public Form NForm;

		/// <summary>
		/// 建構式
		/// </summary>
		/// <param name="fForm">基本報價組件</param>
		/// <param name="fPageCaption">分頁標籤</param>
		public TTabPage(BRIVATIX.TBrivatixForm fForm, string fPageCaption):base()
		{
			// Only FForm is set here. NForm stays null, so code reading a page checks both fields.
			this.FForm = fForm;
			this.Text = fPageCaption;
		}

        /// <summary>
        /// 標準表單
        /// </summary>
        /// <param name="fForm"></param>
        /// <param name="fPageCaption"></param>
        public TTabPage(System.Windows.Forms.Form fForm, string fPageCaption) : base()
        {
            // Only NForm is set here. FForm stays null for pages built this way.
            this.NForm = fForm;
            this.Text = fPageCaption;
        }
	}

    /// <summary>
    /// 表單分頁
    /// </summary>
    public class TFormsTab : System.Windows.Forms.TabControl
    {
        /// <summary>
        /// 右鍵選單
        /// </summary>
        private ContextMenu FMenu = new ContextMenu();

        /// <summary>
        /// 建構式
        /// </summary>
        public TFormsTab()
            : base()
        {
            // One menu instance serves all pages. Its handlers read SelectedTab, not the page that
            // raised the menu, which is why OnMouseDown selects the clicked tab first.
            FMenu.MenuItems.Add("關閉此分頁", new EventHandler(this.OnCloseTabPage));
            FMenu.MenuItems.Add("還原分頁位置", new EventHandler(this.OnMoveTabPage));
        }


        /// <summary>
        /// 將Form加入Tab Page中
        /// </summary>
        /// <param name="fForm"></param>
        /// <param name="fPageCaption"></param>
        /// <returns></returns>
        public TTabPage AddPage(BRIVATIX.TBrivatixForm fForm, string fPageCaption)
        {
            TTabPage fPage = new TTabPage(fForm, fPageCaption);
            // Attaching the shared menu to the page lets a right-click on the page body show it
            // too.
            fPage.ContextMenu = this.FMenu;
            this.TabPages.Add(fPage);
            return fPage;
        }

        /// <summary>
        /// 將新形式的表單加入分頁
        /// </summary>
        /// <param name="fForm">表單</param>
        /// <param name="fPageCaption">標題</param>
        /// <returns></returns>
        public TTabPage AddPage(Form fForm, string fPageCaption)
        {
            // Same as the other overload, except the form is kept in NForm.
            TTabPage fPage = new TTabPage(fForm, fPageCaption);
            fPage.ContextMenu = this.FMenu;
            this.TabPages.Add(fPage);
            return fPage;
        }

        /// <summary>
        /// 根據 Form 的標題尋找對應的分頁
        /// </summary>
        /// <param name="fPageCaption"></param>
        public void SelectPage(string fPageCaption)
        {
            int fCount = this.TabPages.Count;
            TTabPage fPage = null;
            for (int i = 0; i < fCount; i++)
            {
                // The cast assumes every page in TabPages is a TTabPage. Matching uses the exact
                // page Text, and only the first match is selected. If nothing matches, the
                // selection is left unchanged.
                if ((fPage = (TTabPage)this.TabPages[i]) != null)
                {
                    if (fPage.Text == fPageCaption)
                    {
                        this.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 如果 FormName 的分頁找到，則回傳 Form 表單物件，否則回傳 null
        /// </summary>
        /// <param name="FormName"></param>
        public Form IsFormOpened(string FormName)
        {
            int fCount = this.TabPages.Count;
            TTabPage fPage = null;
            for (int i = 0; i < fCount; i++)
            {
                if ((fPage = (TTabPage)this.TabPages[i]) != null)
                {
                    // FForm is tested before NForm. The first page whose form has the given Name
                    // is returned, and null means no page hosts such a form.
                    if (fPage.FForm != null && fPage.FForm.Name == FormName)
                    {
                        return fPage.FForm;
                    }
                    else if (fPage.NForm != null && fPage.NForm.Name == FormName)
                    {
                        return fPage.NForm;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 當分頁從目前的索引值改變以後觸發的事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            int nIndex = this.SelectedIndex;
            // SelectedIndex is -1 when no tab is selected, and then nothing is focused.
            if (nIndex < 0 || nIndex >= this.TabPages.Count)
            {
                return;
            }
            TTabPage tab = (TTabPage)this.TabPages[nIndex];
            if (tab != null)
            {
                if (tab.FForm != null)
                {
                    tab.FForm.Focus();
                }
                if (tab.NForm != null)
                {
                    tab.NForm.Focus();
                }
            }
            // Focusing happens before the base call, so subscribers to SelectedIndexChanged run
            // after the form has focus.
            base.OnSelectedIndexChanged(e);
        }

        /// <summary>
        /// 當在我們的 TabControl 上面按下滑鼠右鍵觸發的事件
        /// </summary>
        /// <param name="e">事件參數</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Rectangle fRect;
                Point fCursor = new Point(e.X, e.Y);
                for (int i = 0; i < this.TabPages.Count; i++)
                {
                    // GetTabRect gives the tab header rectangle in control coordinates, the same
                    // space as e.X and e.Y. A right-click on a header selects that tab and opens
                    // the menu at the cursor, while clicks elsewhere only reach the base handler.
                    fRect = this.GetTabRect(i);
                    if (fRect.Contains(fCursor) == true)
                    {
                        this.SelectedIndex = i;
                        this.FMenu.Show(this, fCursor);
                        break;
                    }
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// 關閉分頁
        /// </summary>
        /// <param name="sender">不使用</param>
        /// <param name="e">不使用</param>
        private void OnCloseTabPage(object sender, EventArgs e)
        {

            // The cast assumes a TTabPage is selected. This handler only calls Close on the hosted
            // forms.
            TTabPage SelectedTabPage = (TTabPage)this.SelectedTab;

            BRIVATIX.TBrivatixForm fForm = SelectedTabPage.FForm;
            if (fForm != null)
            {
                fForm.Close();
            }

            Form nForm = SelectedTabPage.NForm;
            if (nForm != null)
            {
                nForm.Close();
            }
        }

        /// <summary>
        /// 將視窗還原到主視窗上
        /// </summary>
        /// <param name="sender">不使用</param>
        /// <param name="e">不使用</param>
        private void OnMoveTabPage(object sender, EventArgs e)
        {
            TTabPage SelectedTabPage = (TTabPage)this.SelectedTab;

            BRIVATIX.TBrivatixForm fForm = SelectedTabPage.FForm;
            if (fForm != null)
            {
                // Places the form's top-left corner at that of Global.frmMain. Its size is not
                // changed.
                fForm.Top = Global.frmMain.Top;
                fForm.Left = Global.frmMain.Left;
            }

            Form nForm = SelectedTabPage.NForm;
            if (nForm != null)
            {
                nForm.Top = Global.frmMain.Top;
                nForm.Left = Global.frmMain.Left;
            }
        }
    }
}
