/*
 * Decides whether a parameter view element should be visible for a device, and keeps the answer in
 * State for later reads. A caller runs CheckDependency with a parameter crawler, a device and the
 * service and OEM mode flags. If a nested Operation is set, it compares one device parameter
 * against a configured value. Otherwise the Identifier picks a named check, which a leading
 * underscore can invert. The named device checks read fixed parameters through the crawler and
 * report false when a read fails, and GetDependencyInfo returns whatever the last CheckDependency
 * call stored.
 */
namespace KwlInbetriebnahme.Generic
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using HERMES.Interface;

    /// <summary>
    /// Holds one visibility rule, given either as an Operation or as an Identifier; all of its
    /// settings are public get/set properties.
    /// </summary>
    [Serializable()]
    public class ParameterVisibilityDependency
    {

        #region Properties

        public int DeviceParameterAccessType { get; set; }
        /// <summary>
        /// When set, this takes precedence over Identifier in CheckDependency, and Identifier is
        /// then ignored entirely.
        /// </summary>
        public ParameterVisibilityDependency.Operation ParameterOperation { get; set; }
        public string Identifier { get; set; }
        /// <summary>
        /// Result of the last CheckDependency; it keeps its previous value (false for a new
        /// instance) when both ParameterOperation and Identifier are null.
        /// </summary>
        public bool State { get; set; }

        #endregion

        #region Methods

        #region Check Dependency

        /// <summary>
        /// Prüft ob der sichtbarkeitsindikator erfüllt ist. 
        /// Der Indikator wird durch Identifier definiert und kann bei bedarf erweitert werden.
        /// Das Ergebnis ist im Zustand hinterlegt und per GetDependecyInfo zum abruf nutzbar !
        /// </summary>
        /// <param name="dev">Gerät</param>
        public void CheckDependency(ParameterCrawler crawler, Device dev, bool IsServiceMode,bool IsOemMode)
        {
            bool cv_result = false;
            bool cv_invert = false;
            if (ParameterOperation != null)
            {
                // The operation result is stored as is; the underscore inversion applies only to
                // the Identifier path.
                State = ParameterOperation.ExecuteOperation(dev, crawler);
            }
            else
            {
                if (Identifier != null)
                {
                    string cv_check = Identifier;
                    // A leading underscore negates the named check: "_ServiceMode" is stripped to
                    // "ServiceMode" and, with IsServiceMode true, stores State false.
                    if(cv_check.ElementAt(0) == '_')
                    {
                        cv_invert = true;
                        cv_check = cv_check.Remove(0, 1);
                    }
                    else
                    {
                        cv_invert = false;
                    }
                    switch (cv_check)
                    {
                        // TestIdent and TestFalse both yield false and TestTrue yields true,
                        // without touching the device.
                        case "TestIdent":
                            {
                                cv_result = false;
                                break;
                            }
                        case "TestFalse":
                            {
                                cv_result = false;
                                break;
                            }
                        case "TestTrue":
                            {
                                cv_result = true;
                                break;
                            }
                        case "DuoFilterVerschmutzt":
                            {
                                cv_result = DuoFilterVerschmutzt(crawler);
                                break;
                            }
                        case "IstDuoHinweiseAktiv":
                            {
                                cv_result = IstDuoHinweiseAktiv(crawler);
                                break;
                            }
                        case "IstHinweiseAktiv":
                            {
                                cv_result = IstHinweiseAktiv(crawler);
                                break;
                            }
                        case "IstFehlerAktiv":
                            {
                                cv_result = IstFehlerAktiv(crawler);
                                break;
                            }
                        // The mode checks use only the flags passed in by the caller, not values
                        // read from the device.
                        case "ServiceMode":
                            {
                                cv_result = IsServiceMode;
                                break;
                            }
                        case "NotServiceMode":
                            {
                                cv_result = !IsServiceMode;
                                break;
                            }
                        case "OemMode":
                            {
                                cv_result = IsOemMode;
                                break;
                            }
                        case "NotOemMode":
                            {
                                cv_result = !IsOemMode;
                                break;
                            }

// ReSharper disable once RedundantCaseLabel
                        case "AlwaysTrue":
                        // Any unrecognized name lands here and counts as visible, so an unknown
                        // identifier shows the element, and the same name with an underscore hides
                        // it.
                        default:
                            {
                                cv_result = true;
                                break;
                            }
                    }
                    State = cv_invert ? !cv_result : cv_result;
                }
            }
        }

        #endregion

        #region Equals

        /// <summary>
        /// Two dependencies are equal when their Identifiers match by ObjectCompare;
        /// ParameterOperation, State and the other properties are ignored, so two rules with
        /// different operations but null Identifiers compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ParameterVisibilityDependency paradep = obj as ParameterVisibilityDependency;
            if (paradep != null)
            {
                bool result = true;
                result &= ObjectCompare(this.Identifier, paradep.Identifier);
                return result;
            }
            return false;
        }
        /// <summary>
        /// Null-aware comparison: two nulls match, exactly one null does not, and otherwise the
        /// first object's Equals decides.
        /// </summary>
        protected bool ObjectCompare(object first, object second)
        {
            if (first == null)
            {
                if (second == null)
                {
                    return true;
                }
                return false;
            }
            else
            {
                if (second == null)
                {
                    return false;
                }

                if (first.Equals(second))
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        #region Get Dependency Info

        /// <summary>
        /// Gibt den Indikator für den Sichtbarkeitszustand wieder.
        /// </summary>
        /// <returns>Status der Sichtbarkeit</returns>
        public bool GetDependencyInfo()
        {
            // Returns the stored value without re-evaluating, so it is only current after
            // CheckDependency has run.
            return this.State;
        }

        #endregion

        #region DependencyCheck

        #region DuoFilterVerschmutzt

        /// <summary>
        /// Wenn einer der Fehler bzw. Hinweise für den Duofilter ansteht füge FilterTab hinzu.
        /// </summary>
        private bool DuoFilterVerschmutzt(ParameterCrawler crawler)
        {
            if (crawler != null)
            {
                try
                {
                    // The three byte reads use sub-index 0 of parameters 2801, 2804 and 2807; if
                    // any one of them is nonzero the result is true.
                    byte DuoFehler = crawler.ReadFromDevice<byte>(2801, 0);
                    byte DuoStandzeitHinweis = crawler.ReadFromDevice<byte>(2804, 0);
                    byte DuoBetriebszeitHinweis = crawler.ReadFromDevice<byte>(2807, 0);
                    if ((DuoStandzeitHinweis != 0 || DuoBetriebszeitHinweis != 0) || DuoFehler != 0)
                    {
                        return true;
                    }
                }
                catch
                {
                    // A failed read counts as nothing pending instead of letting the exception
                    // reach CheckDependency.
                    return false;
                }
                return false;
            }
            return false;
        }

        #endregion

        #region IstHinweiseAktiv

        /// <summary>
        /// Prüft ob ein Hinweis ansteht
        /// </summary>
        private bool IstHinweiseAktiv(ParameterCrawler crawler)
        {
            if (crawler != null)
            {
                try
                {
                    UInt32 Hinweise = crawler.ReadFromDevice<UInt32>(521, 0);
                    // Reads sub-index 0 of parameter 521 as 32 bits; the five masks clear bits 0
                    // through 4, the same as masking with 0xFFFFFFE0, so a raw 0x1F gives false
                    // while 0x20 gives true.
                    Hinweise &= 0xFFFFFFFE;
                    Hinweise &= 0xFFFFFFFD;
                    Hinweise &= 0xFFFFFFFB;
                    Hinweise &= 0xFFFFFFF7;
                    Hinweise &= 0xFFFFFFEF;

                    if (Hinweise != 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }
        #endregion

        #region IstDuoHinweiseAktiv
        private bool IstDuoHinweiseAktiv(ParameterCrawler crawler)
        {
            // result is never changed, so ReturnValue becomes true as soon as any byte in the
            // array read for parameter 1502 is nonzero; an empty or all-zero array gives false.
            bool result = true;
            if (crawler != null)
            {
                try
                {
                    bool ReturnValue = false;
                    byte[] Hinweise = crawler.ReadFromDevice<byte>(1502);
                    foreach (byte Hinweis in Hinweise)
                    {
                        if (Hinweis != 0)
                        {
                            ReturnValue |= result;
                        }
                    }
                    return ReturnValue;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }
        #endregion

        #region IstFehlerAktiv

        private bool IstFehlerAktiv(ParameterCrawler crawler)
        {
            if (crawler != null)
            {
                try
                {
                    // Only sub-index 0 of parameter 300 is checked; any nonzero byte counts as an
                    // active error.
                    byte Error = crawler.ReadFromDevice<byte>(300, 0);
                    if (Error != 0)
                    {
                        return true;
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }
        #endregion

        #endregion

        #endregion

        #region ChildTypes

        /// <summary>
        /// One comparison of a device parameter, addressed by ParaId and ParaSubId, chosen by the
        /// OperationInstruction text and, for some instructions, compared against Value.
        /// </summary>
        public class Operation
        {
            public ushort ParaId { get; set; }
            public ushort ParaSubId { get; set; }
            public string OperationInstruction { get; set; }
            /// <summary>
            /// Operand text used by HasValue, IsLower and IsGreater; it is parsed as a float in the
            /// current culture's format, and a failed parse yields 0.
            /// </summary>
            public string Value { get; set; }

            #region Methody

            /// <summary>
            /// Führt die hinterlegte Instruktion im Kontext des Geräts aus.
            /// </summary>
            public bool ExecuteOperation(Device dev, ParameterCrawler crawler)
            {
                // dev is only checked for null; every value comes through crawler, and a null
                // crawler or any exception inside the switch ends in false.
                if (dev != null)
                {
                    try
                    {
                        switch (this.OperationInstruction)
                        {
                            case "IsNotZero":
                                {
                                    string cv_value = crawler.RawValue(this.ParaId, this.ParaSubId, false);
                                    uint cv_noFloat;
                                    // When the raw text contains "0x", its first two characters
                                    // are dropped, so "0x1A" becomes "1A".
                                    if (cv_value.Contains("0x"))
                                        cv_value = cv_value.Remove(0, 2);
                                    // Both parses leave 0 on failure, so the value counts as
                                    // nonzero if either reading is nonzero: "1A" gives 26 as hex
                                    // and fails as a float, so it returns true, and "10" gives 16
                                    // and 10.
                                    uint.TryParse(cv_value, System.Globalization.NumberStyles.HexNumber, null, out cv_noFloat);
                                    float cv_withFloat;
                                    float.TryParse(cv_value, out cv_withFloat);

                                    if (cv_value != null)
                                    {
                                        if (cv_withFloat != 0) return true;
                                        if (cv_noFloat != 0) return true;
                                    }
                                    break;
                                }
                            case "IsZero":
                                {
                                    // Same read and prefix handling as IsNotZero, so both
                                    // instructions see identical parsed values.
                                    string cv_value = crawler.RawValue(this.ParaId, this.ParaSubId, false);
                                    uint cv_noFloat;
                                    if (cv_value.Contains("0x"))
                                        cv_value = cv_value.Remove(0, 2);
                                    // The reverse of IsNotZero: zero only when the value is zero
                                    // both as hex and as a float, so "1A" returns false.
                                    uint.TryParse(cv_value, System.Globalization.NumberStyles.HexNumber, null, out cv_noFloat);
                                    float cv_withFloat;
                                    float.TryParse(cv_value, out cv_withFloat);

                                    if (cv_value != null)
                                    {
                                        if (cv_withFloat == 0 && cv_noFloat == 0) return true;
                                    }
                                    break;
                                }
                            case "HasValue":
                                {
                                    string cv_value = crawler.RawValue(this.ParaId, this.ParaSubId, false);
                                    float cv_tempVal;
                                    float.TryParse(cv_value, out cv_tempVal);
                                    float cv_val;
                                    float.TryParse(Value, out cv_val);

                                    // Exact float equality after both parses, with no "0x"
                                    // stripping; an unparseable raw value or Value becomes 0, so
                                    // raw "0x05" against Value "0" returns true.
                                    if (cv_val == cv_tempVal) return true;
                                    break;
                                }
                            case "IsLower":
                                {
                                    string cv_value = crawler.RawValue(this.ParaId, this.ParaSubId, false);
                                    float cv_tempVal;
                                    float.TryParse(cv_value, out cv_tempVal);
                                    float cv_val;
                                    float.TryParse(Value, out cv_val);

                                    // Strict comparison with unparseable text as 0: raw "3"
                                    // against Value "3" is false here and also false for
                                    // IsGreater.
                                    if (cv_tempVal < cv_val) return true;
                                    break;
                                }
                            case "IsGreater":
                                {
                                    string cv_value = crawler.RawValue(this.ParaId, this.ParaSubId, false);
                                    float cv_tempVal;
                                    float.TryParse(cv_value, out cv_tempVal);
                                    float cv_val;
                                    float.TryParse(Value, out cv_val);

                                    // Mirror of IsLower; equal values return false, and raw "5"
                                    // against Value "3" returns true.
                                    if (cv_tempVal > cv_val) return true;
                                    break;
                                }
                            // Unknown instructions, including a null OperationInstruction, fall
                            // through to the final false.
                            default:
                                break;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return false;
            }
            #endregion
        }

        #endregion

    }
}
