/*
 * Subscribes one symbol at a time to the push server's feeds and remembers it, so a later call can
 * move the subscription to another symbol. RegistrySymbol requests L1 first, then TS and
 * best-price feeds if asked, then a list TS feed. Only after the L1, TS and best requests succeed
 * does it call UnregistrySymbol to drop the previous symbol and store the new one, so a failure
 * leaves the old subscription in place. The stored packet, flags and list symbol tell
 * UnregistrySymbol exactly what to release. Reference, topmost and bottommost prices are then
 * copied from the shared Quote table.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BRIVATIX.Script;

namespace BRIVATIX
{
    public class RegistrySymbolHelper
    {
        private TMessagePacket currentPacket = null;
        private bool hasRegistryBest = false;
        private bool hasRegistryTS = false;
        /// <summary>
        /// List symbol registered by RegistryTWT; an instance whose Sym is null means no list feed
        /// is held.
        /// </summary>
        private YesClntSym currentSymLstTWT;
        #region 價格資訊
        private double _RefPrc;
        private double _TopPrc;
        private double _BtmPrc;
        public double RefPrc
        {
            get { return _RefPrc; }
            set { _RefPrc = value; }
        }
        public double TopPrc
        {
            get { return _TopPrc; }
            set { _TopPrc = value; }
        }
        public double BtmPrc
        {
            get { return _BtmPrc; }
            set { _BtmPrc = value; }
        }
        #endregion
        public bool RegistrySymbol(TMessagePacket packet, bool registryBest, bool registryTS, bool registryTWT)
        {
            if (packet == null)
                return false;

            // For the same symbol nothing is re-registered and this call's flags are ignored, so
            // changing only the feed choice for the current symbol needs UnregistrySymbol first.
            if (currentPacket != null && currentPacket.Symbol == packet.Symbol)
                return true;

            YesClntSym[] tempSymbols = new YesClntSym[1];
            tempSymbols[0] = new YesClntSym(packet.CommodityType, packet.Symbol);

            if (Global.clsPushServer.RegSymL1(packet.MarketConnId, tempSymbols) < 0)
            {
                return false;
            }

            if (registryTS)
            {
                System.Threading.Thread.Sleep(150);
                Application.DoEvents();
                System.Threading.Thread.Sleep(150);

                // TS tables are keyed by symbol in the shared DataSet; a missing table is created,
                // while a non-empty one supplies its last row's SeqNo to the TS request.
                if (Global.DsTS.Tables[packet.Symbol] == null)
                {
                    ThreadCallBack.CreateTSDataTable(packet.Symbol);
                }
                else if (Global.DsTS.Tables[packet.Symbol].Rows.Count > 0)
                {
                    tempSymbols[0].SeqNo = Convert.ToInt32(Global.DsTS.Tables[packet.Symbol].Rows[Global.DsTS.Tables[packet.Symbol].Rows.Count - 1]["SeqNo"]);
                }

                if (Global.clsPushServer.RegSymTS(packet.MarketConnId, tempSymbols) < 0)
                {
                    Global.clsPushServer.UnRegSymL1(packet.MarketConnId, tempSymbols);
                    return false;
                }
            }

            if (registryBest)
            {
                System.Threading.Thread.Sleep(150);
                Application.DoEvents();
                System.Threading.Thread.Sleep(150);

                if (Global.clsPushServer.RegSymBest(packet.MarketConnId, tempSymbols) < 0)
                {
                    Global.clsPushServer.UnRegSymL1(packet.MarketConnId, tempSymbols);
                    Global.clsPushServer.UnRegSymTS(packet.MarketConnId, tempSymbols);
                    return false;
                }
            }

            // The list feed's request result is not checked, so this step never makes the method
            // return false.
            YesClntSym currentSymLstTWT = RegistryTWT(packet, registryTWT);

            // The old symbol is dropped only here, keeping it subscribed until the new requests
            // succeed; currentPacket still holds the old packet, which is what gets released.
            this.UnregistrySymbol();

            currentPacket = packet.Clone();
            this.hasRegistryBest = registryBest;
            this.hasRegistryTS = registryTS;
            this.currentSymLstTWT = currentSymLstTWT;

            SetPriceInfo(packet);
            return true;
        }

        /// <summary>
        /// Maps the first three characters of the symbol, e.g. TXF, MXF or TMF to $TWT and EXF to
        /// $TWT13; other prefixes, or registryTWT false, return an empty YesClntSym. With
        /// registryTWT true, a symbol shorter than three characters throws from Substring.
        /// </summary>
        private YesClntSym RegistryTWT(TMessagePacket packet, bool registryTWT)
        {
            YesClntSym result = new YesClntSym();
            if (registryTWT)
            {
                string symLstTWT = "";
                switch (packet.Symbol.Substring(0, 3))
                {
                    case "TXF":
                    case "MXF":
                    case "TMF":
                        symLstTWT = "$TWT";
                        break;
                    case "EXF":
                    case "ZEF":
                        symLstTWT = "$TWT13";
                        break;
                    case "FXF":
                    case "ZFF":
                        symLstTWT = "$TWT17";
                        break;
                    default:
                        symLstTWT = "";
                        break;
                }

                if (symLstTWT != "")
                {
                    if (Global.DsTS.Tables[symLstTWT] == null)
                    {
                        ThreadCallBack.CreateTSDataTable(symLstTWT);
                    }

                    result = new YesClntSym(1, symLstTWT);
                    Global.clsPushServer.RegSymTS(11, new YesClntSym[] { result });
                }
            }
            return result;
        }

        private void SetPriceInfo(TMessagePacket packet)
        {
            DataRow dr = Global.Ds.Tables["Quote"].Rows.Find(packet.Symbol);
            if (dr != null)
            {
                if (Convert.ToDouble(dr["ReferencePrice"]) > 0)
                {
                    this.RefPrc = Convert.ToDouble(dr["ReferencePrice"]);
                    this.TopPrc = Convert.ToDouble(dr["TopmostPrice"]);
                    this.BtmPrc = Convert.ToDouble(dr["ButtommostPrice"]);
                }
            }
        }

        /// <summary>
        /// Releases in reverse of registration order: list TS, then TS and best if they were
        /// requested, then L1; returns false when no symbol is held.
        /// </summary>
        public bool UnregistrySymbol()
        {
            if (currentPacket == null)
                return false;

            YesClntSym[] tempSymbols = new YesClntSym[1];
            tempSymbols[0] = new YesClntSym(currentPacket.CommodityType, currentPacket.Symbol);

            if (currentSymLstTWT.Sym != null)
            {
                Global.clsPushServer.UnRegSymTS(11, new YesClntSym[] { currentSymLstTWT });
                currentSymLstTWT = new YesClntSym();
            }

            if (hasRegistryTS)
            {
                Global.clsPushServer.UnRegSymTS(currentPacket.MarketConnId, tempSymbols);
            }

            if (hasRegistryBest)
            {
                Global.clsPushServer.UnRegSymBest(currentPacket.MarketConnId, tempSymbols);
            }

            Global.clsPushServer.UnRegSymL1(currentPacket.MarketConnId, tempSymbols);
            currentPacket = null;

            return true;
        }
    }
}
