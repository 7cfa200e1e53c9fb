using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRIVATIX.UserControls.CustomControls
{
    /// <summary>
    /// Text box for numbers: it takes digits, sign and decimal point, and ':' too when
    /// IsTimeExpression is set (a time such as 09:15:00). With IsValidating, a text that is no
    /// number keeps the focus.
    /// </summary>
    public class IntegerTextBox : TextBox
    {
        public bool IsTimeExpression { get; set; }
        public bool IsValidating { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            if (!char.IsControl(c) && !char.IsDigit(c) && c != '-' && c != '.' && !(IsTimeExpression && c == ':'))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            double d;
            if (IsValidating && !IsTimeExpression && Text != "" && !double.TryParse(Text, out d))
            {
                e.Cancel = true;
            }
            base.OnValidating(e);
        }
    }
}
