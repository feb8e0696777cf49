using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Group that shows MessageOnEnter when it is entered. ActualMessage always returns that text,
    /// and assignments to it are ignored.
    /// </summary>
    [Serializable]
    public class ParameterGroupWithEnterMsgIfDisabled : ParameterGroup
    {
        #region IParameter
        /// <summary>
        /// Icon welcher angezeigt wird wenn der Parameter in der Steuerung abgeschalten ist
        /// </summary>
        public string IconDisabledPath { get; set; }
        #endregion

        #region IParameterGroupWithEnterMsg Members
        /// <summary>
        /// Nachricht wenn der Parameter in der Steuerung abgeschalten ist
        /// </summary>
        public string MessageOnEnter { get; set; }

        /// <summary>        
        /// Nachricht welche zurzeit angezeigt wird
        /// </summary>
        public string ActualMessage { get { return MessageOnEnter; } set { } }
        #endregion
    }
}
