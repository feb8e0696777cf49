/*
 * Home-screen group entry carrying a name and icon; its displayed value is its name.
 */
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using System;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ParameterHomeLeftGroup : ParameterBase
    {
        #region IParameter
        public override string Name { get; set; }

        /// <summary>
        /// Groups have no value of their own and show their name.
        /// </summary>
        public override string Value { get { return Name; } }

        /// <summary>
        /// Always reports visible; a value assigned by the binding framework is accepted and
        /// discarded.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                var result = true;
                return result;
            }
            set { var valueFromFramework = value; }
        }

        public string IconPath { get; set; }
        #endregion
    }
}
