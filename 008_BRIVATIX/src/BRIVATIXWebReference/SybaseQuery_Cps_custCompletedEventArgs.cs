/*
 * Hands the outcome of an asynchronous SybaseQuery_Cps_cust call to its completion handler,
 * keeping the raw result array beside the base class's error, cancel flag and state.
 */
namespace BRIVATIX.BRIVATIXWebReference {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SybaseQuery_Cps_custCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SybaseQuery_Cps_custCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Data.DataSet Result {
            get {
                // Throws if the call failed or was cancelled, before element 0 is cast.
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
}
