/*
 * Creates the long and short position tables and their import tables, each kept in its own Global
 * field. The table is chosen by comparing the SideType string with Mapping.Pos.SideType.Long or
 * Short. CreatePositionDT only sets up a named, case-sensitive table, while CreatePositionImpDT
 * also adds the import columns through CreatePositionImpDT_CCol.
 */
using System;
using System.Data;
using FIXOMS.util;

namespace FIXOMS
{
    public static partial class Store
    {
        public class Pos
        {

            #region CreateDT_ALLPos

            #region CreateDT_PosH

            /// <summary>
            /// Each call replaces the Global field for that side, dropping any rows it held.
            /// </summary>
            public static void CreatePositionDT(string SideType)
            {
                // Any other SideType leaves dt null, so no field is replaced and nothing is
                // thrown.
                DataTable dt = null;
                if (SideType == FIXOMS.util.Mapping.Pos.SideType.Long)
                {
                    Global.DtPosLong = new DataTable("PosLong");
                    dt = Global.DtPosLong;
                }
                else if (SideType == FIXOMS.util.Mapping.Pos.SideType.Short)
                {
                    Global.DtPosShort = new DataTable("PosShort");
                    dt = Global.DtPosShort;
                }

                if (dt != null)
                {
                    dt.CaseSensitive = true;
                }
            }


            #endregion

            #region CreateDT_PosImp

            public static void CreatePositionImpDT(string SideType)
            {
                DataTable dt = null;
                if (SideType == FIXOMS.util.Mapping.Pos.SideType.Long)
                {
                    Global.DtPosLongImp = new DataTable("PosLongImp");
                    dt = Global.DtPosLongImp;
                }
                else if (SideType == FIXOMS.util.Mapping.Pos.SideType.Short)
                {
                    Global.DtPosShortImp = new DataTable("PosShortImp");
                    dt = Global.DtPosShortImp;
                }

                if (dt != null)
                {
                    dt.CaseSensitive = true;
                    // The columns go onto the table just created, so no duplicate names can arise
                    // on this path.
                    CreatePositionImpDT_CCol(ref dt);
                }
            }

            /// <summary>
            /// Adds eleven columns, all strings except RecNo and Shares (Int32), with no primary
            /// key, so repeated account and symbol rows are kept.
            /// </summary>
            public static void CreatePositionImpDT_CCol(ref DataTable dt)
            {
                dt.Columns.Add("RecNo", Type.GetType("System.Int32"));
                dt.Columns.Add("LockChannel", Type.GetType("System.String"));
                dt.Columns.Add("SideType", Type.GetType("System.String"));
                dt.Columns.Add("CompID", Type.GetType("System.String"));
                dt.Columns.Add("BrokerID", Type.GetType("System.String"));
                dt.Columns.Add("Account", Type.GetType("System.String"));
                dt.Columns.Add("Symbol", Type.GetType("System.String"));
                dt.Columns.Add("Shares", Type.GetType("System.Int32"));
                dt.Columns.Add("Result", Type.GetType("System.String"));
                dt.Columns.Add("Status", Type.GetType("System.String"));
                dt.Columns.Add("Message", Type.GetType("System.String"));
            }

            #endregion

            #endregion

        }
    }
}
