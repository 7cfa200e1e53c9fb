/*
 * Shows three order panels, each bound to one entry of the shared Global.ABSyn list, and lays them
 * out in rows that the two checkboxes reveal or hide by changing the form height. A hotkey string
 * passed to ButtonSwitch runs the panel whose entry carries that key. On closing, the panels are
 * closed and the whole list is written to FormSetting\ABSyn.xml.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIVATIX.UISetting.SynchronizeHotKey;
using BRIVATIX.UserControls;
using System.IO;
using Microsoft.Win32;
using Newtonsoft.Json;
using BRIVATIX.UserControls.InfoBar;
using C1.Win.C1FlexGrid;
using System.Xml.Serialization;

namespace BRIVATIX
{
    public partial class BRIVATIX7223 : TBrivatixForm
    {
        public BRIVATIX7223()
        {
            this.InitializeComponent();
            // Only an empty list is seeded, so each panel gets its own entry; a list that already
            // has entries is used as it stands.
            if (Global.ABSyn.Count == 0)
            {
                Global.ABSyn.Add(new ASymbolInfo());
                Global.ABSyn.Add(new ASymbolInfo());
                Global.ABSyn.Add(new ASymbolInfo());
            }
            for (int i = 0; i < Global.ABSyn.Count; i++)
            {
                // Index 0, 1 and 2 go to panels 1, 2 and 3, and any further entry is ignored.
                // Setting Checked fires CheckedChanged when the value changes, so a stored IsRun
                // of true resizes the form here.
                switch (i)
                {
                    case 0:
                        abCompose1.Set(Global.ABSyn[i]);
                        break;
                    case 1:
                        abCompose2.Set(Global.ABSyn[i]);
                        cbxNext1.Checked = Global.ABSyn[i].IsRun;
                        break;
                    case 2:
                        abCompose3.Set(Global.ABSyn[i]);
                        cbxNext2.Checked = Global.ABSyn[i].IsRun;
                        break;
                    default:
                        break;
                }
            }


        }

        public void ButtonSwitch(string key)
        {
            // Entries are tested in order 0, 1, 2 and the first match wins, so a key shared by two
            // entries runs only the earlier panel.
            if (key == Global.ABSyn[0].HotKey)
                abCompose1.aSymbol1.btnRun_Click(null, null);
            else if (key == Global.ABSyn[1].HotKey)
                abCompose2.aSymbol1.btnRun_Click(null, null);
            else if (key == Global.ABSyn[2].HotKey)
                abCompose3.aSymbol1.btnRun_Click(null, null);
        }

        private void BRIVATIX7223_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                abCompose1.Close();
                abCompose2.Close();
                abCompose3.Close();
                XmlSerializer tx = new XmlSerializer(typeof(List<ASymbolInfo>));
                // The path is relative to the working directory; any exception, such as a missing
                // folder, is logged and the form still closes.
                using (StreamWriter a = new StreamWriter(@"FormSetting\ABSyn.xml"))
                    tx.Serialize(a, Global.ABSyn);
            }
            catch (Exception err)
            {
                Logger.TraceLog("Error BRIVATIX7223_FormClosing " + err.ToString());
            }
        }

        private void cbxNext1_CheckedChanged(object sender, EventArgs e)
        {
            if (cbxNext1.Checked)
            {
                // A height of 124 shows one row, 228 shows two and 333 shows three. Unchecking the
                // first box also unchecks the second, whose handler sets 228 before the line below
                // sets 124.
                this.Height = 228;
            }
            else
            {
                cbxNext2.Checked = false;
                this.Height = 124;
            }
        }

        private void cbxNext2_CheckedChanged(object sender, EventArgs e)
        {
            if (cbxNext2.Checked)
            {
                this.Height = 333;
            }
            else
            {
                this.Height = 228;
            }
        }

    }
}
