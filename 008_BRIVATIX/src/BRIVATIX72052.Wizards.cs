namespace BRIVATIX
{
    public partial class BRIVATIX72052
    {
        /// <summary>
        /// The order bar's wizard windows; each name is the key of the window in wizardForm and of
        /// its saved Show/Run setting.
        /// </summary>
        public enum Wizards
        {
            TouchWizard,
            StopProfitWizard,
            TimeLimitWizard,
            CloudWizard,
            MPriceStopLoss,
            HotKeyWizard,
            SynchronizeWizard,
            CenterOrderWizard,
            SettingWizard,
            ClearanceWizard,
            CanOrdCnt,
            OIDayTradeCnt,
            ManualSend,
            CDWizard2,
            CDWizard3,
            TimerWizard,
            OCOWizard,
            CloudWizard_FuturesDealer,
            BeQuoteWizard,
            QuoteWizard,
            OrderLimitWizard,
            MarketWizard,
            ContinueMarketWizard,
            LegalInfo,
            OnlyClick,
            FormSetting
        }
    }
}
