namespace BRIVATIX.WebReference_Normal {
    
    
    /// <remarks/>
    public delegate void BRIVATIX_Gateway_CheckCompletedEventHandler(object sender, BRIVATIX_Gateway_CheckCompletedEventArgs e);
}
