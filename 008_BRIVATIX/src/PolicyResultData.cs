/*
 * Plain data holders for a strategy result. PolicyResult carries text fields for summary figures,
 * a numeric X, and two ArrayLists whose names pair them with the PolicyDeal and PolicyCapital
 * classes; ArrayList is untyped, so nothing enforces those element types. Every string field
 * starts as an empty string. Nothing is computed except PolicyDeal.Month, which reformats its
 * stored value on read.
 */
using System;
using System.Collections;

namespace BRIVATIX
{
    /// <summary>
    /// PolicyResult 的摘述說明。
    /// </summary>
    public class PolicyResult
    {
        /// <summary>
        /// X is the only numeric field and defaults to 0.
        /// </summary>
        private double fldX;

        /// <summary>
        /// Both lists start null because the empty constructor does not create them, so readers of
        /// PolicyDeal or PolicyCapital must check for null until a caller assigns a list.
        /// </summary>
        private System.Collections.ArrayList fldPolicyDeal;
        private System.Collections.ArrayList fldPolicyCapital;

        /// <summary>
        /// Strings start empty rather than null, so reading one before it is set yields "", though
        /// a setter can still store null.
        /// </summary>
        private string fldStkPrice = "";
        private string fldContract = "";
        private string fldPrice = "";
        private string fldWinRate = "";
        private string fldProfitRate = "";
        private string fldCondition = "";
        private string fldPriceDiff = "";

        private string fldOrderInfo = "";

        public PolicyResult()
        {
        }

        public double X
        {
            get { return this.fldX; }
            set { fldX = value; }
        }


        public string StkPrice
        {
            get
            {
                return this.fldStkPrice;
            }
            set
            {
                fldStkPrice = value;
            }
        }

        public string Contract
        {
            get
            {
                return this.fldContract;
            }
            set
            {
                fldContract = value;
            }
        }

        public string Price
        {
            get
            {
                return this.fldPrice;
            }
            set
            {
                fldPrice = value;
            }
        }

        public string WinRate
        {
            get
            {
                return this.fldWinRate;
            }
            set
            {
                fldWinRate = value;
            }
        }

        public string ProfitRate
        {
            get
            {
                return this.fldProfitRate;
            }
            set
            {
                fldProfitRate = value;
            }
        }

        public string Condition
        {
            get
            {
                return this.fldCondition;
            }
            set
            {
                fldCondition = value;
            }
        }

        public string PriceDiff
        {
            get
            {
                return this.fldPriceDiff;
            }
            set
            {
                fldPriceDiff = value;
            }
        }

        public string OrderInfo
        {
            get
            {
                return this.fldOrderInfo;
            }
            set
            {
                fldOrderInfo = value;
            }
        }

        public System.Collections.ArrayList PolicyDeal
        {
            get
            {
                return this.fldPolicyDeal;
            }
            set
            {
                fldPolicyDeal = value;
            }
        }

        public System.Collections.ArrayList PolicyCapital
        {
            get
            {
                return this.fldPolicyCapital;
            }
            set
            {
                fldPolicyCapital = value;
            }
        }
    }

    /// <summary>
    /// PolicyResult_PolicyDeal 的摘述說明。
    /// </summary>
    public class PolicyDeal
    {
        private string fldBuySell = "";
        private string fldMonth = "";
        private string fldSPrice = "";
        private string fldCallPut = "";
        private string fldOPPrice = "";
        private string fldPriceDiff = "";

        /// <summary>
        /// Every value is stored as given, including null; only Month is changed on read.
        /// </summary>
        public PolicyDeal(string pBuySell, string pMonth, string pSPrice, string pCallPut, string pOPPrice, string pPriceDiff)
        {
            fldBuySell = pBuySell;
            fldMonth = pMonth;
            fldSPrice = pSPrice;
            fldCallPut = pCallPut;
            fldOPPrice = pOPPrice;
            fldPriceDiff = pPriceDiff;
        }

        public string BuySell
        {
            get
            {
                return fldBuySell;
            }
            set
            {
                fldBuySell = value;
            }
        }

        public string Month
        {

            // Reads the fifth and sixth characters of the stored value as a month number, so a
            // value whose fifth and sixth characters are "07" gives "7月", dropping the leading
            // zero. A value shorter than six characters, a null, or non-digits throws inside the
            // try and yields the placeholder "月份" instead, so callers never see an exception.
            get
            {
                try
                {
                    Int16 M = Convert.ToInt16(fldMonth.Substring(4, 2));
                    return M.ToString() + "月";
                }
                catch
                {
                    return "月份";
                }
            }
            // Stores the raw value, so reading Month back does not return what was written.
            set
            {
                fldMonth = value;
            }
        }

        public string SPrice
        {
            get
            {
                return fldSPrice;
            }
            set
            {
                fldSPrice = value;
            }
        }

        public string CallPut
        {
            get
            {
                return fldCallPut;
            }
            set
            {
                fldCallPut = value;
            }
        }

        public string OPPrice
        {
            get
            {
                return fldOPPrice;
            }
            set
            {
                fldOPPrice = value;
            }
        }

        public string PriceDiff
        {
            get
            {
                return fldPriceDiff;
            }
            set
            {
                fldPriceDiff = value;
            }
        }
    }

    /// <summary>
    /// PolicyResult_PolicyCapital 的摘述說明。
    /// </summary>
    public class PolicyCapital
    {
        /// <summary>
        /// Seven positional text columns with no meaning fixed in code; each holds whatever a
        /// caller passes in that position.
        /// </summary>
        private string fldCol1 = "";
        private string fldCol2 = "";
        private string fldCol3 = "";
        private string fldCol4 = "";
        private string fldCol5 = "";
        private string fldCol6 = "";
        private string fldCol7 = "";

        /// <summary>
        /// Arguments map one to one onto Col1 to Col7 in order, so swapping two arguments swaps the
        /// columns with no error.
        /// </summary>
        public PolicyCapital(string pCol1, string pCol2, string pCol3, string pCol4, string pCol5, string pCol6, string pCol7)
        {
            this.fldCol1 = pCol1;
            this.fldCol2 = pCol2;
            this.fldCol3 = pCol3;
            this.fldCol4 = pCol4;
            this.fldCol5 = pCol5;
            this.fldCol6 = pCol6;
            this.fldCol7 = pCol7;
        }

        public string Col1
        {
            get
            {
                return this.fldCol1;
            }
            set
            {
                this.fldCol1 = value;
            }
        }

        public string Col2
        {
            get
            {
                return this.fldCol2;
            }
            set
            {
                this.fldCol2 = value;
            }
        }

        public string Col3
        {
            get
            {
                return this.fldCol3;
            }
            set
            {
                this.fldCol3 = value;
            }
        }

        public string Col4
        {
            get
            {
                return this.fldCol4;
            }
            set
            {
                this.fldCol4 = value;
            }
        }

        public string Col5
        {
            get
            {
                return this.fldCol5;
            }
            set
            {
                this.fldCol5 = value;
            }
        }

        public string Col6
        {
            get
            {
                return this.fldCol6;
            }
            set
            {
                this.fldCol6 = value;
            }
        }

        public string Col7
        {
            get
            {
                return this.fldCol7;
            }
            set
            {
                this.fldCol7 = value;
            }
        }
    }
}
