/*
 * Holds the whole navigation and editing state of a device-commissioning interface in one view
 * model. A stack of screen view models decides what is shown. SelectedParameter and its shallow
 * copy EditParameter decide what is being edited, and cached lists filtered from the model's
 * parameter list feed the menus. Connect finds USB devices, loads the matching content and factory
 * dataset, and removes the connection screen. If the device serial is invalid, a serial entry
 * screen appears, and InputSerialCMD starts the factory upload. ChangeViewCommand opens and closes
 * screens, EditParameterCommand applies edits and writes them to the device, and button visibility
 * is re-raised by hand after each stack change.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Threading;
using KwlInbetriebnahme.Model;
using KwlInbetriebnahme.Generic;
using KwlInbetriebnahme.Commands;

namespace KwlInbetriebnahme.ViewModel
{
    /// <summary>
    /// The list and serial properties read KwlModel or KwlWerkeinstellung, which stay null until
    /// Connect has found a device, so the views that bind them may only be shown after a successful
    /// connect. The connection screen and the home screen are the only screens that exist before
    /// that.
    /// </summary>
    class MainViewModel : ViewModelBase
    {
        #region Private Member
        /// <summary>
        /// Set by Connect from the content that matches the found device type and the current
        /// language. Every list property, every device write and the factory upload go through this
        /// object, and Connect hands it the progress and connection-lost callbacks.
        /// </summary>
        private Model.Model KwlModel;
        /// <summary>
        /// Factory dataset read from a file in Connect. The serial checks and the factory upload
        /// look up a dataset in it by the typed serial.
        /// </summary>
        private Generic.KwlDataset KwlWerkeinstellung;
        /// <summary>
        /// True only when ReadDatasetFromFile succeeded. InputSerialCMD starts no upload while it
        /// is false, but the connection itself goes on either way.
        /// </summary>
        private bool IsKwlDatasetLoaded;

        /// <summary>
        /// Backing fields for the factory upload progress bar. FactorySettingsUploadProgressChange
        /// copies the model's progress into them, so they stay at zero until the first report
        /// arrives.
        /// </summary>
        private double _FactoryProgressValue = 0;
        private int _FactoryProgressMin = 0;
        private int _FactoryProgressMax = 0;
        private uint _FactoryProgressState = 0;
        /// <summary>
        /// Backing field for SubmitDoneVisibility; it is true only while the background store
        /// started by StoreData runs.
        /// </summary>
        public bool _submitDoneVisibility = false;

        /// <summary>
        /// Serial typed on the serial entry screen. Connect sets it to an empty string for each new
        /// device, which also raises the validity properties.
        /// </summary>
        private string _kwlInputSerial;



        /// <summary>
        /// Parameter whose screen is on top of the stack, or null on the bottom screen. The setter
        /// ignores null, so PopMenueStack, DeviceConnectionLost and the Back and Inherit paths
        /// write this field directly and raise the change themselves when they must clear it.
        /// </summary>
        private ParameterBase _selectedParameter;
        /// <summary>
        /// Message-and-action group that was entered last. While it is set, Back, Home and Inherit
        /// look at its ViewState before normal navigation; it is set back to null only after its
        /// leave action has run.
        /// </summary>
        private ParameterBase _parameterToExitFirst;

        /// <summary>
        /// Choice on a multi-state editor. ChangeView seeds it with the parameter's current state,
        /// and Inherit copies its Key into the edit copy's RawValue, so it must be set before
        /// Inherit is used on those screens.
        /// </summary>
        private ParameterValueState _selectedValueString;

        /// <summary>
        /// Working copy of one schedule day. It is filled with deep clones on leaving day
        /// selection, edited segment by segment, and handed to the model as StoreZp when the
        /// schedule is written.
        /// </summary>
        private ZeitprogrammEdit _selectedZp;

        /// <summary>
        /// Lazily built caches. A null field means the next read of the property rebuilds the list
        /// from KwlModel with the current selection.
        /// </summary>
        private BindingList<ParameterBase> _childrenOfSelectedParameter;
        private BindingList<ParameterBase> _rootGroupsParameter;
        private BindingList<ParameterBase> _homeLeftGroupsParameter;
        private BindingList<ParameterBase> _homeRightGroupsParameter;
        private BindingList<ParameterBase> _parameterGroupsParameter;
        /// <summary>
        /// Screens as a stack with home at the bottom. Peek gives the screen shown, and
        /// PopMenueStack never removes the last entry.
        /// </summary>
        private ObservableStack<ViewTypeViewModelBase> _viewStack;

        /// <summary>
        /// Each command is created on the first read of its property and the same instance is
        /// returned afterwards.
        /// </summary>
        private RelayCommand editParameterCommand;
        private RelayCommand changeViewCommand;
        private RelayCommand connectCommand;
        private RelayCommand serialInputCommand;

        #endregion
        

        #region Constructor
        /// <summary>
        /// Home is pushed below the connection screen, so the connection screen shows first and the
        /// single pop in Connect reveals home.
        /// </summary>
        public MainViewModel()
        {
            
            _viewStack = new ObservableStack<ViewTypeViewModelBase>();
            _viewStack.Push(new HomeViewTypeViewModel());
            _viewStack.Push(new ConnectionViewTypeViewModel());
            // The handler is attached after the two pushes, so those pushes raise nothing. From
            // now on every push or pop on this instance raises SelectedView.
            _viewStack.CollectionChanged += _viewStack_CollectionChanged;

            // SelectedZp starts with an object, so the schedule branches can write into it without
            // creating one.
            SelectedZp = new ZeitprogrammEdit();
           
        }

        /// <summary>
        /// Only SelectedView is raised here. The button properties also depend on the stack, so the
        /// code that pushes or pops raises those itself.
        /// </summary>
        void _viewStack_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("SelectedView");
        }
        #endregion

        #region Properties

        #region IBN KWL-Werkseinstellungen hochladen

        /// <summary>
        /// Progress properties bound by the upload screen. Each setter raises on every assignment,
        /// which is why the progress handler compares values before it sets them.
        /// </summary>
        public double FactoryProgressValue
        {
            get { return _FactoryProgressValue; }
            set
            {
                _FactoryProgressValue = value;
                OnPropertyChanged("FactoryProgressValue");
            }
        }
        public int FactoryProgressMin
        {
            get { return _FactoryProgressMin; }
            set
            {
                _FactoryProgressMin = value;
                OnPropertyChanged("FactoryProgressMin");
            }
        }
        public int FactoryProgressMax
        {
            get { return _FactoryProgressMax; }
            set
            {
                _FactoryProgressMax = value;
                OnPropertyChanged("FactoryProgressMax");
            }
        }
        public uint FactoryProgressState
        {
            get { return _FactoryProgressState; }
            set
            {
                _FactoryProgressState = value;
                OnPropertyChanged("FactoryProgressState");
            }
        }

        /// <summary>
        /// Receives the model's upload progress. The sender must be a
        /// FactorySettingsUpdateProgress, as the result of the as-cast is used without a null
        /// check. Each value is set only when it differs from the stored field, so one report
        /// raises just the properties that moved; for example a report with limits 0 and 100 and
        /// Value 40 after Value 30 raises only FactoryProgressValue.
        /// </summary>
        private void FactorySettingsUploadProgressChange(object sender, EventArgs e)
        {
            FactorySettingsUpdateProgress Progressive = sender as FactorySettingsUpdateProgress;
            if (Progressive.Progress.Minimum != _FactoryProgressMin)
                FactoryProgressMin = Progressive.Progress.Minimum;
            if (Progressive.Progress.Maximum != _FactoryProgressMax)
                FactoryProgressMax = Progressive.Progress.Maximum;
            if (Progressive.Progress.Value != _FactoryProgressValue)
                FactoryProgressValue = Progressive.Progress.Value;
            // State is cast to uint both for the comparison and for storage, so the bound value is
            // the numeric form of the state.
            if ((uint)Progressive.State != _FactoryProgressState)
                FactoryProgressState = (uint)Progressive.State;
        }

        /// <summary>
        /// Builds a new stack with home and the connection view, so the UI starts over at the
        /// connect screen. The handler has to be attached to the new stack instance. SelectedView
        /// is raised by hand because the pushes happen before the handler is attached. The lost
        /// unit's selection, root and home lists are dropped, so the connection screen shows no
        /// Back, Home or OK, and the next connection lists its own unit's menu.
        /// </summary>
        private void DeviceConnectionLost(object sender, EventArgs e)
        {
            // Von vorn anfangen mit der Verbindung
            // Ansicht muss komplett zurueck gesetzt werden

            _viewStack = new ObservableStack<ViewTypeViewModelBase>();
            // The new stack repeats the constructor's order, home first and the connection screen
            // on top, so the next Connect can pop exactly one screen again.
            _viewStack.Push(new HomeViewTypeViewModel());
            _viewStack.Push(new ConnectionViewTypeViewModel());
            // On a new instance the removal finds nothing. Removing before adding keeps the
            // handler attached exactly once.
            _viewStack.CollectionChanged -= _viewStack_CollectionChanged;
            _viewStack.CollectionChanged += _viewStack_CollectionChanged;
            OnPropertyChanged("SelectedView");

            // The field is written directly because the SelectedParameter setter ignores null.
            _selectedParameter = null;
            // Each list setter raises its change, so bound lists reread their getters.
            RootGroupsParameter = null;
            HomeLeftGroupsParameter = null;
            HomeRightGroupsParameter = null;
            OnPropertyChanged("SelectedParameter");
            OnPropertyChanged("IsOkButtonVisible");
            OnPropertyChanged("IsBackButtonVisible");
            OnPropertyChanged("IsHomeButtonVisible");
        }
        #endregion
        #region Datensätz  
        /// <summary>
        /// Bound to the indicator that shows while StoreData works. StoreData sets it from a worker
        /// task, so the change event is raised from that thread.
        /// </summary>
        public bool SubmitDoneVisibility
        {
            get { return _submitDoneVisibility; }
            set
            {
                _submitDoneVisibility = value;
                OnPropertyChanged("SubmitDoneVisibility");
            }
        }

        /// <summary>
        /// The three validity properties have no setters and are computed from this value, so they
        /// are raised together with it.
        /// </summary>
        public string KwlInputSerial
        {
            get { return _kwlInputSerial; }
            set
            {
                _kwlInputSerial = value;
                OnPropertyChanged("KwlInputSerial");
                OnPropertyChanged("IsKwlInputSerialValid");
                OnPropertyChanged("IsKwlTypeFromSerialValid");
                OnPropertyChanged("IsKwlInputSerialAndTypeValid");
            }
        }

        /// <summary>
        /// A new KwlSerial is built on every read, and whether the serial is valid is decided
        /// entirely by KwlSerial.
        /// </summary>
        public bool IsKwlInputSerialValid
        {
            get
            {
                KwlSerial Serial = new KwlSerial(KwlInputSerial);

                return Serial.IsSerialValid;
            }
        }

        /// <summary>
        /// Needs KwlWerkeinstellung from Connect. Any result other than ERROR_NONE counts as
        /// unknown. On a match the getter also raises KwlTypeFromSerial, so the shown device name
        /// follows each check without its own setter call.
        /// </summary>
        public bool IsKwlTypeFromSerialValid
        {
            get
            {
                if (KwlWerkeinstellung.CheckSerialForKnownDataset(_kwlInputSerial) == KwlDatasetError_e.ERROR_NONE)
                {
                    OnPropertyChanged("KwlTypeFromSerial");
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The serial is checked first; an invalid one gives the resource text for an unknown type
        /// without looking at the datasets.
        /// </summary>
        public string KwlTypeFromSerial
        {
            get
            {
                KwlSerial Serial = new KwlSerial(_kwlInputSerial);

                if (!Serial.IsSerialValid)
                    return App.Instance.TryFindResource("GeraetetypUnbekannt") as string;

                // The first dataset whose part number equals the part number taken from the serial
                // wins. If two datasets share a part number, the earlier name is shown, and with
                // no match the unknown text is returned.
                foreach (Generic.KwlDataset.ExportDataStructure Dataset in KwlWerkeinstellung.Data.Datensatz)
                {
                    if(Dataset.ArtikelnummerAlsTeilDerSeriennummer == Serial.PartNumberFromSerial)
                        return Dataset.GeraeteName;
                }

                return App.Instance.TryFindResource("GeraetetypUnbekannt") as string;
            }
        }

        /// <summary>
        /// The &amp;&amp; stops after an invalid serial, so the dataset check, and with it the
        /// raise of KwlTypeFromSerial, runs only for a valid serial.
        /// </summary>
        public bool IsKwlInputSerialAndTypeValid
        {
            get
            {
                return IsKwlInputSerialValid && IsKwlTypeFromSerialValid;
            }
        }
        #endregion 
        #region IBN

        /// <summary>
        /// Any non-null value becomes the selection, and a fresh ShallowCopy of it becomes
        /// EditParameter. The edit screens change that copy, so the original stays untouched until
        /// a branch writes it. For the two schedule edit types the copy is made only in day
        /// selection. In their later states the old copy is kept, because it carries the ViewState
        /// and choices of the running edit.
        /// </summary>
        public ParameterBase SelectedParameter
        {
            get { return _selectedParameter; }
            set
            {
                if (value != null)
                {
                    _selectedParameter = value;

                    if (SelectedParameter.GetType() == typeof(ParameterScheduleEdit))
                    {
                        if (((ParameterScheduleEdit)_selectedParameter).ViewState == ZpViewState_e.ZP_VIEW_STATE_DAY_SELECTION)
                        {
                            EditParameter = _selectedParameter.ShallowCopy();
                        }
                    }
                    else if (SelectedParameter.GetType() == typeof(ParameterScheduleZoneEdit))
                    {
                        if (((ParameterScheduleZoneEdit)_selectedParameter).ViewState == ZpViewState_e.ZP_VIEW_STATE_DAY_SELECTION)
                        {
                            EditParameter = _selectedParameter.ShallowCopy();
                        }
                    }
                    else if (SelectedParameter.GetType() == typeof(ParameterScheduleCopy))
                        EditParameter = _selectedParameter.ShallowCopy();
                    else
                        EditParameter = _selectedParameter.ShallowCopy();

                    // Dropping the caches makes the entry and sub-group lists rebuild for the new
                    // group on their next read.
                    _childrenOfSelectedParameter = null;
                    _parameterGroupsParameter = null;

                    // IsOkButtonVisible depends on the selection's type, so it is raised with the
                    // selection.
                    OnPropertyChanged("SelectedParameter");
                    OnPropertyChanged("IsOkButtonVisible");
                }

              
            }
        }

        /// <summary>
        /// Set by ChangeView on entering a message-and-action group, and cleared by
        /// CmdEditParameter after the group's leave action.
        /// </summary>
        public ParameterBase ParameterToExitFirst
        {
            get { return _parameterToExitFirst; }
            set
            {
                _parameterToExitFirst = value;
                OnPropertyChanged("ParameterToExitFirst"); 
            }
        }

        

        /// <summary>
        /// Setting it raises the change, so the multi-state editor shows the seeded state.
        /// </summary>
        public ParameterValueState SelectedValueString
        {
            get { return _selectedValueString; }
            set
            {
                _selectedValueString = value;
                OnPropertyChanged("SelectedValueString");
            }
        }

        public ZeitprogrammEdit SelectedZp
        {
            get { return _selectedZp; }
            set
            {
                _selectedZp = value;
                OnPropertyChanged("SelectedZp");
            }
        }

        /// <summary>
        /// Hidden on the bottom screen, whenever a connection screen is anywhere in the stack, and
        /// when ViewStack.First() is a message screen; shown otherwise. For example home plus one
        /// group screen gives a count of 2 and no connection screen, so Home shows; with a message
        /// on top it is hidden.
        /// </summary>
        public bool IsHomeButtonVisible
        {
            get
            {
                if (ViewStack.Count > 1)
                {
                    // The loop returns on its first match, so it only tests whether any element of
                    // the stack is a ConnectionViewTypeViewModel.
                    foreach (ViewTypeViewModelBase item in ViewStack.Where(x => x.GetType() == typeof(ConnectionViewTypeViewModel)))
                    {
                        return false;
                    }

                    if (ViewStack.First().GetType() == typeof(MessageViewTypeViewModel))
                        return false;

                    return true;
                }
                return false;
               
            }
        }

        /// <summary>
        /// The same rule as the Home button but without the message test, so Back stays available
        /// on message screens, where ChangeView uses it to cancel a leave message or step back.
        /// </summary>
        public bool IsBackButtonVisible
        {
            get
            {
                if (ViewStack.Count > 1)
                {
                    foreach (ViewTypeViewModelBase item in ViewStack.Where(x => x.GetType() == typeof(ConnectionViewTypeViewModel)))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// OK is chosen by the exact runtime type of the selection, so a subclass does not match
        /// its base type's branch. With no selection it is false. The float types ask the edit copy
        /// through GetProperty for IsLocalOkButtonVisible: a bool is returned as it is, and any
        /// other value, a null value or a missing copy gives true.
        /// </summary>
        public bool IsOkButtonVisible
        {
            get
            {
                if(SelectedParameter != null)
                {
                    if (SelectedParameter.GetType() == typeof(ParameterFloat))
                    {
                        if (EditParameter != null)
                        {
                            // The copy is cast to ParameterFloat in both float branches, so for
                            // ParameterFloatWithMinMaxDependency the cast holds only if that type
                            // derives from ParameterFloat.
                            object Val = ((ParameterFloat)EditParameter).GetProperty("IsLocalOkButtonVisible");

                            if (Val != null)
                            {
                                if (Val.GetType() == typeof(bool))
                                    return Convert.ToBoolean(Val);
                                else
                                    return true;
                            }
                        }
                        return true;
                    }
                    else if (SelectedParameter.GetType() == typeof(ParameterInbetriebnahmeAbschluss))
                        return true;
                    else if (SelectedParameter.GetType() == typeof(ParameterFloatWithMinMaxDependency))
                    {
                        if (EditParameter != null)
                        {
                            object Val = ((ParameterFloat)EditParameter).GetProperty("IsLocalOkButtonVisible");

                            if (Val != null)
                            {
                                if (Val.GetType() == typeof(bool))
                                    return Convert.ToBoolean(Val);
                                else
                                    return true;
                            }
                        }
                            return true;
                    }
                    else if (SelectedParameter.GetType() == typeof(ParameterString))
                        return true;

                    else if (SelectedParameter.GetType() == typeof(ParameterMultiState))
                        return true;
                    else if (SelectedParameter.GetType() == typeof(ParameterMultiStateWithEnterMsg))
                        return true;
                    else if (SelectedParameter.GetType() == typeof(ParameterVirtualMultiState))
                        return true;
                    else if (SelectedParameter.GetType() == typeof(ParameterVirtualMultiStateBetriebsart))
                        return true;
                    else if (SelectedParameter.GetType() == typeof(ParameterVirtualMultiStateWithConfirmation))
                        return true;
                    else if (SelectedParameter.GetType() == typeof(ParameterVirtualFloat))
                        return true;
                    else if (SelectedParameter.GetType() == typeof(ParameterBinary))
                        return true;
                    else if (SelectedParameter.GetType() == typeof(ParameterDataset))
                        return true;

                    else if (SelectedParameter.GetType() == typeof(ParameterTime)) 
                       return true;
                    else if (SelectedParameter.GetType() == typeof(ParameterDate)) 
                       return true;

                    else if (SelectedParameter.GetType() == typeof(ParameterIpAdr)) 
                       return true;

                    else if (SelectedParameter.GetType() == typeof(ParameterScheduleEdit))
                       return true;
                   else if (SelectedParameter.GetType() == typeof(ParameterScheduleZoneEdit))
                       return true;
                   else if (SelectedParameter.GetType() == typeof(ParameterScheduleShow))
                       return true;
                   else if (SelectedParameter.GetType() == typeof(ParameterScheduleZoneShow))
                       return true;
                   else if (SelectedParameter.GetType() == typeof(ParameterScheduleCopy))
                       return true;


                    //for Messages
                    else if (ViewStack.First().GetType() == typeof(MessageViewTypeViewModel))
                        return true;

                    else if (SelectedParameter.GetType() == typeof(ParameterCodeInput))
                        return true;
                    else if (SelectedParameter.GetType() == typeof(ParameterWlanSsidSelect))
                        return true;

                    /*
                     *  EnOcean Configuration
                     */
                    else if (SelectedParameter.GetType() == typeof(ParameterEnOceanDeviceEdit))
                        return true;
                    else if (SelectedParameter.GetType() == typeof(ParameterEnOceanAnlernmodus))
                    {
                        // In teach-in mode OK is shown on the EEP and name editors; on the
                        // teach-in screen itself the parameter decides through IsTeachInOkVisible.
                        if (ViewStack.First().GetType() == typeof(ParameterEnOceanEEpEditViewTypeViewModel))
                            return true;
                        else if (ViewStack.First().GetType() == typeof(ParameterEnOceanNameEditViewTypeViewModel))
                            return true;
                        else
                            return ((ParameterEnOceanAnlernmodus)SelectedParameter).IsTeachInOkVisible();
                    }

                    else
                        return false;
                }
                // With no selection, as on the home and connection screens, there is no OK.
                return false;
            }
            // The setter stores nothing. Given a value that differs from the computed one, it only
            // raises the change so bindings reread the getter.
            set
            {
                if(IsOkButtonVisible != value)
                    OnPropertyChanged("IsOkButtonVisible");
            }
        }


        /// <summary>
        /// Runs the store on a thread-pool task and returns at once, so callers go on popping
        /// screens while the device stores. The order is flash, a two-second wait, NVRam, another
        /// two-second wait, and then the indicator is cleared, so it shows for about four seconds
        /// plus the time of the two store calls. The this argument reaches the delegate as vm and
        /// is not read.
        /// </summary>
        public void StoreData()
        {
            Task.Factory.StartNew(delegate(object vm)
            {
                SubmitDoneVisibility = true;
                KwlModel.StoreParameterToFlash();
                Thread.Sleep(2000);

                KwlModel.StoreParameterToNVRam();
                Thread.Sleep(2000);
                SubmitDoneVisibility = false;


            }, this);
        }

        /// <summary>
        /// Built on first read and cached until the setter is given null. The list holds the
        /// visible non-group entries whose GroupId or BaseGroupId equals the selected GroupId, so a
        /// group never lists itself; the sub-groups are listed by ParameterGroupsParameter.
        /// IsElementVisible is read only while the list is built, so a change in visibility shows
        /// only after the cache is cleared. With no selection an empty list is cached and stays
        /// until it is cleared.
        /// </summary>
        public BindingList<ParameterBase> ChildrenOfSelectedParameter
        {
            get
            {
                if (_childrenOfSelectedParameter == null)
                {
                    _childrenOfSelectedParameter = new BindingList<ParameterBase>();

                    if (SelectedParameter != null)
                    {
                        // The selection's GroupId is matched against both GroupId and BaseGroupId
                        // of every entry, so entries that belong to the group by either id are
                        // listed.
                        foreach (ParameterBase par in
                            KwlModel.CompleteParameterList.Where(x => (x.GroupId == SelectedParameter.GroupId || x.BaseGroupId == SelectedParameter.GroupId)
                                                                     && (x.GetType() != typeof(ParameterGroup))
                                                                     && (x.GetType() != typeof(ParameterVirtualGroup))
                                                                     && (x.GetType() != typeof(ParameterGroupWithMsgAndAction))
                                                                     && (x.GetType() != typeof(ParameterGroupWithEnterMsgIfDisabled))
                                                                     && (x.GetType() != typeof(ParameterHomeLeftGroup))
                                                                     && (x.GetType() != typeof(ParameterHomeRightGroup))
                                                                     && !x.IsVirtualGroup))
                        {
                            if (par.IsElementVisible)
                                _childrenOfSelectedParameter.Add(par);

                        }
                    }

                }

                return _childrenOfSelectedParameter;
            }
            // Setting null is how callers force a rebuild. The raised change makes bound lists
            // reread the getter, which then rebuilds at once from the current selection.
            set
            {
                _childrenOfSelectedParameter = value;
                OnPropertyChanged("ChildrenOfSelectedParameter");
            }
        }

        /// <summary>
        /// Lists every entry with GroupId 0 in the model's order, with no type or visibility
        /// filter. It is built once and kept until it is set to null.
        /// </summary>
        public BindingList<ParameterBase> RootGroupsParameter
        {
            get
            {
                if (_rootGroupsParameter == null)
                {
                    _rootGroupsParameter = new BindingList<ParameterBase>();
                    foreach (ParameterBase par in
                        KwlModel.CompleteParameterList.Where(x => x.GroupId == 0))
                        _rootGroupsParameter.Add(par);
                }
                return _rootGroupsParameter;
            }
            set
            {
                _rootGroupsParameter = value;
                OnPropertyChanged("RootGroupsParameter");
            }
        }

        /// <summary>
        /// Entries with BaseGroupId 1, in the model's order and with no visibility filter, cached
        /// until set to null.
        /// </summary>
        public BindingList<ParameterBase> HomeLeftGroupsParameter
        {
            get
            {
                if (_homeLeftGroupsParameter == null)
                {
                    _homeLeftGroupsParameter = new BindingList<ParameterBase>();
                    foreach (ParameterBase par in KwlModel.CompleteParameterList.Where(x => x.BaseGroupId == 1))
                        _homeLeftGroupsParameter.Add(par);
                }
                return _homeLeftGroupsParameter;
            }
            set
            {
                _homeLeftGroupsParameter = value;
                OnPropertyChanged("HomeLeftGroupsParameter");
            }
        }

        /// <summary>
        /// Entries with BaseGroupId 2, cached like the left list.
        /// </summary>
        public BindingList<ParameterBase> HomeRightGroupsParameter
        {
            get
            {
                if (_homeRightGroupsParameter == null)
                {
                    _homeRightGroupsParameter = new BindingList<ParameterBase>();
                    foreach (ParameterBase par in KwlModel.CompleteParameterList.Where(x => x.BaseGroupId == 2))
                        _homeRightGroupsParameter.Add(par);
                }
                // Every read of this list also clears the sub-group cache through the setter,
                // which raises ParameterGroupsParameter, so that list is rebuilt for the current
                // selection each time this one is read.
                ParameterGroupsParameter = null;
                return _homeRightGroupsParameter;
            }
            set
            {
                _homeRightGroupsParameter = value;
                OnPropertyChanged("HomeRightGroupsParameter");
            }
        }

        /// <summary>
        /// Holds the visible sub-groups of the selected group: entries whose BaseGroupId equals its
        /// GroupId and that are group types or flagged IsVirtualGroup. Like the entry list, it is
        /// cached until a new selection or the setter is given null; with no selection an empty
        /// list is cached.
        /// </summary>
        public BindingList<ParameterBase> ParameterGroupsParameter
        {
            get
            {
                if (_parameterGroupsParameter == null)
                {
                    _parameterGroupsParameter = new BindingList<ParameterBase>();
                    if (SelectedParameter != null)
                    {
                        foreach (ParameterBase par in
                            KwlModel.CompleteParameterList.Where(x => x.BaseGroupId == SelectedParameter.GroupId 
                                                                    && (x.IsVirtualGroup 
                                                                    || x.GetType() == typeof(ParameterGroup) 
                                                                    || x.GetType() == typeof(ParameterVirtualGroup)
                                                                    || x.GetType() == typeof(ParameterGroupWithEnterMsgIfDisabled)
                                                                    || x.GetType() == typeof(ParameterGroupWithMsgAndAction))))
                        {
                            if (par.IsElementVisible)
                                _parameterGroupsParameter.Add(par);
                        }
                    }
                }
                return _parameterGroupsParameter;
            }
            set
            {
                _parameterGroupsParameter = value;
                OnPropertyChanged("ParameterGroupsParameter");
            }
        }

        /// <summary>
        /// The setter does not move the CollectionChanged handler to the new stack;
        /// DeviceConnectionLost writes the field and attaches the handler itself.
        /// </summary>
        public ObservableStack<ViewTypeViewModelBase> ViewStack
        {
            get { return _viewStack; }
            set
            {
                _viewStack = value;
                OnPropertyChanged("ViewStack");
            }
        }

        /// <summary>
        /// The top screen, used by the view to pick what to show. Peek needs at least one screen,
        /// and PopMenueStack always leaves one.
        /// </summary>
        public ViewModelBase SelectedView
        {
            get
            {
                return ViewStack.Peek();
            }
        }

        /// <summary>
        /// Shallow copy made by the SelectedParameter setter. Most Inherit branches write this
        /// copy, while the SSID, EnOcean and string branches write SelectedParameter. Setting it
        /// raises nothing, so CmdEditParameter raises EditParameter itself after an increment or
        /// decrement.
        /// </summary>
        public ParameterBase EditParameter { get; set; }
        #endregion
        #endregion
        
        #region Commands

        #region EditParameterCommand

        #region Local commands (from local buttons)
        // Commands /////////////////////////////////////////////////////

        public ICommand EditParameterCommand
        {
            // The can-execute delegate checks increment and decrement against the copy's limits,
            // so those buttons disable at the ends of the range.
            get
            {
                if (editParameterCommand == null)
                {
                    editParameterCommand = new RelayCommand(
                        param => CmdEditParameter(param), param => CanCmdEditParameter(param)
                        );
                }
                return editParameterCommand;
            }
        }
        /// <summary>
        /// The argument must not be null, since ToString is called on it. Inherit with an editable
        /// copy picks a branch by the copy's exact type, often also by ViewStack.First(), and most
        /// branches write to the device, start StoreData and pop. Inherit without an editable copy
        /// means a group is selected, and it steps through the group's message states.
        /// </summary>
        private void CmdEditParameter(object parameter)
        {
            String SParameter = parameter.ToString();

            /*
             * RelayCommand and Behavior for LocalValueEdit
             * RelayCommand is called ones after Behavior is called
             */
            if (SParameter.Equals("HasOkButtonVisibilityChanged"))
            {
                // Only raises the change; the chain below matches nothing for this argument.
                OnPropertyChanged("IsOkButtonVisible");
            }


            /*
             * Commands for Parameter of type ParameterString
             */
            if (SParameter.Equals("IncrementTempValue"))
            {
                // Changes only the edit copy. The device sees the new value when Inherit writes
                // it, and the change event makes bound editors reread EditParameter.
                EditableParameterBase Param = EditParameter as EditableParameterBase;

                if (Param != null)
                {
                    Param.ValueIncrement();
                    OnPropertyChanged("EditParameter");
                }
            }
            else if (SParameter.Equals("DecrementTempValue"))
            {
                EditableParameterBase Param = EditParameter as EditableParameterBase;

                if (Param != null)
                {
                    Param.ValueDecrement();
                    OnPropertyChanged("EditParameter");
                }
            }



            else if (SParameter.Equals("Inherit"))
            {
                /*
                 * Values where adapted to local EditParameter 
                 * 
                 * When the inherit is pressed the values are taken to selected parameter - device
                 */
                EditableParameterBase Param = EditParameter as EditableParameterBase;

                // Without an editable copy the else branch at the end handles group selections.
                if (Param != null)
                {
                    // The chosen key is put into the copy first so CheckEcoBeforeChange judges the
                    // new value. When it returns false the value is written at once. When it
                    // returns true a message is pushed first, and the next Inherit on that message
                    // decides what happens.
                    if (Param.GetType() == typeof(ParameterVirtualMultiStateBetriebsart))
                    {
                        Param.RawValue = SelectedValueString.Key;
                        if (((ParameterVirtualMultiStateBetriebsart)Param).CheckEcoBeforeChange())
                        {

                            // Second Inherit, on the message. With IstSommer true the value is
                            // written and stored and both the message and the edit screen are
                            // popped; otherwise only the message is popped and nothing is written.
                            if (ViewStack.First().GetType() == typeof(MessageViewTypeViewModel))
                            {
                                if (((ParameterVirtualMultiStateBetriebsart)Param).IstSommer)
                                {
                                    KwlModel.WriteParameterToDevice(Param);
                                    StoreData();
                                    // Two pops remove the message and then the editor. The
                                    // selection is then cleared even if a group screen is now on
                                    // top, and the buttons and IsElementVisible are raised.
                                    PopMenueStack();
                                    PopMenueStack();
                                    _selectedParameter = null;
                                    OnPropertyChanged("SelectedParameter");
                                    OnPropertyChanged("IsOkButtonVisible");
                                    OnPropertyChanged("IsBackButtonVisible");
                                    OnPropertyChanged("IsHomeButtonVisible");
                                    OnPropertyChanged("IsElementVisible");

                                    return;
                                }
                                else
                                {
                                    PopMenueStack();

                                    return;
                                }
                            }
                            else
                            {
                                // First Inherit, on the editor. With IstSommer true, raw values 5
                                // and 4 each get their own message text, and any other value
                                // leaves ActualMessage as it was. Without IstSommer a refusal text
                                // is shown, and Inherit on that message only pops it.
                                if (((ParameterVirtualMultiStateBetriebsart)Param).IstSommer)
                                {
                                    if (Param.RawValue == "5")
                                        ((ParameterVirtualMultiStateBetriebsart)SelectedParameter).ActualMessage = App.Instance.TryFindResource("EcoAbluftMeldung") as string;
                                    if (Param.RawValue == "4")
                                        ((ParameterVirtualMultiStateBetriebsart)SelectedParameter).ActualMessage = App.Instance.TryFindResource("LuftausgleichMeldung") as string;
                                    // The message shows SelectedParameter, not the copy, so the
                                    // ActualMessage set on the selection above is the text it
                                    // shows.
                                    ViewStack.Push(new MessageViewTypeViewModel { Parameter = SelectedParameter });
                                    OnPropertyChanged("IsOkButtonVisible");
                                    OnPropertyChanged("IsHomeButtonVisible");
                                }
                                else
                                {
                                    ((ParameterVirtualMultiStateBetriebsart)SelectedParameter).ActualMessage = App.Instance.TryFindResource("BetriebsartWinterNichtMoeglich") as string;
                                    ViewStack.Push(new MessageViewTypeViewModel { Parameter = SelectedParameter });
                                    OnPropertyChanged("IsOkButtonVisible");
                                    OnPropertyChanged("IsHomeButtonVisible");
                                }

                                return;
                            }



                        }
                        else
                        {
                            // No message is needed: the copy is written and stored, one screen is
                            // popped, and the selection is cleared.
                            KwlModel.WriteParameterToDevice(Param);
                            StoreData();
                            PopMenueStack();
                            _selectedParameter = null;
                            OnPropertyChanged("SelectedParameter");
                            OnPropertyChanged("IsOkButtonVisible");
                            OnPropertyChanged("IsBackButtonVisible");
                            OnPropertyChanged("IsHomeButtonVisible");
                        }


                    }
                    else if (Param.GetType() == typeof(ParameterWlanSsidSelect)
                             && ViewStack.First().GetType() == typeof(ParameterWlanSsidSelectViewTypeViewModel))
                    {
                        ((ParameterWlanSsidSelect)SelectedParameter).ParameterCommand = "UseSelectedSSid";
                        // The selection itself carries the choice from the SSID screen and is
                        // written with the command string. This branch applies only while that
                        // screen's model is ViewStack.First(); otherwise a ParameterWlanSsidSelect
                        // falls through to the generic write at the end.
                        KwlModel.WriteParameterToDevice((ParameterWlanSsidSelect)SelectedParameter);
                        PopMenueStack();
                        StoreData();
                        OnPropertyChanged("IsOkButtonVisible");

                    }

                    else if (Param.GetType() == typeof(ParameterEnOceanDeviceEdit)
                             && ViewStack.First().GetType() == typeof(ParameterEnOceanNameEditViewTypeViewModel))
                    {
                        ((ParameterEnOceanDeviceEdit)SelectedParameter).ParameterCommand = "SubmitSensorName";
                        // Like the SSID branch, the selection is written with a command string and
                        // the name editor is popped; on any other screen the type falls through to
                        // the generic write.
                        KwlModel.WriteParameterToDevice((ParameterEnOceanDeviceEdit)SelectedParameter);
                        PopMenueStack();
                        StoreData();
                        OnPropertyChanged("IsOkButtonVisible");

                    }
                    else if (Param.GetType() == typeof(ParameterEnOceanAnlernmodus))
                    {
                        // Teach-in mode sends one of three commands depending on the top screen.
                        // The EEP and name editors only pop back to the teach-in screen without
                        // StoreData, while on the teach-in screen itself the device data are
                        // saved, stored and the screen is left.
                        if (ViewStack.First().GetType() == typeof(ParameterEnOceanEEpEditViewTypeViewModel))
                        {
                            ((ParameterEnOceanAnlernmodus)SelectedParameter).ParameterCommand = "SubmitEEpData";
                            KwlModel.WriteParameterToDevice((ParameterEnOceanAnlernmodus)SelectedParameter);
                            PopMenueStack();
                            OnPropertyChanged("IsOkButtonVisible");
                        }
                        else if (ViewStack.First().GetType() == typeof(ParameterEnOceanNameEditViewTypeViewModel))
                        {
                            ((ParameterEnOceanAnlernmodus)SelectedParameter).ParameterCommand = "SubmitSensorName";
                            KwlModel.WriteParameterToDevice((ParameterEnOceanAnlernmodus)SelectedParameter);
                            PopMenueStack();
                            OnPropertyChanged("IsOkButtonVisible");
                        }
                        else
                        {
                            ((ParameterEnOceanAnlernmodus)SelectedParameter).ParameterCommand = "SaveDeviceData";
                            KwlModel.WriteParameterToDevice((ParameterEnOceanAnlernmodus)SelectedParameter);
                            StoreData();
                            PopMenueStack();
                            OnPropertyChanged("IsOkButtonVisible");
                        }
                    }


                    else if (Param.GetType() == typeof(ParameterScheduleEdit))
                    {
                        //Params for ZP-Edit states
                        if (((ParameterScheduleEdit)Param).ViewState == ZpViewState_e.ZP_VIEW_STATE_DAY_SELECTION)
                        {
                            // SelectedZp gets deep clones of the day program and the chosen days,
                            // so segment edits do not touch the parameter's own data before it is
                            // written. Both the copy and the selection move to EDIT_VALUES,
                            // because the SelectedParameter setter keeps the old copy outside day
                            // selection.
                            SelectedZp.Tag = ((ParameterScheduleEdit)Param).ZeitprogrammAktuellerTag.DeepClone();
                            SelectedZp.AuswahlTage = ((ParameterScheduleEdit)Param).AuswahlTageBoolean.DeepClone();
                            SelectedZp.FillVentStepSelectionWithoutZone();
                            ((ParameterScheduleEdit)Param).IsZonenbetrieb = false;
                            ((ParameterScheduleEdit)Param).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;
                            ((ParameterScheduleEdit)SelectedParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;

                            ViewStack.Push(new ParameterZpEditViewTypeViewModel { Parameter = SelectedParameter });
                        }
                        else if (((ParameterScheduleEdit)Param).ViewState == ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES)
                        {
                            ((ParameterScheduleEdit)Param).ViewState = ZpViewState_e.ZP_VIEW_STATE_SHOW_PLOT;
                            ((ParameterScheduleEdit)SelectedParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_SHOW_PLOT;
                            ((ParameterScheduleEdit)SelectedParameter).CreateGraphDataFromSchedule(SelectedZp.Tag);
                            // The graph is built from the edited day in SelectedZp, not from the
                            // device's values.
                            ViewStack.Push(new ParameterZpShowViewTypeViewModel { Parameter = SelectedParameter });
                        }
                        else if (((ParameterScheduleEdit)Param).ViewState == ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE)
                        {
                            // The element type chosen by the segment button decides whether
                            // SetzeZeitImZeitprogramm (StartZeit and EndZeit types) or
                            // SetzeLuftstufeImZeitprogramm runs; any other type changes nothing
                            // but still pops back. Only the copy returns to EDIT_VALUES, because
                            // only the copy was set to EDIT_SINGLE_VALUE.
                            switch (SelectedZp.SelectedElementType)
                            {
                                case ZpSelectedElementType.StartZeitSeg1:
                                case ZpSelectedElementType.StartZeitSeg2:
                                case ZpSelectedElementType.StartZeitSeg3:
                                case ZpSelectedElementType.StartZeitSeg4:
                                case ZpSelectedElementType.EndZeitSeg1:
                                case ZpSelectedElementType.EndZeitSeg2:
                                case ZpSelectedElementType.EndZeitSeg3:
                                case ZpSelectedElementType.EndZeitSeg4:
                                    SelectedZp.SetzeZeitImZeitprogramm();
                                    break;
                                case ZpSelectedElementType.LuftstufeSeg1:
                                case ZpSelectedElementType.LuftstufeSeg2:
                                case ZpSelectedElementType.LuftstufeSeg3:
                                case ZpSelectedElementType.LuftstufeSeg4:
                                    SelectedZp.SetzeLuftstufeImZeitprogramm();
                                    break;
                            }

                            PopMenueStack();
                            ((ParameterScheduleEdit)Param).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;
                        }
                        else if (((ParameterScheduleEdit)Param).ViewState == ZpViewState_e.ZP_VIEW_STATE_SHOW_PLOT)
                        {
                            ((ParameterScheduleEdit)Param).StoreZp = SelectedZp;
                            // SelectedZp is attached as StoreZp and the copy is written. Screens
                            // are then popped until the top's parameter is not a
                            // ParameterScheduleEdit, clearing each schedule selection on the way.
                            // With group, day selection, value and plot screens above home, three
                            // pops land on the group.
                            KwlModel.WriteParameterToDevice(Param);

                            SelectedParameter = null;
                            do
                            {
                                PopMenueStack();
                                SelectedParameter = ViewStack.Peek().Parameter;

                                if (SelectedParameter.GetType() == typeof(ParameterScheduleEdit))
                                    ((ParameterScheduleEdit)SelectedParameter).ClearSelection();
                            }
                            while (SelectedParameter.GetType() == typeof(ParameterScheduleEdit));
                        }

                    }


                    else if (Param.GetType() == typeof(ParameterString))
                    {
                        // The string editor changes the selection's SelectedValue, which
                        // ChangeView seeded from Value, so the selection rather than the copy is
                        // written.
                        KwlModel.WriteParameterToDevice((ParameterString)SelectedParameter);
                        PopMenueStack();
                        StoreData();
                        OnPropertyChanged("IsOkButtonVisible");
                    }
                    else if (Param.GetType() == typeof(ParameterScheduleZoneEdit))
                    {
                        //Params for ZP-Edit states
                        if (((ParameterScheduleZoneEdit)Param).ViewState == ZpViewState_e.ZP_VIEW_STATE_DAY_SELECTION)
                        {
                            // Same flow as ParameterScheduleEdit, but the step choice is filled by
                            // FillVentStepSelectionWithZone and IsZonenbetrieb is set true.
                            SelectedZp.Tag = ((ParameterScheduleZoneEdit)Param).ZeitprogrammAktuellerTag.DeepClone();
                            SelectedZp.AuswahlTage = ((ParameterScheduleZoneEdit)Param).AuswahlTageBoolean.DeepClone();
                            SelectedZp.FillVentStepSelectionWithZone();
                            ((ParameterScheduleZoneEdit)Param).IsZonenbetrieb = true;
                            ((ParameterScheduleZoneEdit)SelectedParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;
                            ((ParameterScheduleZoneEdit)Param).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;

                            ViewStack.Push(new ParameterZpEditViewTypeViewModel { Parameter = SelectedParameter });
                        }
                        else if (((ParameterScheduleZoneEdit)Param).ViewState == ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES)
                        {
                            ((ParameterScheduleZoneEdit)SelectedParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_SHOW_PLOT;
                            ((ParameterScheduleZoneEdit)Param).ViewState = ZpViewState_e.ZP_VIEW_STATE_SHOW_PLOT;
                            ((ParameterScheduleZoneEdit)SelectedParameter).CreateGraphDataFromSchedule(SelectedZp.Tag);
                            ViewStack.Push(new ParameterZpShowViewTypeViewModel { Parameter = SelectedParameter });
                        }
                        else if (((ParameterScheduleZoneEdit)Param).ViewState == ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE)
                        {
                            // The same element dispatch as for ParameterScheduleEdit.
                            switch (SelectedZp.SelectedElementType)
                            {
                                case ZpSelectedElementType.StartZeitSeg1:
                                case ZpSelectedElementType.StartZeitSeg2:
                                case ZpSelectedElementType.StartZeitSeg3:
                                case ZpSelectedElementType.StartZeitSeg4:
                                case ZpSelectedElementType.EndZeitSeg1:
                                case ZpSelectedElementType.EndZeitSeg2:
                                case ZpSelectedElementType.EndZeitSeg3:
                                case ZpSelectedElementType.EndZeitSeg4:
                                    SelectedZp.SetzeZeitImZeitprogramm();
                                    break;
                                case ZpSelectedElementType.LuftstufeSeg1:
                                case ZpSelectedElementType.LuftstufeSeg2:
                                case ZpSelectedElementType.LuftstufeSeg3:
                                case ZpSelectedElementType.LuftstufeSeg4:
                                    SelectedZp.SetzeLuftstufeImZeitprogramm();
                                    break;
                            }

                            PopMenueStack();
                            ((ParameterScheduleZoneEdit)Param).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;
                        }
                        else if (((ParameterScheduleZoneEdit)Param).ViewState == ZpViewState_e.ZP_VIEW_STATE_SHOW_PLOT)
                        {
                            ((ParameterScheduleZoneEdit)Param).StoreZp = SelectedZp;
                            // Same write and pop loop as ParameterScheduleEdit, stopping at the
                            // first top whose parameter is not a ParameterScheduleZoneEdit.
                            KwlModel.WriteParameterToDevice(Param);

                            SelectedParameter = null;
                            do
                            {
                                PopMenueStack();
                                SelectedParameter = ViewStack.Peek().Parameter;

                                if (SelectedParameter.GetType() == typeof(ParameterScheduleZoneEdit))
                                    ((ParameterScheduleZoneEdit)SelectedParameter).ClearSelection();
                            }
                            while (SelectedParameter.GetType() == typeof(ParameterScheduleZoneEdit));
                        }
                    }
                    else if (Param.GetType() == typeof(ParameterScheduleShow))
                    {
                        // The show type is cast to ParameterScheduleEdit for these members. From
                        // day selection it goes straight to the plot with no value editing and no
                        // write. Any later Inherit pops until the top's parameter is not a
                        // ParameterScheduleShow.
                        if (((ParameterScheduleEdit)Param).ViewState == ZpViewState_e.ZP_VIEW_STATE_DAY_SELECTION)
                        {
                            SelectedZp.Tag = ((ParameterScheduleEdit)Param).ZeitprogrammAktuellerTag.DeepClone();
                            SelectedZp.AuswahlTage = ((ParameterScheduleEdit)Param).AuswahlTageBoolean.DeepClone();
                            SelectedZp.FillVentStepSelectionWithoutZone();
                            ((ParameterScheduleShow)Param).IsZonenbetrieb = false;
                            ((ParameterScheduleEdit)Param).ViewState = ZpViewState_e.ZP_VIEW_STATE_SHOW_PLOT;
                            ((ParameterScheduleEdit)SelectedParameter).CreateGraphDataFromSchedule(SelectedZp.Tag);
                            ViewStack.Push(new ParameterZpShowViewTypeViewModel { Parameter = SelectedParameter });
                        }
                        else
                        {
                            SelectedParameter = null;
                            do
                            {
                                PopMenueStack();
                                SelectedParameter = ViewStack.Peek().Parameter;

                            }
                            while (SelectedParameter.GetType() == typeof(ParameterScheduleShow));
                        }
                    }
                    else if (Param.GetType() == typeof(ParameterScheduleZoneShow))
                    {
                        // The zone variant of the show flow: FillVentStepSelectionWithZone is used
                        // and IsZonenbetrieb is set true.
                        if (((ParameterScheduleEdit)Param).ViewState == ZpViewState_e.ZP_VIEW_STATE_DAY_SELECTION)
                        {
                            SelectedZp.Tag = ((ParameterScheduleEdit)Param).ZeitprogrammAktuellerTag.DeepClone();
                            SelectedZp.AuswahlTage = ((ParameterScheduleEdit)Param).AuswahlTageBoolean.DeepClone();
                            SelectedZp.FillVentStepSelectionWithZone();
                            ((ParameterScheduleZoneShow)Param).IsZonenbetrieb = true;
                            ((ParameterScheduleEdit)Param).ViewState = ZpViewState_e.ZP_VIEW_STATE_SHOW_PLOT;
                            ((ParameterScheduleEdit)SelectedParameter).CreateGraphDataFromSchedule(SelectedZp.Tag);
                            ViewStack.Push(new ParameterZpShowViewTypeViewModel { Parameter = SelectedParameter });
                        }
                        else
                        {
                            SelectedParameter = null;
                            do
                            {
                                PopMenueStack();
                                SelectedParameter = ViewStack.Peek().Parameter;

                            }
                            while (SelectedParameter.GetType() == typeof(ParameterScheduleZoneShow));
                        }
                    }

                    else if (Param.GetType() == typeof(ParameterScheduleCopy))
                    {
                        // The first Inherit takes the source day and days into SelectedZp and
                        // moves to target selection. The second takes the target days, writes the
                        // copy with SelectedZp as StoreZp, and pops until the top's parameter is
                        // not a ParameterScheduleCopy.
                        if (((ParameterScheduleCopy)Param).ViewState == ZpViewState_e.ZP_VIEW_STATE_SOURCE_DAY_SELECTION)
                        {
                            SelectedZp.Tag = ((ParameterScheduleCopy)Param).ZeitprogrammAktuellerTag.DeepClone();
                            SelectedZp.AuswahlTage = ((ParameterScheduleCopy)Param).AuswahlTageBoolean.DeepClone();
                            ((ParameterScheduleCopy)Param).ViewState = ZpViewState_e.ZP_VIEW_STATE_TARGET_DAY_SELECTION;
                            ViewStack.Push(new ParameterZpCopyDaySelectionViewTypeViewModel { Parameter = SelectedParameter });
                        }
                        else
                        {
                            SelectedZp.AuswahlTargetTage = ((ParameterScheduleCopy)Param).AuswahlZielTageBoolean.DeepClone();
                            ((ParameterScheduleCopy)Param).StoreZp = SelectedZp;

                            KwlModel.WriteParameterToDevice(Param);

                            SelectedParameter = null;
                            do
                            {
                                PopMenueStack();
                                SelectedParameter = ViewStack.Peek().Parameter;
                            }
                            while (SelectedParameter.GetType() == typeof(ParameterScheduleCopy));
                        }
                    }

                    /*
                     * End Params for ZP
                     */

                    else if (Param.GetType() == typeof(ParameterMultiStateWithEnterMsg)
                             && ViewStack.First().GetType() == typeof(MessageViewTypeViewModel))
                    {
                        // Inherit on the enter message of a multi-state replaces the message with
                        // the editor, seeded with the current state, and writes nothing. Pop is
                        // called directly so the selection stays unchanged.
                        ViewStack.Pop();
                        SelectedValueString = ((ParameterMultiStateWithEnterMsg)SelectedParameter).ActualState();
                        ViewStack.Push(new ParameterMultiStateEditViewTypeViewModel { Parameter = SelectedParameter });
                        OnPropertyChanged("IsBackButtonVisible");
                    }
                    else if (Param.GetType() == typeof(ParameterInbetriebnahmeAbschluss))
                    {
                        // A step wizard driven by the copy's ViewState. Below 5, each Inherit
                        // moves one step on and stores the defaults of Projekt, Planer,
                        // Installateur and Kunde, so from 4 it goes to 5. At 5 or above the notes
                        // are saved, the document is created from the copy, and the wizard is
                        // closed.
                        if ((int)((ParameterInbetriebnahmeAbschluss)Param).ViewState < 5)
                        {
                            ((ParameterInbetriebnahmeAbschluss)Param).ViewState += 1;
                            ((ParameterInbetriebnahmeAbschluss)Param).Projekt.StoreDefaultValue();
                            ((ParameterInbetriebnahmeAbschluss)Param).Planer.StoreDefaultValue();
                            ((ParameterInbetriebnahmeAbschluss)Param).Installateur.StoreDefaultValue();
                            ((ParameterInbetriebnahmeAbschluss)Param).Kunde.StoreDefaultValue();
                        }
                        else
                        {
                            // The settings are saved before the document is created, so the notes
                            // are kept even if CreateInstallationDokument throws.
                            Properties.Settings.Default.NotizenIBS = ((ParameterInbetriebnahmeAbschluss)Param).Notizen;
                            Properties.Settings.Default.Save();
                            KwlModel.CreateInstallationDokument(Param);

                            PopMenueStack();
                            OnPropertyChanged("IsOkButtonVisible");
                        }
                    }
                    else if (Param.GetType() == typeof(ParameterVirtualMultiStateWithConfirmation))
                    {
                        // On the editor, key "0" just closes it without writing, and any other key
                        // pushes a confirmation message. Inherit on that message pops it, puts the
                        // chosen key into the copy, writes, stores and leaves the editor.
                        if (ViewStack.First().GetType() == typeof(MessageViewTypeViewModel))
                        {
                            ViewStack.Pop();
                            Param.RawValue = SelectedValueString.Key;
                            OnPropertyChanged("IsBackButtonVisible");
                            KwlModel.WriteParameterToDevice(Param);
                            StoreData();
                            PopMenueStack();
                            OnPropertyChanged("IsOkButtonVisible");
                        }
                        else
                        {
                            // SelectedValueString must be set here; ChangeView seeds it when the
                            // editor opens.
                            if (SelectedValueString.Key == "0")
                            {
                                PopMenueStack();

                                OnPropertyChanged("IsOkButtonVisible");
                                OnPropertyChanged("IsHomeButtonVisible");
                            }
                            else
                            {
                                ViewStack.Push(new MessageViewTypeViewModel { Parameter = SelectedParameter });
                                OnPropertyChanged("IsOkButtonVisible");
                                OnPropertyChanged("IsHomeButtonVisible");
                            }

                        }

                    }
                    else
                    {
                        // The multi-state and dataset types take the chosen key as their raw
                        // value; any other type is written as the editor left the copy.
                        if (Param.GetType() == typeof(ParameterMultiState))
                            Param.RawValue = SelectedValueString.Key;
                        if (Param.GetType() == typeof(ParameterMultiStateWithEnterMsg))
                            Param.RawValue = SelectedValueString.Key;
                        if (Param.GetType() == typeof(ParameterVirtualMultiState))
                            Param.RawValue = SelectedValueString.Key;
                        if (Param.GetType() == typeof(ParameterDataset))
                            Param.RawValue = SelectedValueString.Key;
                        if (Param.GetType() == typeof(ParameterCodeInput))
                        {
                            // After a code is written, all screens above the bottom one are popped
                            // and both child caches are cleared, so the lists are rebuilt after
                            // the write.
                            KwlModel.WriteParameterToDevice(Param);
                            StoreData();

                            // PopMenueStack stops at one screen, so this loop ends with only the
                            // bottom screen left.
                            while (ViewStack.Count > 1)
                            {
                                PopMenueStack();
                            }
                            ChildrenOfSelectedParameter = null;
                            ParameterGroupsParameter = null;
                            OnPropertyChanged("IsBackButtonVisible");
                            OnPropertyChanged("IsHomeButtonVisible");
                        }
                        else
                        {
                            // The generic path writes the copy, starts StoreData and goes back one
                            // screen.
                            KwlModel.WriteParameterToDevice(Param);
                            StoreData();

                            PopMenueStack();
                            OnPropertyChanged("IsOkButtonVisible");
                        }
                    }
                }
                else
                {
                    /*
                     * If the group has a parameter with Msg if disabled enter
                     */
                    if (SelectedParameter.GetType() == typeof(ParameterGroupWithEnterMsgIfDisabled))
                    {
                        // The top screen is swapped for the group's own screen with Pop and Push,
                        // so the selection stays as it is.
                        ViewStack.Pop();
                        ViewStack.Push(new ParameterGroupWithEnterMsgIfDisabledViewTypeViewModel { Parameter = SelectedParameter });
                        OnPropertyChanged("IsOkButtonVisible");
                    }

                    /*
                     * if the group has to show a message
                     */
                    else if (SelectedParameter.GetType() == typeof(ParameterGroupWithMsgAndAction))
                    {
                        // Inherit on the enter message moves into the group and runs its enter
                        // action. Inherit on a leave message runs the leave action and leaves the
                        // group. In GroupEntered nothing happens.
                        if (ParameterToExitFirst != null)
                        {
                            //Make steps down
                            if (ParameterToExitFirst.GetType() == typeof(ParameterGroupWithMsgAndAction))
                            {
                                switch (((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState)
                                {
                                    case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_GroupEntered:
                                        break;

                                    case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnEnter:
                                        // The message is swapped for the group screen, so a later
                                        // Back pops straight back to the parent screen.
                                        ViewStack.Pop();
                                        ((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState = ParameterGroupWithMsgAndAction.ViewState_e.ViewState_GroupEntered;
                                        ViewStack.Push(new ParameterGroupWithMsgAndActionViewTypeViewModel { Parameter = SelectedParameter });
                                        OnPropertyChanged("IsOkButtonVisible");

                                        //if Group has OnEnter action ... make it
                                        if (SelectedParameter is ParameterGroupWithMsgAndAction)
                                        {
                                            // The action is sent as a new ParameterFloat built
                                            // from the group's ParaId, SubId and Value strings.
                                            // Both ids must parse as ushort; if either fails, as
                                            // "70000" or an empty string would, nothing is
                                            // written. Value is passed as RawValue unparsed.
                                            ParameterFloat OnEnterParam = new ParameterFloat();

                                            ushort tempUshort;
                                            bool isParseSuccessfull = true;
                                            isParseSuccessfull &= ushort.TryParse(((ParameterGroupWithMsgAndAction)SelectedParameter).ActionOnEnter.ParaId, out tempUshort);
                                            OnEnterParam.ParaId = tempUshort;
                                            isParseSuccessfull &= ushort.TryParse(((ParameterGroupWithMsgAndAction)SelectedParameter).ActionOnEnter.SubId, out tempUshort);
                                            OnEnterParam.SubId = tempUshort;
                                            OnEnterParam.RawValue = ((ParameterGroupWithMsgAndAction)SelectedParameter).ActionOnEnter.Value;

                                            if (isParseSuccessfull)
                                                KwlModel.WriteParameterToDevice(OnEnterParam);
                                        }
                                        break;

                                    case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveBack:
                                    case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveHome:
                                        // The leave message is popped first, then the leave action
                                        // is sent just as the enter action is.
                                        ViewStack.Pop();


                                        //if Group has OnLeave action ... make it
                                        if (ParameterToExitFirst is ParameterGroupWithMsgAndAction)
                                        {
                                            ParameterFloat OnLeaveParam = new ParameterFloat();

                                            ushort tempUshort;
                                            bool isParseSuccessfull = true;
                                            isParseSuccessfull &= ushort.TryParse(((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ActionOnLeave.ParaId, out tempUshort);
                                            OnLeaveParam.ParaId = tempUshort;
                                            isParseSuccessfull &= ushort.TryParse(((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ActionOnLeave.SubId, out tempUshort);
                                            OnLeaveParam.SubId = tempUshort;
                                            OnLeaveParam.RawValue = ((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ActionOnLeave.Value;

                                            if (isParseSuccessfull)
                                                KwlModel.WriteParameterToDevice(OnLeaveParam);
                                        }

                                        // For Back, a second direct Pop removes the group screen,
                                        // and the selection is taken from the new top. On the
                                        // bottom screen the field is cleared directly, since the
                                        // setter ignores null.
                                        if (((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState == ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveBack)
                                        {
                                            ViewStack.Pop();
                                            SelectedParameter = ViewStack.Peek().Parameter;
                                            ChildrenOfSelectedParameter = null;
                                            if (ViewStack.Count == 1)
                                            {
                                                _selectedParameter = null;
                                                OnPropertyChanged("SelectedParameter");
                                            }

                                        }
                                        // For Home, every screen above the bottom one is popped
                                        // and both caches are cleared.
                                        if (((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState == ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveHome)
                                        {
                                            while (ViewStack.Count > 1)
                                            {
                                                PopMenueStack();
                                            }
                                            ChildrenOfSelectedParameter = null;
                                            ParameterGroupsParameter = null;
                                        }

                                        OnPropertyChanged("IsBackButtonVisible");
                                        OnPropertyChanged("IsHomeButtonVisible");
                                        // Clearing it ends the group's hold on Back, Home and
                                        // Inherit.
                                        ParameterToExitFirst = null;
                                        break;
                                }
                            }
                        }
                    }

                }

            }

        }

        /// <summary>
        /// Only increment and decrement can be disabled, through the copy's CanIncrement and
        /// CanDecrement; without an editable copy they are off. Every other argument is enabled.
        /// </summary>
        private bool CanCmdEditParameter(object parameter)
        {
            String SParameter = parameter.ToString();

            /*
             * Commands for Parameter of type ParameterString
             */
            if (SParameter.Equals("IncrementTempValue"))
            {
                EditableParameterBase Param = this.EditParameter as EditableParameterBase;

                if (Param != null)
                {
                    return Param.CanIncrement();
                }
                return false;
            }
            else if (SParameter.Equals("DecrementTempValue"))
            {
                EditableParameterBase Param = this.EditParameter as EditableParameterBase;

                if (Param != null)
                {
                    return Param.CanDecrement();
                }
                return false;
            }
            else
                return true;
        }

        #endregion

        #region Change view commands

        public ICommand ChangeViewCommand
        {
            get
            {
                if (changeViewCommand == null)
                {
                    changeViewCommand = new RelayCommand(
                        param => ChangeView(param), param => CanChangeView(param)
                        );
                }
                return changeViewCommand;
            }
        }
        /// <summary>
        /// The argument must not be null. EditableParam is taken from the copy once, before any
        /// branch, so the Back checks see the copy of the selection as it was when the command
        /// started.
        /// </summary>
        private void ChangeView(object parameter)
        {
            String SParameter = parameter.ToString();

            EditableParameterBase EditableParam = this.EditParameter as EditableParameterBase;

            #region EnOceanTab

            // The argument string itself is sent as ParameterCommand on the selection, and only
            // while a ParameterEnOceanAnlernmodus is selected; the stack stays as it is.
            if (SParameter.Equals("SwitchLearnMode") || SParameter.Equals("DropLastReceivedData"))
            {
                if(SelectedParameter.GetType() == typeof(ParameterEnOceanAnlernmodus))
                {
                    ((ParameterEnOceanAnlernmodus)SelectedParameter).ParameterCommand = SParameter;
                    KwlModel.WriteParameterToDevice((ParameterEnOceanAnlernmodus)SelectedParameter);
                    OnPropertyChanged("IsOkButtonVisible");
                }

            }

            else
            {
                // DeleteDevice casts without a type check, so it needs a
                // ParameterEnOceanDeviceEdit selection; the delete is written, the screen popped
                // and the data stored.
                if (SParameter.Equals("DeleteDevice"))
                {
                    ((ParameterEnOceanDeviceEdit)SelectedParameter).ParameterCommand = SParameter;
                    KwlModel.WriteParameterToDevice((ParameterEnOceanDeviceEdit)SelectedParameter);
                    PopMenueStack();
                    StoreData();
                    OnPropertyChanged("IsOkButtonVisible");
                }
                if (SParameter.Equals("StartManualEEp"))
                {
                    // Opens the manual EEP editor above the teach-in screen; Inherit on it sends
                    // SubmitEEpData and pops back.
                    ViewStack.Push(new ParameterEnOceanEEpEditViewTypeViewModel { Parameter = SelectedParameter });
                    OnPropertyChanged("IsOkButtonVisible");
                }
                if (SParameter.Equals("ChangeName"))
                {
                    // Opens the name editor; Inherit on it sends SubmitSensorName.
                    ViewStack.Push(new ParameterEnOceanNameEditViewTypeViewModel { Parameter = SelectedParameter });
                    OnPropertyChanged("IsOkButtonVisible");
                }
            #endregion

                else if (SParameter.Equals("CheckIfOkButtonVisible"))
                    {
                        // Lets a screen ask for the OK button to be re-evaluated without changing
                        // anything else.
                        OnPropertyChanged("IsOkButtonVisible");
                    }

                    else if (SParameter.Equals("Edit"))
                    {
                        // Edit pushes the screen that matches the selection's exact type, and an
                        // unmatched type pushes nothing. The entry cache is cleared after any
                        // selection, and the Back and Home buttons are raised even with no
                        // selection.
                        if (SelectedParameter != null)
                        {
                            if(SelectedParameter.GetType() == typeof(ReadOnlyParameterEnOceanDeviceStatus))
                                ViewStack.Push(new ReadOnlyParameterEnOceanDeviceStatusViewTypeViewModel { Parameter = SelectedParameter });

                            else if (SelectedParameter.GetType() == typeof(ParameterInbetriebnahmeAbschluss))
                            {
                                ((ParameterInbetriebnahmeAbschluss)SelectedParameter).ViewState = InbetriebnahmeViewState.InbetriebnahmeViewState_Auswahl;
                                // The completion wizard always starts again at the selection step
                                // when it is opened.
                                ViewStack.Push(new ParameterInbetriebnahmeAbschlussViewTypeViewModel { Parameter = SelectedParameter });
                            }

                            else if (SelectedParameter.GetType() == typeof(ParameterEnOceanAnlernmodus))
                                ViewStack.Push(new ParameterEnOceanAnlernmodusViewTypeViewModel { Parameter = SelectedParameter });

                            else if (SelectedParameter.GetType() == typeof(ParameterEnOceanDeviceEdit))
                                ViewStack.Push(new ParameterEnOceanDeviceEditViewTypeViewModel { Parameter = SelectedParameter });


                            else if (SelectedParameter.GetType() == typeof(ParameterWlanSsidSelect))
                                ViewStack.Push(new ParameterWlanSsidSelectViewTypeViewModel { Parameter = SelectedParameter });

                            else if (SelectedParameter.GetType() == typeof(ParameterCodeInput))
                                ViewStack.Push(new ParameterCodeInputViewTypeViewModel { Parameter = SelectedParameter });


                            else if (SelectedParameter.GetType() == typeof(ParameterHomeLeftGroup))
                                ViewStack.Push(new ParameterGroupViewTypeViewModel { Parameter = SelectedParameter });

                            else if (SelectedParameter.GetType() == typeof(ParameterHomeRightGroup))
                                ViewStack.Push(new ParameterGroupViewTypeViewModel { Parameter = SelectedParameter });


                            else if (SelectedParameter.GetType() == typeof(ParameterGroup))
                                ViewStack.Push(new ParameterViewTypeViewModel { Parameter = SelectedParameter });

                            else if (SelectedParameter.GetType() == typeof(ParameterVirtualGroup))
                                ViewStack.Push(new ParameterViewTypeViewModel { Parameter = SelectedParameter });

                            else if (SelectedParameter.GetType() == typeof(ParameterGroupWithEnterMsgIfDisabled))
                            {

                                // A group whose IsElementEnabledStyle is false shows a message
                                // instead of its screen; Inherit on that message swaps in the
                                // group screen.
                                if (SelectedParameter.IsElementEnabledStyle)
                                    ViewStack.Push(new ParameterGroupWithEnterMsgIfDisabledViewTypeViewModel { Parameter = SelectedParameter });
                                //No option for enter need a message
                                else
                                {
                                    ViewStack.Push(new MessageViewTypeViewModel { Parameter = SelectedParameter });
                                    OnPropertyChanged("IsOkButtonVisible");
                                    OnPropertyChanged("IsHomeButtonVisible");
                                }
                            }
                            else if (SelectedParameter.GetType() == typeof(ParameterMultiStateWithEnterMsg))
                            {
                                // ShowMessage decides whether a message comes first. If it does,
                                // the editor is opened later by Inherit on the message, which also
                                // seeds the state.
                                if (((ParameterMultiStateWithEnterMsg)SelectedParameter).ShowMessage())
                                {
                                    ViewStack.Push(new MessageViewTypeViewModel { Parameter = SelectedParameter });
                                    OnPropertyChanged("IsOkButtonVisible");
                                    OnPropertyChanged("IsHomeButtonVisible");
                                }
                                else
                                {
                                    SelectedValueString = ((ParameterMultiState)SelectedParameter).ActualState();
                                    ViewStack.Push(new ParameterMultiStateEditViewTypeViewModel { Parameter = SelectedParameter });
                                }
                            }
                            else if (SelectedParameter.GetType() == typeof(ParameterSingleError))
                            {
                                ViewStack.Push(new ParameterSingleErrorViewTypeViewModel { Parameter = SelectedParameter });
                            }
                            else if (SelectedParameter.GetType() == typeof(ParameterGroupWithMsgAndAction))
                            {
                                ((ParameterGroupWithMsgAndAction)SelectedParameter).ViewState = ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnEnter;
                                // The group is remembered and its enter message is shown. The
                                // group screen and the enter action follow only after Inherit on
                                // that message.
                                ParameterToExitFirst = SelectedParameter;
                                ViewStack.Push(new MessageViewTypeViewModel { Parameter = SelectedParameter });
                                OnPropertyChanged("IsOkButtonVisible");
                                OnPropertyChanged("IsHomeButtonVisible");
                            }
                            else if ((SelectedParameter.GetType() == typeof(ReadOnlyParameterVirtual)) && (SelectedParameter.IsVirtualGroup))
                                ViewStack.Push(new ParameterViewTypeViewModel { Parameter = SelectedParameter });
                            else if (SelectedParameter.GetType() == typeof(ParameterFloat))
                                ViewStack.Push(new ParameterStringValueEditViewTypeViewModel { Parameter = SelectedParameter });
                            else if (SelectedParameter.GetType() == typeof(ParameterVirtualFloat))
                                ViewStack.Push(new ParameterEditViewTypeViewModel { Parameter = SelectedParameter });
                            else if (SelectedParameter.GetType() == typeof(ParameterFloatWithMinMaxDependency))
                                ViewStack.Push(new ParameterStringValueEditViewTypeViewModel { Parameter = SelectedParameter });
                            else if (SelectedParameter.GetType() == typeof(ParameterBinary))
                                ViewStack.Push(new ParameterEditViewTypeViewModel { Parameter = SelectedParameter });
                            else if (SelectedParameter.GetType() == typeof(ParameterScheduleEdit))
                                ViewStack.Push(new ParameterZpDaySelectionViewTypeViewModel { Parameter = SelectedParameter });
                            else if (SelectedParameter.GetType() == typeof(ParameterScheduleZoneEdit))
                                ViewStack.Push(new ParameterZpDaySelectionViewTypeViewModel { Parameter = SelectedParameter });
                            else if (SelectedParameter.GetType() == typeof(ParameterScheduleShow))
                                ViewStack.Push(new ParameterZpSingleDaySelectionViewTypeViewModel { Parameter = SelectedParameter });
                            else if (SelectedParameter.GetType() == typeof(ParameterScheduleZoneShow))
                                ViewStack.Push(new ParameterZpSingleDaySelectionViewTypeViewModel { Parameter = SelectedParameter });
                            else if (SelectedParameter.GetType() == typeof(ParameterScheduleCopy))
                            {
                                ((ParameterScheduleCopy)SelectedParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_SOURCE_DAY_SELECTION;
                                ((ParameterScheduleCopy)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_SOURCE_DAY_SELECTION;
                                ViewStack.Push(new ParameterZpCopySingleDaySelectionViewTypeViewModel { Parameter = SelectedParameter });
                            }

                            else if (SelectedParameter.GetType() == typeof(ParameterString))
                            {
                                ((ParameterString)SelectedParameter).SelectedValue = ((ParameterString)SelectedParameter).Value;
                                ViewStack.Push(new ParameterStringEditViewTypeViewModel { Parameter = SelectedParameter });
                            }
                            else if (SelectedParameter.GetType() == typeof(ParameterSchalttest))
                            {
                                // A switch test opens no screen. Edit writes it straight away when
                                // CanSwitchState allows, and the stack stays as it is.
                                EditableParameterBase EditableParam2 = SelectedParameter as EditableParameterBase;

                                if (EditableParam2 != null)
                                {
                                    if (((ParameterSchalttest)EditableParam2).CanSwitchState())
                                        KwlModel.WriteParameterToDevice(EditableParam2);
                                }

                            }
                            else if (SelectedParameter.GetType() == typeof(ParameterMultiState))
                            {
                                // The multi-state editors start on the parameter's current state.
                                SelectedValueString = ((ParameterMultiState)SelectedParameter).ActualState();
                                ViewStack.Push(new ParameterMultiStateEditViewTypeViewModel { Parameter = SelectedParameter });
                            }
                            else if (SelectedParameter.GetType() == typeof(ParameterVirtualMultiState))
                            {
                                SelectedValueString = ((ParameterVirtualMultiState)SelectedParameter).ActualState();
                                ViewStack.Push(new ParameterVirtualMultiStateEditViewTypeViewModel { Parameter = SelectedParameter });
                            }
                            else if (SelectedParameter.GetType() == typeof(ParameterVirtualMultiStateBetriebsart))
                            {
                                SelectedValueString = ((ParameterVirtualMultiStateBetriebsart)SelectedParameter).ActualState();
                                ViewStack.Push(new ParameterVirtualMultiStateEditViewTypeViewModel { Parameter = SelectedParameter });
                            }
                            else if (SelectedParameter.GetType() == typeof(ParameterVirtualMultiStateWithConfirmation))
                            {
                                SelectedValueString = ((ParameterVirtualMultiStateWithConfirmation)SelectedParameter).ActualState();
                                ViewStack.Push(new ParameterVirtualMultiStateEditViewTypeViewModel { Parameter = SelectedParameter });
                            }
                            else if (SelectedParameter.GetType() == typeof(ParameterDataset))
                            {
                                // A dataset editor starts on the first state, not the current one,
                                // so ParameterStates must hold at least one entry.
                                SelectedValueString = ((ParameterDataset)SelectedParameter).ParameterStates[0];
                                ViewStack.Push(new ParameterDatasetViewTypeViewModel { Parameter = SelectedParameter });
                            }

                            else if (SelectedParameter.GetType() == typeof(ParameterTime))
                            {
                                ((ParameterTime)EditParameter).SelectedTime = DateTime.Now.TimeOfDay;
                                // The time editor starts at the current local time of day, set on
                                // the copy.
                                ViewStack.Push(new ParameterTimeEditViewTypeViewModel { Parameter = SelectedParameter });
                            }
                            else if (SelectedParameter.GetType() == typeof(ParameterDate))
                                ViewStack.Push(new ParameterDateEditViewTypeViewModel { Parameter = SelectedParameter });

                            else if (SelectedParameter.GetType() == typeof(ParameterIpAdr))
                                ViewStack.Push(new ParameterIpAdrEditViewTypeViewModel { Parameter = SelectedParameter });

                            // Clearing raises the change, so a bound entry list rebuilds for the
                            // new selection at once.
                            ChildrenOfSelectedParameter = null;
                        }
                        // Raised even when nothing was pushed, so the buttons always match the
                        // stack after Edit.
                        OnPropertyChanged("IsBackButtonVisible");
                        OnPropertyChanged("IsHomeButtonVisible");
                    }

                    /*
                     * Special buttons for ZP
                     */
                    else if (SParameter.Equals("ZpEditStartSeg1"))
                    {
                        // Each segment button sets which element SelectedZp edits and puts only
                        // the copy into EDIT_SINGLE_VALUE. The cast needs the copy to be a
                        // ParameterScheduleEdit or a type derived from it.
                        SelectedZp.SelectedElementType = ZpSelectedElementType.StartZeitSeg1;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel { Parameter = SelectedParameter });
                    }
                    else if (SParameter.Equals("ZpEditStartSeg2"))
                    {
                        SelectedZp.SelectedElementType = ZpSelectedElementType.StartZeitSeg2;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel { Parameter = SelectedParameter });
                    }
                    else if (SParameter.Equals("ZpEditStartSeg3"))
                    {

                        SelectedZp.SelectedElementType = ZpSelectedElementType.StartZeitSeg3;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel { Parameter = SelectedParameter });
                    }
                    else if (SParameter.Equals("ZpEditStartSeg4"))
                    {
                        SelectedZp.SelectedElementType = ZpSelectedElementType.StartZeitSeg4;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel { Parameter = SelectedParameter });
                    }
                    else if (SParameter.Equals("ZpEditEndeSeg1"))
                    {
                        SelectedZp.SelectedElementType = ZpSelectedElementType.EndZeitSeg1;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel { Parameter = SelectedParameter });
                    }
                    else if (SParameter.Equals("ZpEditEndeSeg2"))
                    {
                        SelectedZp.SelectedElementType = ZpSelectedElementType.EndZeitSeg2;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel { Parameter = SelectedParameter });
                    }
                    else if (SParameter.Equals("ZpEditEndeSeg3"))
                    {
                        SelectedZp.SelectedElementType = ZpSelectedElementType.EndZeitSeg3;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel { Parameter = SelectedParameter });
                    }
                    else if (SParameter.Equals("ZpEditEndeSeg4"))
                    {
                        SelectedZp.SelectedElementType = ZpSelectedElementType.EndZeitSeg4;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel { Parameter = SelectedParameter });
                    }
                    else if (SParameter.Equals("ZpEditLuftstufeSeg1"))
                    {
                        SelectedZp.SelectedElementType = ZpSelectedElementType.LuftstufeSeg1;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        // Luftstufe buttons open their own editor screen, and Inherit routes them
                        // to SetzeLuftstufeImZeitprogramm.
                        ViewStack.Push(new ParameterZpLuftstufeEditViewTypeViewModel { Parameter = SelectedParameter });
                    }
                    else if (SParameter.Equals("ZpEditLuftstufeSeg2"))
                    {
                        SelectedZp.SelectedElementType = ZpSelectedElementType.LuftstufeSeg2;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpLuftstufeEditViewTypeViewModel { Parameter = SelectedParameter });
                    }
                    else if (SParameter.Equals("ZpEditLuftstufeSeg3"))
                    {
                        SelectedZp.SelectedElementType = ZpSelectedElementType.LuftstufeSeg3;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpLuftstufeEditViewTypeViewModel { Parameter = SelectedParameter });
                    }
                    else if (SParameter.Equals("ZpEditLuftstufeSeg4"))
                    {
                        SelectedZp.SelectedElementType = ZpSelectedElementType.LuftstufeSeg4;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpLuftstufeEditViewTypeViewModel { Parameter = SelectedParameter });
                    }
                    // End special buttons for ZP

                    else if (SParameter.Equals("Back"))
                    {
                        // With a selection, special states are checked in this order: single-value
                        // edit, schedule value or plot state, copy target, wizard step,
                        // message-and-action group. The first check that returns ends Back;
                        // otherwise one screen is popped. With no selection only the normal pop
                        // runs.
                        if (SelectedParameter != null)
                        {
                            // From a segment value editor (only the copy is in EDIT_SINGLE_VALUE)
                            // only the editor is popped, so the day choice and its edits stay.
                            if (EditableParam is ParameterScheduleEdit && ((ParameterScheduleEdit)EditableParam).ViewState == ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE)
                            {
                                PopMenueStack();
                                ((ParameterScheduleEdit)EditableParam).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;
                                return;
                            }
                            // In EDIT_VALUES the day choice is cleared and the normal pop follows.
                            // From the plot, Back returns to the value screen, and both selection
                            // and copy go back to EDIT_VALUES with SelectedZp's edits kept.
                            if (SelectedParameter.GetType() == typeof(ParameterScheduleEdit))
                            {
                                if (((ParameterScheduleEdit)SelectedParameter).ViewState == ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES)
                                    ((ParameterScheduleEdit)SelectedParameter).ClearSelection();
                                else if (((ParameterScheduleEdit)SelectedParameter).ViewState == ZpViewState_e.ZP_VIEW_STATE_SHOW_PLOT)
                                {
                                    PopMenueStack();
                                    SelectedParameter = ViewStack.Peek().Parameter;
                                    ChildrenOfSelectedParameter = null;
                                    ((ParameterScheduleEdit)SelectedParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;
                                    ((ParameterScheduleEdit)EditableParam).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;
                                    return;
                                }
                            }
                            // The zone schedule follows the same two cases as
                            // ParameterScheduleEdit.
                            if (SelectedParameter.GetType() == typeof(ParameterScheduleZoneEdit))
                            {
                                if (((ParameterScheduleZoneEdit)SelectedParameter).ViewState == ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES)
                                    ((ParameterScheduleZoneEdit)SelectedParameter).ClearSelection();
                                else if (((ParameterScheduleZoneEdit)SelectedParameter).ViewState == ZpViewState_e.ZP_VIEW_STATE_SHOW_PLOT)
                                {
                                    PopMenueStack();
                                    SelectedParameter = ViewStack.Peek().Parameter;
                                    ChildrenOfSelectedParameter = null;
                                    ((ParameterScheduleZoneEdit)SelectedParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;
                                    ((ParameterScheduleZoneEdit)EditableParam).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;
                                    return;
                                }

                            }
                            // The target step is set back to source selection, and then the normal
                            // pop below runs.
                            if (SelectedParameter.GetType() == typeof(ParameterScheduleCopy))
                            {
                                if (((ParameterScheduleCopy)SelectedParameter).ViewState == ZpViewState_e.ZP_VIEW_STATE_TARGET_DAY_SELECTION)
                                    ((ParameterScheduleCopy)SelectedParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_SOURCE_DAY_SELECTION;
                            }
                            if (SelectedParameter.GetType() == typeof(ParameterInbetriebnahmeAbschluss))
                            {
                                if (EditableParam != null)
                                {
                                    // Above step 0 the wizard steps back inside the same screen;
                                    // at step 0 Back closes it through the normal pop.
                                    if ((int)((ParameterInbetriebnahmeAbschluss)EditableParam).ViewState > 0)
                                    {
                                        ((ParameterInbetriebnahmeAbschluss)EditableParam).ViewState -= 1;
                                        return;
                                    }
                                }
                            }
                            // For a group that has a message and an action, Back from inside the
                            // group first pushes the leave message and stays. Back while a leave
                            // message is shown pops it back to the group view and cancels leaving.
                            // Back on the enter message takes the normal pop below, and the enter
                            // action is not run.
                            if (ParameterToExitFirst != null)
                            {
                                //Make steps down
                                if (ParameterToExitFirst.GetType() == typeof(ParameterGroupWithMsgAndAction))
                                {
                                    switch (((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState)
                                    {
                                        case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_GroupEntered:
                                            ((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState = ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveBack;
                                            SelectedParameter = ParameterToExitFirst;
                                            ViewStack.Push(new MessageViewTypeViewModel { Parameter = SelectedParameter });
                                            OnPropertyChanged("IsOkButtonVisible");
                                            OnPropertyChanged("IsHomeButtonVisible");
                                            return;

                                        case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnEnter:
                                            break;

                                        case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveBack:
                                        case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveHome:
                                            ((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState = ParameterGroupWithMsgAndAction.ViewState_e.ViewState_GroupEntered;
                                            PopMenueStack();
                                            OnPropertyChanged("IsOkButtonVisible");
                                            OnPropertyChanged("IsHomeButtonVisible");
                                            return;


                                    }
                                }
                            }
                        }

                        // The normal pop. SelectedParameter is then set from the new top, which
                        // makes a fresh copy for most types. On the bottom screen the field is
                        // cleared directly, since the setter ignores null.
                        PopMenueStack();

                        SelectedParameter = ViewStack.Peek().Parameter;

                        ChildrenOfSelectedParameter = null;
                        if (ViewStack.Count == 1)
                        {
                            _selectedParameter = null;
                            OnPropertyChanged("SelectedParameter");
                        }
                        // All three buttons depend on the stack and selection just changed, so
                        // they are raised together.
                        OnPropertyChanged("IsOkButtonVisible");
                        OnPropertyChanged("IsBackButtonVisible");
                        OnPropertyChanged("IsHomeButtonVisible");
                    }
                    else if (SParameter.Equals("Home"))
                    {
                        // Home needs a selection, as its type is read without a null check. Open
                        // schedule day choices are cleared before leaving.
                        if (SelectedParameter.GetType() == typeof(ParameterScheduleEdit))
                            ((ParameterScheduleEdit)SelectedParameter).ClearSelection();

                        if (SelectedParameter.GetType() == typeof(ParameterScheduleZoneEdit))
                            ((ParameterScheduleZoneEdit)SelectedParameter).ClearSelection();

                        // A message-and-action group first shows its leave message, and Home
                        // returns here without popping. Home on a leave message cancels it, like
                        // Back. On the enter message the normal return home runs.
                        if (ParameterToExitFirst != null)
                        {
                            //Make steps down
                            if (ParameterToExitFirst.GetType() == typeof(ParameterGroupWithMsgAndAction))
                            {
                                switch (((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState)
                                {
                                    case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_GroupEntered:
                                        ((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState = ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveHome;
                                        SelectedParameter = ParameterToExitFirst;
                                        ViewStack.Push(new MessageViewTypeViewModel { Parameter = SelectedParameter });
                                        OnPropertyChanged("IsOkButtonVisible");
                                        OnPropertyChanged("IsHomeButtonVisible");
                                        return;

                                    case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnEnter:
                                        break;

                                    case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveBack:
                                    case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveHome:
                                        ((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState = ParameterGroupWithMsgAndAction.ViewState_e.ViewState_GroupEntered;
                                        PopMenueStack();
                                        OnPropertyChanged("IsOkButtonVisible");
                                        OnPropertyChanged("IsHomeButtonVisible");
                                        return;

                                }
                            }
                        }

                        // PopMenueStack stops at one screen, so only the bottom screen is left and
                        // the selection is null.
                        while (ViewStack.Count > 1)
                        {
                            PopMenueStack();
                        }
                        // Both caches are cleared so the home lists rebuild without the last
                        // group's entries.
                        ChildrenOfSelectedParameter = null;
                        ParameterGroupsParameter = null;
                        OnPropertyChanged("IsBackButtonVisible");
                        OnPropertyChanged("IsHomeButtonVisible");
                    }
                }
            }
        // End Commands /////////////////////////////////////////////////////

        private void PopMenueStack()
        {
            // One screen is popped unless only one is left. The field is then set from the new top
            // without the setter, so no new edit copy is made; on the bottom screen it becomes
            // null. With only one screen nothing is popped, but the selection is still cleared and
            // the events are raised.
            if (ViewStack.Count > 1)
                ViewStack.Pop();

            if (ViewStack.Count == 1)
                _selectedParameter = null;
            else
                _selectedParameter = ViewStack.Peek().Parameter;

            OnPropertyChanged("SelectedParameter");
            OnPropertyChanged("IsBackButtonVisible");
            OnPropertyChanged("IsHomeButtonVisible");
        }

        /// <summary>
        /// Every argument enables the command, though ToString still needs a non-null argument.
        /// </summary>
        private bool CanChangeView(object parameter)
        {
            String SParameter = parameter.ToString();

            if (SParameter.Equals("Edit"))
            {
                return true;
            }
            else
                return true;
        }

        #endregion

        #region Connect Commands

        public ICommand ConnectCommand
        {
            get
            {
                if (connectCommand == null)
                {
                    connectCommand = new RelayCommand(
                        param => Connect(param), param => CanConnect(param)
                        );
                }
                return connectCommand;
            }
        }

        /// <summary>
        /// Only the USB argument starts a search, made as two calls with different ids. Every found
        /// device is initialized and sorted by name into one of three slots, and the first filled
        /// slot in the order KWL, DLZ-K, DLZ-O picks the dataset file and content. Then the model
        /// is initialized, the connection screen popped, and the serial read from parameter 94 is
        /// checked. With no devices the connection screen stays.
        /// </summary>
        void Connect(object parameter)
        {
            HERMES.Interface.HERMESParaInterface hPara = new HERMES.Interface.HERMESParaInterface();

            if (parameter.ToString().Equals("USB"))
            {
                hPara.UsbLookForDevices(0x1252, -1);
                hPara.UsbLookForDevices(0x24A8, -1);


            }



            if (hPara.Devices.Count > 0)
            {
                HERMES.Interface.Device ActiveConnectedDevice = null;
                HERMES.Interface.Device ConnectedKwl = null;
                HERMES.Interface.Device ConnectedDlzk = null;
                HERMES.Interface.Device ConnectedDlzo = null;

                foreach (HERMES.Interface.Device device in hPara.Devices)
                {
                    // Each device is initialized, including any whose name matches none of the
                    // slots.
                    device.DeviceInitialize(true, true);


                    // The names are substring tests in this order, so a name containing both KWL
                    // and DLZ-K goes to the KWL slot, and a later device with the same fragment
                    // replaces an earlier one.
                    if (device.Name.Contains("KWL"))
                        ConnectedKwl = device;
                    else if (device.Name.Contains("DLZ-K"))
                        ConnectedDlzk = device;
                    else if (device.Name.Contains("DLZ-O"))
                        ConnectedDlzo = device;



                }

                /*
                 * Select the connected device for communication and set Datset
                 */
                if (ConnectedKwl != null)
                {
                    KwlWerkeinstellung = new Generic.KwlDataset();
                    // A failed dataset read does not stop the connection; it only blocks the
                    // factory upload later.
                    if (!KwlWerkeinstellung.ReadDatasetFromFile("KWL_Werkseinstellungen.Dataset", KwlDatasetType_e.DATASET_TYPE_KWL))
                        IsKwlDatasetLoaded = false;
                    else
                        IsKwlDatasetLoaded = true;

                    // Only the three listed languages load content; any other language value
                    // leaves KwlModel as it was before the switch.
                    switch (App.Language)
                    {
                        case App.AppLanguages.DEUTSCH:
                            KwlModel = Model.Model.ReadFromDir("KWL_Content_DE");
                            break;
                        case App.AppLanguages.ENGLISCH:
                            KwlModel = Model.Model.ReadFromDir("KWL_Content_EN");
                            break;
                        case App.AppLanguages.FRANZÖSICH:
                            KwlModel = Model.Model.ReadFromDir("KWL_Content_FR");
                            break;
                    }
                    ActiveConnectedDevice = ConnectedKwl;

                    // The documentation entries are added to whichever model was loaded, and the
                    // two callbacks are wired so upload progress and connection loss reach this
                    // view model.
                    KwlModel = Model.Model.AddDokumentationParameter(KwlModel, "Documents");
                    KwlInputSerial = "";
                    KwlModel.OnFactoryDatasetUploadProgressChange = FactorySettingsUploadProgressChange;
                    KwlModel.OnDeviceConnectionLost = DeviceConnectionLost;
                }
                else if (ConnectedDlzk != null)
                {
                    // DLZ-K and DLZ-O share the DLZ dataset file and dataset type.
                    KwlWerkeinstellung = new Generic.KwlDataset();
                    if (!KwlWerkeinstellung.ReadDatasetFromFile("DLZ_Werkseinstellungen.Dataset", KwlDatasetType_e.DATASET_TYPE_DLZ))
                        IsKwlDatasetLoaded = false;
                    else
                        IsKwlDatasetLoaded = true;

                    switch (App.Language)
                    {
                        case App.AppLanguages.DEUTSCH:
                            // German DLZ-K content is read from a single file; the other languages
                            // and device types are read from directories.
                            KwlModel = Model.Model.ReadFromFile("DLZ-K_UserInterface.content");
                            break;
                        case App.AppLanguages.ENGLISCH:
                            KwlModel = Model.Model.ReadFromDir("DLZK_Content_EN");
                            break;
                        case App.AppLanguages.FRANZÖSICH:
                            KwlModel = Model.Model.ReadFromDir("DLZK_Content_FR");
                            break;
                    }
                    ActiveConnectedDevice = ConnectedDlzk;

                    KwlModel = Model.Model.AddDokumentationParameter(KwlModel, "Documents");
                    KwlInputSerial = "";
                    KwlModel.OnFactoryDatasetUploadProgressChange = FactorySettingsUploadProgressChange;
                    KwlModel.OnDeviceConnectionLost = DeviceConnectionLost;
                }
                else if (ConnectedDlzo != null)
                {
                    KwlWerkeinstellung = new Generic.KwlDataset();
                    if (!KwlWerkeinstellung.ReadDatasetFromFile("DLZ_Werkseinstellungen.Dataset", KwlDatasetType_e.DATASET_TYPE_DLZ))
                        IsKwlDatasetLoaded = false;
                    else
                        IsKwlDatasetLoaded = true;

                    switch (App.Language)
                    {
                        case App.AppLanguages.DEUTSCH:
                            KwlModel = Model.Model.ReadFromDir("DLZO_Content_DE");
                            break;
                        case App.AppLanguages.ENGLISCH:
                            KwlModel = Model.Model.ReadFromDir("DLZO_Content_EN");
                            break;
                        case App.AppLanguages.FRANZÖSICH:
                            KwlModel = Model.Model.ReadFromDir("DLZO_Content_FR");
                            break;
                    }
                    ActiveConnectedDevice = ConnectedDlzo;

                    KwlModel = Model.Model.AddDokumentationParameter(KwlModel, "Documents");
                    KwlInputSerial = "";
                    KwlModel.OnFactoryDatasetUploadProgressChange = FactorySettingsUploadProgressChange;
                    KwlModel.OnDeviceConnectionLost = DeviceConnectionLost;
                }

                // Initialize receives the interface object that found the devices and the chosen
                // device, after the dataset, content and callbacks are in place.
                KwlModel.Initialize(hPara, ActiveConnectedDevice);



                // The connection screen is popped directly, so home is on top and the stack
                // handler raises SelectedView.
                ViewStack.Pop();


                // Any exception while reading the serial is caught and dropped, and the code
                // carries on as it does for a valid serial, with home shown.
                try
                {
                    // The parameter is read from the device first so RawValue returns the current
                    // value. The same string is stored on the model as ConnectedDeviceSerial.
                    ActiveConnectedDevice.Parameters[(ushort)94].ReadFromDevice();
                    string DeviceSerial = ActiveConnectedDevice.Parameters[(ushort)94].RawValue();

                    KwlSerial NewSerial = new KwlSerial(DeviceSerial);

                    KwlModel.ConnectedDeviceSerial = new KwlSerial(DeviceSerial);

                    if (!NewSerial.IsSerialValid)
                    {
                        // An invalid serial puts the serial entry screen above home and returns
                        // before the button updates below.
                        ViewStack.Push(new SerialNumberInputViewTypeViewModel { });
                        return;
                    }
                }
                catch
                {
                }

                OnPropertyChanged("IsBackButtonVisible");
                OnPropertyChanged("IsHomeButtonVisible");
            }



        }

        /// <summary>
        /// Both branches return true, so connecting is always enabled for a non-null argument.
        /// </summary>
        private bool CanConnect(object parameter)
        {
            String SParameter = parameter.ToString();

            if (SParameter.Equals("USB"))
                    return true;
            else
                return true;
        }

        #endregion

        #region Factory-Settings Commands
        /// <summary>
        /// Always enabled; InputSerialCMD makes its own checks.
        /// </summary>
        public ICommand SerialInputCommand
        {
            get
            {
                if (serialInputCommand == null)
                {
                    serialInputCommand = new RelayCommand(
                         param => InputSerialCMD(param), param => true
                        );
                }
                return serialInputCommand;
            }
        }

        /// <summary>
        /// Save starts the factory upload only when the typed serial is non-null and valid, the
        /// dataset file was loaded and the dataset knows the serial. A failed check leaves the
        /// screen as it is and shows nothing. On success the serial screen is replaced by the
        /// progress screen, and the upload runs on a task that reports through
        /// FactorySettingsUploadProgressChange.
        /// </summary>
        private void InputSerialCMD(object parameter)
        {
            String SParameter = parameter.ToString();

            if (SParameter.Equals("Save"))
            {
                if (KwlInputSerial != null)
                {
                    KwlSerial Serial = new KwlSerial(KwlInputSerial);

                    if (Serial.IsSerialValid)
                    {
                        if (IsKwlDatasetLoaded)
                        {
                            KwlDatasetError_e Error = KwlWerkeinstellung.CheckSerialForKnownDataset(KwlInputSerial);

                            if (Error == KwlDatasetError_e.ERROR_NONE)
                            {
                                // The serial screen is swapped for the progress screen before the
                                // upload starts, so the first progress report already has its
                                // screen.
                                ViewStack.Pop();
                                ViewStack.Push(new FactorySettingsUpdateViewTypeViewModel());


                                TaskFactory TempTask = new TaskFactory();
                                TempTask.StartNew(delegate()
                                {
                                    // The dataset is looked up by the serial inside the task, and
                                    // the same serial is passed to the upload.
                                    KwlModel.UploadFactorySettings(KwlWerkeinstellung.GetDatasetFromSerial(KwlInputSerial), KwlInputSerial);
                                });
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
