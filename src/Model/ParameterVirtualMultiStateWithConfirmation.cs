using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Virtual multi-state whose choice (any key but "0") is confirmed on a message before it is
    /// written. ActualMessage always returns ConfirmMessage and ignores assignments.
    /// </summary>
    [Serializable]
    public class ParameterVirtualMultiStateWithConfirmation : ParameterVirtualMultiState
    {
        /// <summary>
        /// Confirmation text from the content.
        /// </summary>
        public string ConfirmMessage { get; set; }

        /// <summary>
        /// Text the message view shows.
        /// </summary>
        public string ActualMessage { get { return ConfirmMessage; } set { } }
    }
}
