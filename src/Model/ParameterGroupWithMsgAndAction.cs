using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Group with a message on entering and on leaving, plus an action for each. ViewState decides
    /// which message ActualMessage returns.
    /// </summary>
    [Serializable]
    public class ParameterGroupWithMsgAndAction : ParameterGroup
    {
        public enum ViewState_e
        {
            ViewState_MessageOnEnter,
            ViewState_GroupEntered,
            ViewState_MessageOnLeaveBack,
            ViewState_MessageOnLeaveHome
        }

        /// <summary>
        /// A new instance starts at ViewState_MessageOnEnter, because that is the first enum member
        /// and has the value 0.
        /// </summary>
        public ViewState_e ViewState;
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
        #endregion

        #region IParameterGroupWithLeaveMsgAndAction Members
        /// <summary>
        /// Nachricht beim Verlassen der Gruppe
        /// </summary>
        public string MessageOnLeave { get; set; }

        /// <summary>        
        /// Nachricht welche zurzeit angezeigt wird
        /// </summary>
        public string ActualMessage { 
            get 
            {
                // Both leave states share MessageOnLeave. While inside the group the message is
                // empty.
                switch (ViewState) 
                {
                    case ViewState_e.ViewState_MessageOnEnter:
                        return MessageOnEnter;

                    case ViewState_e.ViewState_MessageOnLeaveBack:
                    case ViewState_e.ViewState_MessageOnLeaveHome:
                        return MessageOnLeave;

                    default:
                        return "";
                }
            } 
            // Assignments are ignored; the text follows ViewState only.
            set {} 
        }

        /// <summary>        
        /// Aktion beim Betreten dieser Gruppe
        /// </summary>
        public ParameterAction ActionOnEnter {  get; set; }

        /// <summary>        
        /// Aktion beim verlassen dieser Gruppe
        /// </summary>
        public ParameterAction ActionOnLeave { get; set; }
        #endregion
    }

}
