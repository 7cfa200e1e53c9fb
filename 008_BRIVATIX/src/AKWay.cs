/*
 * Defines the contract for a quote source: subclasses connect, register and drop comma-separated
 * symbol lists, and pass quotes, status changes and registration errors out through four public
 * delegate fields set by the owner.
 */
using System;
using AxCynoLin;
using System.Windows.Forms;

namespace BRIVATIX
{
    public abstract class AKWay
    {
        public OnGetMktAllEventHandler OnGetMktAll;
        public OnGetMktDataEventHandler OnGetMktData;
        public OnMktStatusChangeEventHandler OnMktStatusChange;
        public OnRegErrorEventHandler OnRegError;


        public abstract int Init_Connect();

        public abstract int AddMktReg(String regSymLst, string updmode);

        public abstract int DelMktReg(String regSymLst);

        public abstract void Connect(int reqType);

        public abstract void Dispose();

    }
}
