using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Multi-state parameter with a fixed confirmation text. ActualMessage always returns
    /// ConfirmMessage and ignores assignments.
    /// </summary>
    [Serializable]
    public class ParameterMultiStateWithConfirmation : ParameterMultiState
    {
        #region IParameterMultiStateWithConfirmation
        /// <summary>
        /// Nachricht welche angezeigt wird.
        /// </summary>
        public string ConfirmMessage { get; set; }

        /// <summary>        
        /// Nachricht welche zurzeit angezeigt wird
        /// </summary>
        public string ActualMessage { get { return ConfirmMessage; } set { } }
        #endregion
    }

}
