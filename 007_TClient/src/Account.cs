/*
 * Holds the account ID, password and report flag that Connection stores and sends at login.
 * RptFlag ends up either "0" or "1" in every constructor.
 */
namespace TClient
{
    #region Account 連線帳號

    public class Account
    {
        public string ID;
        public string Password;
        public string RptFlag;

        #region Account 建構子

        public Account()
        {
            ID = "";
            Password = "";
            RptFlag = "0";
        }

        public Account(string ID, string Password)
        {
            this.ID = ID;
            this.Password = Password;
            this.RptFlag = "0";
        }

        public Account(string ID, string Password, string RptFlag)
        {
            this.ID = ID;
            this.Password = Password;
            // Any value other than exactly "1", including null or " 1", is stored as "0".
            if (RptFlag != "1")
                this.RptFlag = "0";
            else
                this.RptFlag = RptFlag;
        }

        #endregion Account 建構子
    }

    #endregion Account 連線帳號
}
