namespace BRIVATIX.BRIVATIXWebReference {
    
    
    /// <remarks/>
    public delegate void SybaseQuery_Cps_custCompletedEventHandler(object sender, SybaseQuery_Cps_custCompletedEventArgs e);
}
