/*
 * Defines the abstract base of the parameter model: each subclass supplies Name and a display
 * Value, while the base holds the device addressing ids, a raw string value, three lists of
 * visibility and enabled dependencies, and the three IsElement flags. Every property with a custom
 * setter announces its changes through PropertyChanged, and setting a dependency list also
 * announces its matching flag so bound views re-read it. The base only stores those lists and
 * flags; it does not evaluate them. Writing to a device sends RawValue to the parameter at ParaId,
 * while reading does nothing unless a subclass overrides it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using KwlInbetriebnahme.Generic;
using System.Xml.Serialization;

namespace KwlInbetriebnahme.Model
{
    // Where a ParameterBase is expected, XmlSerializer accepts only the derived types listed here,
    // so a new subclass serialized through this base must be added or serialization fails with an
    // InvalidOperationException.
    [Serializable]
    [XmlInclude(typeof(ParameterHomeLeftGroup))]
    [XmlInclude(typeof(ParameterHomeRightGroup))]
    [XmlInclude(typeof(ParameterGroup))]
    [XmlInclude(typeof(ParameterVirtualGroup))]
    [XmlInclude(typeof(ParameterGroupWithEnterMsgIfDisabled))]
    [XmlInclude(typeof(ParameterGroupWithMsgAndAction))]
    [XmlInclude(typeof(EditableParameterBase))]
    [XmlInclude(typeof(ReadOnlyParameterBase))]
    [XmlInclude(typeof(ParameterBinary))]
    [XmlInclude(typeof(ParameterMultiState))]
    [XmlInclude(typeof(ParameterMultiStateWithEnterMsg))]
    [XmlInclude(typeof(ParameterMultiStateWithConfirmation))]
    [XmlInclude(typeof(ParameterVirtualMultiState))]
    [XmlInclude(typeof(ParameterVirtualMultiStateBetriebsart))]
    [XmlInclude(typeof(ParameterVirtualMultiStateWithConfirmation))]
    [XmlInclude(typeof(ParameterVirtualFloat))]
    [XmlInclude(typeof(ParameterDataset))]
    [XmlInclude(typeof(ParameterSchalttest))]
    [XmlInclude(typeof(ParameterCodeInput))]
    [XmlInclude(typeof(ParameterEnOceanAnlernmodus))]
    [XmlInclude(typeof(ParameterEnOceanDeviceEdit))]
    [XmlInclude(typeof(ParameterTime))]
    [XmlInclude(typeof(ParameterDate))]
    [XmlInclude(typeof(ParameterIpAdr))]
    [XmlInclude(typeof(ParameterFloat))]
    [XmlInclude(typeof(ParameterString))]
    [XmlInclude(typeof(ParameterFloatWithMinMaxDependency))]
    [XmlInclude(typeof(ParameterScheduleEdit))]
    [XmlInclude(typeof(ParameterScheduleZoneEdit))]
    [XmlInclude(typeof(ParameterScheduleShow))]
    [XmlInclude(typeof(ParameterScheduleZoneShow))]
    [XmlInclude(typeof(ParameterScheduleCopy))]
    [XmlInclude(typeof(ParameterInbetriebnahmeAbschluss))]
    [XmlInclude(typeof(ParameterSingleError))]
    [XmlInclude(typeof(RootParameter))]
    [XmlInclude(typeof(ReadOnlyParameterFloat))]
    [XmlInclude(typeof(ReadOnlyParameterMultiState))]
    [XmlInclude(typeof(ReadOnlyParameterIpSubnet))]
    [XmlInclude(typeof(ReadOnlyParameterString))]
    [XmlInclude(typeof(ReadOnlyParameterVersion))]
    [XmlInclude(typeof(ReadOnlyParameterVirtual))]
    [XmlInclude(typeof(ReadOnlyParameterHinweis))]
    [XmlInclude(typeof(ReadOnlyParameterError))]
    [XmlInclude(typeof(ReadOnlyParameterDatumUhrzeit))]
    [XmlInclude(typeof(ReadOnlyParameterEnOceanDeviceStatus))]
    [XmlInclude(typeof(ParameterWlanSsidSelect))]
    public abstract class ParameterBase : INotifyPropertyChanged
    {

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        public abstract string Name { get; set; }
        /// <summary>
        /// The backing fields are protected, so a subclass writing them directly skips the
        /// notifications the properties raise.
        /// </summary>
        protected List<ParameterVisibilityDependency> _visibilityDependency;
        public List<ParameterVisibilityDependency> VisibilityDependency
        {
            get
            {
                return _visibilityDependency;
            }
            set
            {
                // Compares references only: changing the contents of the same list instance raises
                // nothing, so assign a new list to refresh bound views.
                if (this._visibilityDependency != value)
                {
                    this._visibilityDependency = value;
                    // The flag's stored value stays as it is; only its name is announced so
                    // bindings that depend on the list re-read it.
                    this.OnPropertyChanged("IsElementVisible");
                    this.OnPropertyChanged("VisibilityDependency");
                }
            }
        }

        protected List<ParameterVisibilityDependency> _enabledDependency;
        public List<ParameterVisibilityDependency> EnabledDependency
        {
            get
            {
                return _enabledDependency;
            }
            set
            {
                if (this._enabledDependency != value)
                {
                    this._enabledDependency = value;
                    this.OnPropertyChanged("IsElementEnabled");
                    this.OnPropertyChanged("EnabledDependency");

                }
            }
        }

        protected List<ParameterVisibilityDependency> _enabledStyleDependency;
        public List<ParameterVisibilityDependency> EnabledStyleDependency
        {
            get
            {
                return _enabledStyleDependency;
            }
            set
            {
                if (this._enabledStyleDependency != value)
                {
                    this._enabledStyleDependency = value;
                    this.OnPropertyChanged("IsElementEnabledStyle");
                    this.OnPropertyChanged("EnabledStyleDependency");
                }
            }
        }

      




        /// <summary>
        /// All three flags start false, so an element is hidden and disabled until something sets
        /// them.
        /// </summary>
        protected bool isElementVisible = false;
        public bool IsElementVisible
        {
            get { return this.isElementVisible; }
            set
            {
                if (this.isElementVisible != value)
                {
                    this.isElementVisible = value;
                    this.OnPropertyChanged("IsElementVisible");
                    // VisibilityDependency is announced too although the list is unchanged,
                    // refreshing bindings on it.
                    this.OnPropertyChanged("VisibilityDependency");
                }
            }
        }

        protected bool isElementEnabled = false;
        public bool IsElementEnabled
        {
            get { return this.isElementEnabled; }
            set
            {
                if (this.isElementEnabled != value)
                {
                    this.isElementEnabled = value;
                    this.OnPropertyChanged("IsElementEnabled");
                }
            }
        }

        protected bool isElementEnabledStyle = false;
        public bool IsElementEnabledStyle
        {
            get { return this.isElementEnabledStyle; }
            set
            {
                if (this.isElementEnabledStyle != value)
                {
                    this.isElementEnabledStyle = value;
                    this.OnPropertyChanged("IsElementEnabledStyle");
                }
            }
        }



        private string _rawValue;
        /// <summary>
        /// Derived by each subclass; RawValue's setter also announces Value, so a Value computed
        /// from RawValue is refreshed without extra notification in the subclass.
        /// </summary>
        public abstract string Value { get; }
        public bool ExcludedFromProtocoll { get; set; }
        public bool ValueVisibleIfDisabled { get; set; }

        /// <summary>
        /// ParaId indexes dev.Parameters and SubId is passed along in WriteToDevice; the other ids
        /// are only stored here.
        /// </summary>
        public ushort ParaId { get; set; }
        public ushort SubId { get; set; }
        public ushort SubIdCount { get; set; }
        public ushort GroupId { get; set; }
        public ushort BaseGroupId { get; set; }
        public ushort SortIndex { get; set; }
        public bool IsVirtualGroup { get; set; }
        public string RawValue
        {
            get
            {
                return this._rawValue;
            }
            set
            {
                // No equality check: each set raises RawValue and Value, even for the same string.
                this._rawValue = value;
                this.OnPropertyChanged("RawValue");
                this.OnPropertyChanged("Value");
            }

        }
        /// <summary>
        /// Empty in the base, so a subclass that does not override it reads nothing from the
        /// device.
        /// </summary>
        public virtual void ReadFromDevice(HERMES.Interface.Device dev, ParameterCrawler crawler)
        {

        }
        public virtual void WriteToDevice(HERMES.Interface.Device dev)
        {
            // Sends the raw string unchanged; a subclass that needs another encoding must override
            // this method.
            dev.Parameters[this.ParaId].WriteToDevice(this.RawValue, this.SubId);
        }
        /// <summary>
        /// Returns null for every name here, so a null result means the instance does not expose
        /// that property.
        /// </summary>
        public virtual object GetProperty(string Property)
        {
            //do nothing, only subclasses may implement
            return null;
        }
        /// <summary>
        /// MemberwiseClone copies fields, so the copy shares the three dependency lists with the
        /// original while its flags, ids and RawValue change independently; the PropertyChanged
        /// delegate is copied as well, so the copy's changes reach the original's subscribers.
        /// </summary>
        public ParameterBase ShallowCopy()
        {
            return (ParameterBase)this.MemberwiseClone();
        }
    }

}
