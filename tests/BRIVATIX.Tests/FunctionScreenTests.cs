using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BRIVATIX.Tests
{
    // Issue 11: the 71xx/72xx function screens of 008, driven as the user drives them.
    public class FunctionScreenTests
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        [Fact]
        public void StopProfitWizard7222_TickCountArmsTheWizard()
        {
            Global.IsPushLoadComplete = true;
            Global.StopProfitIndex = -1;
            Global.StopProfitCondition.Clear();
            Global.IsRunStopProfit = false;
            try
            {
                using (var f = new BRIVATIX7222())
                {
                    f.Show();
                    Assert.Equal(0, Global.StopProfitIndex);
                    Assert.Equal("3", Global.StopProfitCondition[0]);   // default distance
                    f.TickChanged("+1");
                    f.ButtonSwitch();
                    Assert.True(Global.IsRunStopProfit);
                    Assert.Equal("4", Global.StopProfitCondition[0]);
                    f.Close();
                    Assert.False(Global.IsRunStopProfit);              // closing turns it off
                }
            }
            finally
            {
                Global.IsPushLoadComplete = false;
                Global.StopProfitIndex = -1;
                Global.StopProfitCondition.Clear();
                Global.IsRunStopProfit = false;
            }
        }
    }
}
