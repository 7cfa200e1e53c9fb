using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BRIVATIX.Tests
{
    // The settings every 008 screen rests on: TBrivatixForm's SettingItem table, written to
    // FormSetting/<Name>.xml when a screen closes and read back when it loads again.
    public class FoundationTests : IDisposable
    {
        readonly string oldDir = Environment.CurrentDirectory;
        readonly string dir = Path.Combine(Path.GetTempPath(), "fnd-" + Guid.NewGuid().ToString("N"));

        public FoundationTests()
        {
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDir;
            Directory.Delete(dir, true);
        }

        // A screen as the 73xx screens build theirs: Load reads the file, then SettingInit(false) registers the options.
        class Screen : TBrivatixForm
        {
            public Screen() { Name = "BRIVATIX7301"; }

            public void SettingInit(bool setDefault)
            {
                InitSettingItem("Bool", "雙擊帶下單", "是", "true", setDefault);
                InitSettingItem("Int", "字型大小", "12", "true", setDefault);
                InitSettingItem("Color", "背景", "White", "true", setDefault);
            }

            protected override void OnLoad(EventArgs e)
            {
                LoadFormSetting();
                SettingInit(false);
                base.OnLoad(e);
            }
        }

        [Fact]
        public void ClosedScreensSettingsAreThereWhenItOpensAgain()
        {
            using (var f = new Screen())
            {
                f.Show();
                // What the settings window writes: 否 for a bool, a colour's Name, an int as text.
                f.SetSettingItem("雙擊帶下單", "否");
                f.SetSettingItem("字型大小", "14");
                f.SetSettingItem("背景", Color.FromArgb(255, 16, 32, 48).Name);
                f.Close();
            }
            Assert.True(File.Exists(Path.Combine("FormSetting", "BRIVATIX7301.xml")));

            using (var g = new Screen())
            {
                g.Show();
                Assert.False(g.GetSettingItem<bool>("雙擊帶下單"));
                Assert.Equal(14, g.GetSettingItem<int>("字型大小"));
                Assert.Equal(Color.FromArgb(255, 16, 32, 48).ToArgb(), g.GetSettingItem<Color>("背景").ToArgb());
                g.Close();
            }
        }

        // TitleBarButton_Default runs SettingInit(true): the stored values go back to the defaults.
        [Fact]
        public void InitKeepsStoredValuesAndSetDefaultResetsThem()
        {
            using (var f = new Screen())
            {
                f.SettingInit(false);
                f.SetSettingItem("字型大小", "16");
                f.SettingInit(false);
                Assert.Equal(16, f.GetSettingItem<int>("字型大小"));
                Assert.Equal(3, f.SettingItem.Rows.Count);

                f.SettingInit(true);
                Assert.Equal(12, f.GetSettingItem<int>("字型大小"));
            }
        }

        // The stored forms of a value: 是/否 from the settings window, True/false from the code
        // (YMFMSG, FormSetting's 72052 option), a colour by name or by ARGB hex digits.
        [Fact]
        public void GetSettingItemReadsTheStoredForms()
        {
            using (var f = new TBrivatixForm())
            {
                f.SetSettingItem("a", "是"); f.SetSettingItem("b", "否");
                f.SetSettingItem("c", "True"); f.SetSettingItem("d", "false");
                f.SetSettingItem("e", "Red"); f.SetSettingItem("g", "ff102030");
                f.SetSettingItem("h", ""); f.SetSettingItem("i", "x");

                Assert.Equal(new[] { true, false, true, false }, new[] { "a", "b", "c", "d" }.Select(k => f.GetSettingItem<bool>(k, false)).ToArray());
                Assert.Equal(Color.Red.ToArgb(), f.GetSettingItem<Color>("e").ToArgb());
                Assert.Equal(unchecked((int)0xff102030), f.GetSettingItem<Color>("g").ToArgb());
                Assert.Equal(5, f.GetSettingItem<int>("h", 5));
                Assert.Equal(5, f.GetSettingItem<int>("i", 5));
                Assert.Equal(5, f.GetSettingItem<int>("missing", 5));
            }
        }

        // The message window (built with TBrivatixForm(false)) keeps its auto-close choice itself, saving to the
        // Windows-style folder "FormSetting\\" when it is closed (hidden), and reads it back at its next start.
        [Fact]
        public void MessageWindowKeepsAutoCloseAcrossARestart()
        {
            var box = typeof(YMFMSG).GetField("cbxAutoClose", BindingFlags.NonPublic | BindingFlags.Instance);
            var sec = typeof(YMFMSG).GetField("tbxSec", BindingFlags.NonPublic | BindingFlags.Instance);
            using (var m = new YMFMSG())
            {
                m.Show();
                ((TextBox)sec.GetValue(m)).Text = "7";
                ((CheckBox)box.GetValue(m)).Checked = true;
                m.Close();
                Assert.False(m.Visible);
            }
            using (var m = new YMFMSG())
            {
                m.Show();
                Assert.True(((CheckBox)box.GetValue(m)).Checked);
                Assert.Equal("7", ((TextBox)sec.GetValue(m)).Text);
            }
        }
    }
}
