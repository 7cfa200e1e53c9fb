/*
 * Loads foreign futures and option reference data through Global.wsRouting and filters it against
 * the comma-separated lists Global.外期交易所黑名單 and Global.外期商品黑名單. Each query is tagged with service
 * name ForeignCommodity and an action code. Loaded tables are kept in fields, so later methods
 * reuse earlier results: GetCommodx reads dtExchange and needs GetExchange to have run first,
 * while GetSymbolFutures and GetContractSize load what they lack themselves. Filtering by exchange
 * appends the dropped commodities to Global.外期商品黑名單, so that shared string grows as methods run.
 * Get國外選擇權 also rebuilds Global.DtForeignStrikePriceDistinct.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BRIVATIX
{
  public class ForeignCommodity
  {
    /// <summary>
    /// Each cached table is replaced by the method that loads it and read as-is by the others.
    /// </summary>
    DataTable dtExchange;
    DataTable dtCommodx;
    DataTable dtCommodity;
    DataTable dtMonth;
    DataTable dtSymbol;
    public DataTable GetExchange()
    {
      dtExchange = GetDbData("ForeignExchange").Tables[0];

      if (Global.外期交易所黑名單.Length > 0)
      {
        // Keying on exchange_id lets Rows.Find below locate an exchange by its id.
        dtExchange.PrimaryKey = new DataColumn[] { dtExchange.Columns["exchange_id"] };
        foreach (string ex in Global.外期交易所黑名單.Split(','))
        {
          // LIF and ICE remove no exchange row here; instead fixed commodity codes are appended to
          // Global.外期商品黑名單, which GetCommodx and GetCommodity later remove.
          if (ex == "LIF")
            Global.外期商品黑名單 += (Global.外期商品黑名單.Length > 0 ? "," : "") + "FEI,FFI,FLG,LCC,LKD,LSU";
          else if (ex == "ICE")
            Global.外期商品黑名單 += (Global.外期商品黑名單.Length > 0 ? "," : "") + "LCO";
          else
          {
            // A list entry NBT is matched against the id NYBOT; an unknown id leaves the table
            // unchanged.
            DataRow dr = dtExchange.Rows.Find(ex.Replace("NBT", "NYBOT"));
            if (dr != null)
              dtExchange.Rows.Remove(dr);
          }
        }
      }

      return dtExchange;
    }

    public DataTable GetCommodx()
    {
      dtCommodx = GetDbData("ForeignCommodity").Tables[0];
      
      if (Global.外期交易所黑名單.Length > 0)
      {
        foreach (string ex in Global.外期交易所黑名單.Split(','))
        {
          // These two are handled through the commodity list in GetExchange, so their rows are
          // kept here.
          if (ex == "LIF" || ex == "ICE")
            continue;

          // Every commodity of a listed exchange is added to the commodity list as well, so
          // GetCommodity later drops the same codes by Com.
          DataRow[] drs = dtCommodx.Select("exchange_id='" + ex.Replace("NBT", "NYBOT") + "'");
          if (drs != null)
          {
            foreach (DataRow dr in drs)
            {
              if (!Global.外期商品黑名單.Contains(dr["commodity"].ToString()))
                Global.外期商品黑名單 += (Global.外期商品黑名單.Length > 0 ? "," : "") + dr["commodity"].ToString();

              // drs is an array returned by Select, so removing rows from the table during this
              // loop is allowed.
              dtCommodx.Rows.Remove(dr);
            }
          }
        }
      }
      if (Global.外期商品黑名單.Length > 0)
      {
        List<string> l = new List<string> (Global.外期商品黑名單.Split(','));
        // VXT is removed as well, but only when the commodity list is not empty.
        l.Add("VXT");

        foreach (string com in l)
        {
          DataRow[] drs = dtCommodx.Select("commodity='" + com + "'");
          if (drs != null)
          {
            foreach (DataRow dr in drs)
            {
              dtCommodx.Rows.Remove(dr);
            }
          }
        }

        // Select() takes a snapshot, so exchanges can be removed while looping; any exchange left
        // with no commodity after the removals is dropped from dtExchange.
        foreach (DataRow dr in dtExchange.Select())
        {
          DataRow[] drs = dtCommodx.Select("exchange_id='" + dr["exchange_id"].ToString()+ "'");
          if (drs == null || drs.Length == 0)
            dtExchange.Rows.Remove(dr);
        }
      }

      // The key on commodx is set only after all removals, and a duplicate commodx would make this
      // assignment throw.
      dtCommodx.PrimaryKey = new DataColumn[] { dtCommodx.Columns["commodx"] };

      return dtCommodx;
    }

    public DataTable GetSymbolFutures()
    {
      // Pivots dtCommodx into one row per exchange and commodity, with one column per distinct
      // month.
      dtSymbol = new DataTable("ForeignSymbolFutures");
      dtSymbol.Columns.Add("exchange", Type.GetType("System.String"));
      dtSymbol.Columns.Add("commodity", Type.GetType("System.String"));
      dtSymbol.Columns.Add("display", Type.GetType("System.String"));
      dtSymbol.PrimaryKey = new DataColumn[] { dtSymbol.Columns["exchange"], dtSymbol.Columns["commodity"] };

      if (dtMonth == null)
        GetMonth();

      // ToTable(true, ...) keeps only distinct month values, and each value becomes a column name.
      DataTable mt = dtMonth.DefaultView.ToTable(true, new string[] { "month" });
      mt.DefaultView.Sort = "month ASC";
      foreach (DataRow dr in mt.Rows)
      {
        dtSymbol.Columns.Add(dr["month"].ToString(), Type.GetType("System.String"));
      }

      if (dtCommodx == null)
        GetCommodx();

      DataRow crt = null;
      foreach (DataRow dr in dtCommodx.Rows)
      {
        // Example: two dtCommodx rows with the same exchange and commodity but months A and B give
        // one row whose A and B cells each hold "commodx;commodity_type".
        crt = dtSymbol.Rows.Find(new object[] { dr["exchange_id"], dr["commodity"] });
        if (crt == null)
        {
          crt = dtSymbol.NewRow();
          crt["exchange"] = dr["exchange_id"].ToString();
          crt["commodity"] = dr["commodity"].ToString();
          crt["display"] = dr["display"].ToString();
          crt[dr["month"].ToString()] = dr["commodx"].ToString() + ";" + dr["commodity_type"].ToString();
          dtSymbol.Rows.Add(crt);
        }
        else
        {
          crt[dr["month"].ToString()] = dr["commodx"].ToString() + ";" + dr["commodity_type"].ToString();
        }        
      }
      dtSymbol.AcceptChanges();

      return dtSymbol;
    }

    public DataTable Get國外選擇權()
    {
      // Builds an option grid keyed by commodity and strike: call columns C.. on the left, Com and
      // StrikePrice in the middle, put columns P.. on the right.
      DataTable dtOption = new DataTable("ForeignQuoteSymbolOption");

      DataView dv = new DataView(Global.DtForeignMonthDistinct, "Symbol3 like '%_O' or Symbol3 like 'UXO' or Symbol3 like 'UX1' or Symbol3 like 'UX2' or Symbol3 like 'UX4' or Symbol3 like 'UX5' ", "Month", DataViewRowState.CurrentRows);
      // Walking the month-sorted view backwards puts call columns in descending month order; the
      // put loop below goes ascending. The suffix is the two characters of Month at position 4, so
      // months sharing that suffix share one column.
      for (int i = (dv.Count - 1); i >= 0; i--)
        if (dtOption.Columns.IndexOf("C" + dv[i]["Month"].ToString().Substring(4, 2)) < 0)
          dtOption.Columns.Add("C" + dv[i]["Month"].ToString().Substring(4, 2), Type.GetType("System.String"));
      dtOption.Columns.Add("Com", Type.GetType("System.String"));
      dtOption.Columns.Add("StrikePrice", Type.GetType("System.Decimal"));
      for (int i = 0; i <= (dv.Count - 1); i++)
        if (dtOption.Columns.IndexOf("P" + dv[i]["Month"].ToString().Substring(4, 2)) < 0)
          dtOption.Columns.Add("P" + dv[i]["Month"].ToString().Substring(4, 2), Type.GetType("System.String"));
      dtOption.PrimaryKey = new DataColumn[] { dtOption.Columns["Com"], dtOption.Columns["StrikePrice"] };

      DataRow dr = null;
      object[] oa = new object[2];      
      // Rows other than futures, sorted so each commodity and strike is filled month by month.
      foreach (DataRow r in Global.DtForeignCommodity.Select("cp<>'F'", "commodity,strike_price,month"))
      {
        oa[0] = r["commodity"].ToString();
        // The strike is passed as a string formatted with "0.#####", for example 1250.50 becomes
        // "1250.5".
        oa[1] = lib.ConvertSafe<decimal>(r["strike_price"]).ToString("0.#####");        
        dr = dtOption.Rows.Find(oa);
        if (dr == null)
        {
          dr = dtOption.NewRow();
          dr["Com"] = r["commodity"];
          dr["StrikePrice"] = r["strike_price"];
        }

        // The cp value C or P picks the side; any other value creates the row but fills no cell.
        if (r["cp"].ToString() == "C")
          dr["C" + r["Month"].ToString().Substring(4, 2)] = r["commodx"].ToString();
        else if (r["cp"].ToString() == "P")
          dr["P" + r["Month"].ToString().Substring(4, 2)] = r["commodx"].ToString();

        // A new row stays detached until it has been filled, then it is added once.
        if (dr.RowState == DataRowState.Detached)
          dtOption.Rows.Add(dr);
      }
      dtOption.AcceptChanges();
     
      object[] oaStrike = new object[3];
      object[] oaKey = new object[4];
      // Rebuilt on every call, with one row per commodity, month and strike.
      Global.DtForeignStrikePriceDistinct = new DataTable("StrikePriceDistinct");
      Global.DtForeignStrikePriceDistinct.Columns.Add("Com", Type.GetType("System.String"));
      Global.DtForeignStrikePriceDistinct.Columns.Add("Month", Type.GetType("System.String"));
      Global.DtForeignStrikePriceDistinct.Columns.Add("StrikePrice", Type.GetType("System.Decimal"));
      Global.DtForeignStrikePriceDistinct.Columns.Add("Symbol3", Type.GetType("System.String"));
      Global.DtForeignStrikePriceDistinct.PrimaryKey = new  DataColumn[] { Global.DtForeignStrikePriceDistinct.Columns["Com"], Global.DtForeignStrikePriceDistinct.Columns["Month"], Global.DtForeignStrikePriceDistinct.Columns["StrikePrice"] };
      
      // Only call rows are read, so a strike listed only for puts does not appear here.
      foreach (DataRow dro in Global.DtForeignCommodity.Select("cp='C'", "commodity,month"))
      {
        oaStrike[0] = dro["commodity"];
        oaStrike[1] = dro["month"];
        oaStrike[2] = dro["strike_price"];
        if (Global.DtForeignStrikePriceDistinct.Rows.Find(oaStrike) == null)
        {
          oaKey[0] = dro["commodity"];
          oaKey[1] = dro["month"];
          oaKey[2] = lib.ConvertSafe<decimal>(dro["strike_price"]).ToString("###0.#####");
          // Symbol3 is taken as the first three characters of commodx.
          oaKey[3] = dro["commodx"].ToString().Substring(0, 3);
          Global.DtForeignStrikePriceDistinct.Rows.Add(oaKey);
        }
      }
      Global.DtForeignStrikePriceDistinct.AcceptChanges();
      return dtOption;
    }

    public DataTable GetCommodity()
    {
      dtCommodity = GetDbData("ForeignCommodityDistinct").Tables[0];

      if (Global.外期交易所黑名單.Length > 0)
      {
        foreach (string ex in Global.外期交易所黑名單.Split(','))
        {
          if (ex == "LIF" || ex == "ICE")
            continue;

          DataRow[] drs = dtCommodity.Select("exchange_id='" + ex.Replace("NBT", "NYBOT") + "'");
          if (drs != null)
          {
            foreach (DataRow dr in drs)
              dtCommodity.Rows.Remove(dr);
          }
        }
      }

      if (Global.外期商品黑名單.Length > 0)
      {
        List<string> l = new List<string>(Global.外期商品黑名單.Split(','));
        l.Add("VXT");

        foreach (string com in l)
        {
          // This table names the commodity column Com rather than commodity.
          DataRow[] drs = dtCommodity.Select("Com='" + com + "'");
          if (drs != null)
          {
            foreach (DataRow dr in drs)
              dtCommodity.Rows.Remove(dr);
          }
        }
      }

      // In modes 3, M and V, LCO is dropped by copying the filtered view into a new table.
      if (Global.AppConfigMode == "3" || Global.AppConfigMode == "M" || Global.AppConfigMode == "V")
      {
        dtCommodity = new DataView(dtCommodity, "Com<>'LCO'", "", DataViewRowState.CurrentRows).ToTable();
      }

      dtCommodity.Columns.Add("CP", Type.GetType("System.Char"));
      DataRow[] rs = null;
      foreach (DataRow dr in dtCommodity.Rows)
      {
        // CP comes from the first Global.DtForeignCommodity row for this commodity. Without one, a
        // third Symbol3 character of F gives F; anything else gives C.
        rs = Global.DtForeignCommodity.Select("commodity='" + dr["Com"].ToString() + "'");
        if (rs.Length != 0)
          dr["CP"] = rs[0]["cp"];  
        else if (dr["Symbol3"].ToString().Substring(2, 1) == "F")
          dr["CP"] = 'F';
        else
          dr["CP"] = 'C';
      }
      dtCommodity.PrimaryKey = new DataColumn[] { dtCommodity.Columns["Com"] };                  

      return dtCommodity;
    }

    public Dictionary<string, double> GetContractSize()
    {
      // Loads dtCommodity lazily; an earlier GetCommodity result is reused as-is.
      if (dtCommodity == null)
        GetCommodity();

      Dictionary<string, double> dtContractSize = new Dictionary<string,double>();
      foreach (DataRow dr in dtCommodity.Rows)
      {
        // When several commodities share a Symbol3, the first row's contract_size wins.
        if (!dtContractSize.ContainsKey(dr["Symbol3"].ToString()))
          dtContractSize.Add(dr["Symbol3"].ToString(), lib.ConvertSafe<double>(dr["contract_size"]));
      }

      return dtContractSize;
    }

    public Dictionary<string, double> GetExchangeRate()
    {
      DataTable dtRate = GetDbData("ExchangeRate").Tables[0];


      Dictionary<string, double> ExchangeRate = new Dictionary<string, double>();

      foreach (DataRow dr in dtRate.Rows)
      {
        // A repeated CurrencyType makes Add throw.
        ExchangeRate.Add(dr["CurrencyType"].ToString(), lib.ConvertSafe<double>(dr["Rate"]));
      }
      // NTD is added with rate 1 after the loaded rows, so a loaded NTD row would make this Add
      // throw.
      ExchangeRate.Add("NTD", 1);

      return ExchangeRate;
    }

    public Dictionary<string, double> GetExchangeRateFull()
    {
      DataTable dtRate = GetDbData("ExchangeRateFull").Tables[0];


      Dictionary<string, double> ExchangeRateFull = new Dictionary<string, double>();

      foreach (DataRow dr in dtRate.Rows)
      {
        // Keys join both currencies with "2"; for example CurrencyType USD and SwapCurrencyType
        // JPY give USD2JPY.
        ExchangeRateFull.Add(dr["CurrencyType"].ToString() + "2" + dr["SwapCurrencyType"].ToString(), lib.ConvertSafe<double>(dr["Rate"]));
      }

      return ExchangeRateFull;
    }

    public DataTable GetMonth()
    {
      dtMonth = GetDbData("ForeignMonthDistinct").Tables[0];
      // Keying on Com requires one month row per commodity.
      dtMonth.PrimaryKey = new DataColumn[] { dtMonth.Columns["Com"] };

      return dtMonth;
    }

    /// <summary>
    /// Every query goes through this helper, and callers read only the first table of the returned
    /// DataSet.
    /// </summary>
    DataSet GetDbData(string actionCode)
    {
      return Global.wsRouting.InvokeServiceReturnDataSet(
        new string[] { "ServiceName", "ActionCode" }, new string[] { "ForeignCommodity", actionCode });
    }

  }
}
