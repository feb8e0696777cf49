using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Multi-state parameter whose enter message can depend on one other device value.
    /// </summary>
    [Serializable]
    public class ParameterMultiStateWithEnterMsg : ParameterMultiState
    {
        #region IParameterMultiStateWithEnterMsg
        /// <summary>
        /// Nachricht welche angezeigt wird.
        /// </summary>
        public string MessageOnEnter { get; set; }

        /// <summary>        
        /// Nachricht welche zurzeit angezeigt wird
        /// </summary>
        public string ActualMessage { get { return MessageOnEnter; } set { } }

        
        /// <summary>
        /// Wenn vorhanden wird geprüft ob die Nachricht angezeigt wird
        /// </summary>
        /// <remarks>
        /// Es ist kann nur eine direkte Abhängigkeit zum Parameter erstellt werden. 
        /// Wenn vorhanden wird dieser mit ShouldShowMessage geprüft.
        /// </remarks>
        public ParameterCheck MessageDependency { get; set; }

        private bool ShouldShowMessage { get; set; }

        /// <summary>
        /// Gibt an ob die Nachricht, abhängt von Value, ausgegeben werden soll.
        /// </summary>
        public bool ShowMessage()
        {
            return ShouldShowMessage;
        }
        #endregion


        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            // The message is shown unless three things hold: a dependency exists, a device is
            // given, and the dependent raw value differs from MessageDependency.Value. A missing
            // device or any failure during the check falls back to showing it.
            if(MessageDependency != null)
            {
                if(dev != null)
                {
                    try
                    {
                        ushort paraId;
                        // Unparsable ids stay 0, so parameter 0 with SubId 0 would be checked.
                        ushort.TryParse(MessageDependency.ParaId, out paraId);
                        ushort subId;
                        ushort.TryParse(MessageDependency.SubId, out subId);
                        string parameter = crawler.RawValue(paraId, subId);
                        // This is a plain string comparison, so "1" and "01" count as different
                        // values.
                        if (parameter == MessageDependency.Value) ShouldShowMessage = true; else ShouldShowMessage = false;
                    }
                    catch
                    {
                        ShouldShowMessage = true;
                    }
                }
                else ShouldShowMessage = true;                
            }                
            else ShouldShowMessage = true;

            // The message flag is set before the base read runs.
            base.ReadFromDevice(dev, crawler);
       }

    }

}
