/*
 * Reads a strategy output text file line by line, keeps only lines carrying the [MULTI_FLAG],
 * [CODE], [COUNT] and [COST] tags, and turns each kept line into a TStgObject whose fields are cut
 * from between those tags. The parser holds these objects in FList, which the constructor fills
 * once. ToDataSet or ToDataSetOii then builds a DataSet with one four-column table and has each
 * object copy itself into a new row through ToDataRow. The column names created for the tables
 * must match the names ToDataRow writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace BRIVATIX
{
    /// <summary>
    /// 策略檔案的剖析者
    /// </summary>
    public class TStgFileParser
    {
        /// <summary>
        /// 內部使用只是用來裝填查詢結果的容器(Array List)
        /// </summary>
        private System.Collections.ArrayList FList = new System.Collections.ArrayList();

        /// <summary>
        /// 建構函式
        /// </summary>
        /// <param name="StgFilePath">策略輸出的檔案路徑</param>
        public TStgFileParser(string StgFilePath)
        {
            // The whole file is read here, once. Lines that fail ValidString are dropped silently,
            // so a file with no tagged lines gives an empty list and later a null DataSet.
            StreamReader sr = File.OpenText(StgFilePath);
            if (sr != null)
            {
                string line = "";
                while ((line = sr.ReadLine()) != null)
                {
                    if (ValidString(line))
                    {
                        // Each accepted line is parsed at once, so a value that cannot be
                        // converted inside a tagged line makes this constructor fail.
                        this.FList.Add(new TStgObject(line));
                    }
                }
                sr.Close();
            }
        }

        /// <summary>
        /// 檢查輸出是否正確
        /// </summary>
        /// <param name="aLine">該筆紀錄</param>
        /// <returns>True/False</returns>
        private bool ValidString(string aLine)
        {
            if (aLine == null)
                return false;

            // Checks only that each tag occurs somewhere in the line. Their order is not checked.
            if (aLine.IndexOf("[MULTI_FLAG]") < 0)
                return false;

            if (aLine.IndexOf("[CODE]") < 0)
                return false;

            if (aLine.IndexOf("[COUNT]") < 0)
                return false;

            if (aLine.IndexOf("[COST]") < 0)
                return false;

            return true;
        }

        /// <summary>
        /// 主要輸出
        /// </summary>
        /// <returns>結果集</returns>
        public DataSet ToDataSet()
        {
            // Returns null rather than an empty DataSet when no line was accepted, so callers must
            // test for null.
            DataSet ds = null;
            int Index = 0, Count = this.FList.Count;
            if (Count > 0)
            {
                ds = this.CreateDataSet();

                TStgObject stg = null;
                DataRow rec = null;

                for (Index = 0; Index < Count; Index++)
                {
                    // FList holds only TStgObject values added by the constructor, so the cast
                    // succeeds.
                    if ((stg = (TStgObject)this.FList[Index]) != null)
                    {
                        rec = ds.Tables[0].NewRow();
                        // ToDataRow fills the row by column name, so it depends on CreateDataSet
                        // defining all four columns.
                        stg.ToDataRow(rec);
                        ds.Tables[0].Rows.Add(rec);
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// Oii
        /// </summary>
        /// <returns></returns>
        public DataSet ToDataSetOii()
        {
            DataSet ds = null;
            int Index = 0, Count = this.FList.Count;
            if (Count > 0)
            {
                // Differs from ToDataSet only in the table, which is named OII. Rows are still
                // added through Tables[0], the only table.
                ds = this.CreateDataSetOii();

                TStgObject stg = null;
                DataRow rec = null;

                for (Index = 0; Index < Count; Index++)
                {
                    if ((stg = (TStgObject)this.FList[Index]) != null)
                    {
                        rec = ds.Tables[0].NewRow();
                        stg.ToDataRow(rec);
                        ds.Tables[0].Rows.Add(rec);
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// 建立OII資料表
        /// </summary>
        /// <returns></returns>
        private DataSet CreateDataSetOii()
        {
            // The collection initializer adds a single DataTable named OII. COUNT is typed Int16
            // to match the Convert.ToInt16 in ParseCOUNT.
            DataSet ds = new DataSet { Tables = { "OII" } };

            ds.Tables["OII"].Columns.Add("MULTI_FLAG", Type.GetType("System.String"));
            ds.Tables["OII"].Columns.Add("CODE", Type.GetType("System.String"));
            ds.Tables["OII"].Columns.Add("COUNT", Type.GetType("System.Int16"));
            ds.Tables["OII"].Columns.Add("COST", Type.GetType("System.Double"));
            return ds;
        }

        /// <summary>
        /// 建立資料表
        /// </summary>
        /// <returns>資料表</returns>
        private DataSet CreateDataSet()
        {
            // Same four columns as the OII table, under the table name STG.
            DataSet ds = new DataSet { Tables = { "STG" } };

            ds.Tables["STG"].Columns.Add("MULTI_FLAG", Type.GetType("System.String"));
            ds.Tables["STG"].Columns.Add("CODE", Type.GetType("System.String"));
            ds.Tables["STG"].Columns.Add("COUNT", Type.GetType("System.Int16"));
            ds.Tables["STG"].Columns.Add("COST", Type.GetType("System.Double"));
            return ds;
        }
    }

    /// <summary>
    /// 策略檔案產生的Object,根據其切割
    /// </summary>
    public class TStgObject
    {
        /// <summary>
        /// 交易型態
        /// </summary>
        public string MULTI_FLAG = "";

        /// <summary>
        /// 標的代號
        /// </summary>
        public string CODE = "";

        /// <summary>
        /// 張數
        /// </summary>
        public int COUNT;

        /// <summary>
        /// 成本
        /// </summary>
        public double COST;

        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="aLine">該行</param>
        public TStgObject(string aLine)
        {
            // Each field is cut from the text between its tag and a following marker. The four
            // parses are independent, so their order here does not matter.
            if (aLine != null)
            {
                this.ParseMULTI_FLAG(aLine);
                this.ParseCODE(aLine);
                this.ParseCOUNT(aLine);
                this.ParseCOST(aLine);
            }
        }

        /// <summary>
        /// 解析多空選項
        /// </summary>
        /// <param name="aLine">該行</param>
        private void ParseMULTI_FLAG(string aLine)
        {
            string nSearchFor = "[MULTI_FLAG]";
            string nSearchTo = "[CODE]";
            // Example: for "[MULTI_FLAG]B[CODE]2330[CODENAME]..." the start is just past the tag
            // and the end is the position of [CODE], giving "B". The value is not trimmed.
            int nStarPos = aLine.IndexOf(nSearchFor) + nSearchFor.Length;
            int nToPos = aLine.IndexOf(nSearchTo);
            this.MULTI_FLAG = aLine.Substring(nStarPos, nToPos - nStarPos);
        }

        /// <summary>
        /// 解析商品代號
        /// </summary>
        /// <param name="aLine">該行</param>
        private void ParseCODE(string aLine)
        {
            string nSearchFor = "[CODE]";
            string nSearchTo = "[CODENAME]";
            int nStarPos = aLine.IndexOf(nSearchFor) + nSearchFor.Length;
            // The code ends at [CODENAME], which has to come after [CODE] for the substring length
            // to be non-negative.
            int nToPos = aLine.IndexOf(nSearchTo);
            this.CODE = aLine.Substring(nStarPos, nToPos - nStarPos);
        }

        /// <summary>
        /// 解析交易口數
        /// </summary>
        /// <param name="aLine">該行</param>
        private void ParseCOUNT(string aLine)
        {
            string nSearchFor = "[COUNT]";
            string nSearchTo = "[MULTIINDEX]";
            int nStarPos = aLine.IndexOf(nSearchFor) + nSearchFor.Length;
            int nToPos = aLine.IndexOf(nSearchTo);
            // The text between [COUNT] and [MULTIINDEX] must be a whole number in the Int16 range,
            // -32768 to 32767. For "[COUNT]3[MULTIINDEX]", COUNT becomes 3.
            this.COUNT = Convert.ToInt16(aLine.Substring(nStarPos, nToPos - nStarPos));
        }

        /// <summary>
        /// 解析交易成本
        /// </summary>
        /// <param name="aLine">該行</param>
        private void ParseCOST(string aLine)
        {
            string nSearchFor = "[COST]";
            int nStarPos = aLine.IndexOf(nSearchFor) + nSearchFor.Length;
            int nToPos;
            // [COST] has no closing marker, so the scan takes the run of digits and dots right
            // after the tag. For "[COST]103.5,..." it stops at the comma and yields 103.5. A minus
            // sign or any other character ends the run.
            for (nToPos = nStarPos; nToPos < aLine.Length && ((aLine[nToPos] >= '0' && aLine[nToPos] <= '9') || (aLine[nToPos] == '.')); nToPos++)
                /*nothing*/;
            this.COST = Convert.ToDouble(aLine.Substring(nStarPos, nToPos - nStarPos));
        }

        /// <summary>
        /// 轉換成資料列
        /// </summary>
        /// <param name="Rec">該資料列</param>
        public void ToDataRow(DataRow Rec)
        {
            // Every column named here must exist in the row's table. COUNT is held as int and goes
            // into an Int16 column.
            Rec["MULTI_FLAG"] = this.MULTI_FLAG;
            Rec["CODE"] = this.CODE;
            Rec["COUNT"] = this.COUNT;
            Rec["COST"] = this.COST;
        }
    }
}
