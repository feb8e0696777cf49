/*
 * Models the teach-in of a wireless device for the controller. ReadFromDevice pulls the learn
 * state, device id, EEP bytes and room/sensor index from the device into change-notifying
 * properties, and the UI binds to texts derived from them. The learn state byte drives most of the
 * display: LearnStateString, VirtualValue, InfoText, ButtonSaveEnabled and IsTeachInOkVisible all
 * switch on it. WriteToDevice performs the one action named by ParameterCommand and addresses the
 * device through the EnOcean* parameter ids, so those ids and the command must be set before it is
 * called.
 */
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using System;
using System.Collections.Generic;
using System.Windows;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ParameterEnOceanAnlernmodus : ParameterMultiState
    {
        /// <summary>
        /// Underlying values run 0 to 6 in declaration order. The byte read from the learn-mode
        /// parameter is compared against them after a cast, so a device byte of 2 means
        /// DataAvailable and any byte above 6 lands in the default branches.
        /// </summary>
        public enum LearnActionState_e
        {
            LearnAction_GotNothing,
            LearnAction_WaitForData,
            LearnAction_DataAvailable,
            LearnAction_DataAvailableButEep,
            LearnAction_GotUnsupData,
            LearnAction_DataAlreadyPresent,
            LearnAction_DataTableFull
        }

        public string FallbackValue;

        public string Identifier;

        public string IconPath { get; set; }
        public string VirtualName { get; set; }

        private bool _isLearnmodeActive;
        /// <summary>
        /// The setter raises notifications on every assignment, even an unchanged value, so
        /// ButtonState re-reads its label. ReadFromDevice sets it true for any learn state other
        /// than GotNothing, error states included.
        /// </summary>
        public bool IsLearnmodeActive
        {
            get { return _isLearnmodeActive; }
            set
            {
                _isLearnmodeActive = value;
                OnPropertyChanged("ButtonState");
                OnPropertyChanged("InfoState");
            }
        }

        private byte _learnState;
        /// <summary>
        /// Private and set only by ReadFromDevice. An unchanged value raises nothing; a new one
        /// notifies each text and flag derived from it.
        /// </summary>
        private byte LearnState
        {
            get { return _learnState; }
            set
            {
                if (_learnState != value)
                {
                    _learnState = value;
                    OnPropertyChanged("LearnState");
                    OnPropertyChanged("LearnStateString");
                    OnPropertyChanged("InfoText");
                    OnPropertyChanged("ButtonSaveEnabled");
                }
            }
        }

        /// <summary>
        /// State 0 maps to the off text, states 1 to 3 to the on text, and states 4 to 6 or unknown
        /// bytes to the error text. A missing resource yields null.
        /// </summary>
        public string LearnStateString
        {
            get
            {
                switch (LearnState)
                {
                    case (byte)LearnActionState_e.LearnAction_GotNothing:
                        return App.Instance.TryFindResource("AUS") as String;

                    case (byte)LearnActionState_e.LearnAction_WaitForData:
                    case (byte)LearnActionState_e.LearnAction_DataAvailable:
                    case (byte)LearnActionState_e.LearnAction_DataAvailableButEep:
                        return App.Instance.TryFindResource("EIN") as String;

                    default:
                        return App.Instance.TryFindResource("Fehler") as String;
                }
            }
        }

        /// <summary>
        /// Same mapping as LearnStateString, but it looks up differently cased resource keys, so
        /// the two can show different wording.
        /// </summary>
        public string VirtualValue
        {
            get
            {
                switch (LearnState)
                {
                    case (byte)LearnActionState_e.LearnAction_GotNothing:
                        return App.Instance.TryFindResource("Aus") as String;

                    case (byte)LearnActionState_e.LearnAction_WaitForData:
                    case (byte)LearnActionState_e.LearnAction_DataAvailable:
                    case (byte)LearnActionState_e.LearnAction_DataAvailableButEep:
                        return App.Instance.TryFindResource("Ein") as String;

                    default:
                        return App.Instance.TryFindResource("Fehler") as String;
                }
            }
        }

        /// <summary>
        /// True only in state DataAvailable (2); IsTeachInOkVisible applies the same test.
        /// </summary>
        public bool ButtonSaveEnabled
        {
            get
            {
                if (LearnState == (byte)LearnActionState_e.LearnAction_DataAvailable)
                    return true;
                else
                    return false;
            }
        }


        /// <summary>
        /// Label of the toggle button: the deactivate text while learn mode is active, the activate
        /// text otherwise. This matches the value that SwitchLearnMode writes.
        /// </summary>
        public string ButtonState
        {
            get
            {
                if (IsLearnmodeActive)
                    return App.Instance.TryFindResource("deaktivieren") as String;
                else
                    return App.Instance.TryFindResource("aktivieren") as String;
            }
        }

        private UInt32 _deviceId;
        /// <summary>
        /// Formats the id as eight upper-case hex digits with leading zeros, e.g. 0x1A2B becomes
        /// "00001A2B".
        /// </summary>
        public string DeviceIdString { get { return DeviceId.ToString("X8"); } }

        private UInt32 DeviceId
        {
            get { return _deviceId; }
            set
            {
                if (_deviceId != value)
                {
                    _deviceId = value;
                    OnPropertyChanged("DeviceId");
                    OnPropertyChanged("DeviceIdString");
                }
            }
        }

        /// <summary>
        /// SubmitSensorName writes its Key, so it must be set before that command runs.
        /// </summary>
        public ParameterValueState SelectedSensorValue { get; set; }
        /// <summary>
        /// Liste aller anlernbaren Sensoren.
        /// </summary>
        public List<ParameterValueState> SensorTypesListed { get; set; }

        private byte _sensorName;
        public byte SensorName
        {
            get { return _sensorName; }
            set
            {
                if (_sensorName != value)
                {
                    _sensorName = value;
                    OnPropertyChanged("SensorName");
                    OnPropertyChanged("SensorNameString");
                }
            }
        }

        /// <summary>
        /// Looks up SensorName among the Keys of SensorTypesListed, parsed as integers. A Key that
        /// does not parse counts as 0, so it matches a SensorName of 0. E.g. SensorName 3 and a Key
        /// "3" yield that entry's Value; with no match the result is "-".
        /// </summary>
        public string SensorNameString
        {
            get
            {
                foreach (ParameterValueState item in SensorTypesListed)
                {
                    int count = 0;
                    int.TryParse(item.Key, out count);
                    if (SensorName == count)
                        return item.Value;
                }
                return "-";
            }
        }

        private byte _eepRORG;
        /// <summary>
        /// Each of the three EEP bytes notifies EEPstring on change, so the combined display
        /// follows a change to any one byte.
        /// </summary>
        public byte eepRORG
        {
            get { return _eepRORG; }
            set
            {
                if (_eepRORG != value)
                {
                    _eepRORG = value;
                    OnPropertyChanged("eepRORG");
                    OnPropertyChanged("EEPstring");
                }
            }
        }

        private byte _eepFUNC;
        public byte eepFUNC
        {
            get { return _eepFUNC; }
            set
            {
                if (_eepFUNC != value)
                {
                    _eepFUNC = value;
                    OnPropertyChanged("eepFUNC");
                    OnPropertyChanged("EEPstring");
                }
            }
        }

        private byte _eepTYP;
        public byte eepTYP
        {
            get { return _eepTYP; }
            set
            {
                if (_eepTYP != value)
                {
                    _eepTYP = value;
                    OnPropertyChanged("eepTYP");
                    OnPropertyChanged("EEPstring");
                }
            }
        }

        public string EEPstring
        {
            get
            {
                // Two-digit hex values separated by four spaces, e.g. RORG 0xA5, FUNC 0x02, TYP
                // 0x05 give "A5    02    05".
                return eepRORG.ToString("X2") + "    " + eepFUNC.ToString("X2") + "    " + eepTYP.ToString("X2");
            }
        }

        /// <summary>
        /// The EEP chosen in the UI. Only SubmitEEpData writes these, and they are kept apart from
        /// the eep* values read back from the device.
        /// </summary>
        public byte SelectedEEpRORG { get; set; }
        public byte SelectedEEpFUNC { get; set; }
        public byte SelectedEEpTYP { get; set; }

        /// <summary>
        /// Views reach this through GetProperty("IsOkButtonVisible").
        /// </summary>
        public bool IsTeachInOkVisible()
        {
            if (LearnState == (byte)LearnActionState_e.LearnAction_DataAvailable)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Prompt matching the learn state. GotNothing and unknown bytes show an empty text; every
        /// other state has its own resource.
        /// </summary>
        public string InfoText
        {
            get
            {
                switch (LearnState)
                {
                    case (byte)LearnActionState_e.LearnAction_GotNothing:
                        return "";

                    case (byte)LearnActionState_e.LearnAction_WaitForData:
                        return App.Instance.TryFindResource("EinlerntasteDruecken") as String;

                    case (byte)LearnActionState_e.LearnAction_DataAvailable:
                        return App.Instance.TryFindResource("EEpUeberpruefen") as String;

                    case (byte)LearnActionState_e.LearnAction_DataAvailableButEep:
                        return App.Instance.TryFindResource("EEpEingeben") as String;

                    case (byte)LearnActionState_e.LearnAction_GotUnsupData:
                        return App.Instance.TryFindResource("GeraetNichtUnterstuetzt") as String;

                    case (byte)LearnActionState_e.LearnAction_DataAlreadyPresent:
                        return App.Instance.TryFindResource("GeraetBereitsVorhanden") as String;

                    case (byte)LearnActionState_e.LearnAction_DataTableFull:
                        return App.Instance.TryFindResource("GeraeteListeVoll") as String;

                    default:
                        return "";
                }


            }
        }

        public override string Value
        {
            get
            {
                // A disabled element shows "-" without looking at the states.
                if (!isElementEnabled)
                    return "-";
                else {
                    Int32 number = 0;
                    // An unparsable RawValue becomes 0, and each Key is parsed the same way. So
                    // RawValue "2" matches Key "2" or "02", and an unparsable RawValue matches the
                    // state whose Key is 0.
                    Int32.TryParse(RawValue, out number);
                    foreach (ParameterValueState item in ParameterStates)
                    {
                        int count = 0;
                        int.TryParse(item.Key, out count);
                        if (number == count)
                            return item.Value;
                    }
                    return "-";
                }
            }
        }

        #region Infos für Paramater
        /// <summary>
        /// Selects which action WriteToDevice performs; a null or unrecognised value makes
        /// WriteToDevice write nothing.
        /// </summary>
        public string ParameterCommand { get; set; }

        /// <summary>
        /// Ids of the device parameters used for the teach-in: learn mode state, device id, the
        /// three EEP bytes, the room or sensor index, and the acknowledgement.
        /// </summary>
        public ushort EnOceanLearnModeParaId { get; set; }
        public ushort EnOceanTechID { get; set; }
        public ushort EnOceanTeachRorg { get; set; }
        public ushort EnOceanTeachFunc { get; set; }
        public ushort EnOceanTeachType { get; set; }
        public ushort EnOceanTeachRoom { get; set; }
        public ushort EnOceanTeachInAck { get; set; }

        #endregion

        #region Stuff für Device Communication
        /// <summary>
        /// Überschreibt Write to Device
        /// </summary>
        public override void WriteToDevice(Device dev)
        {
            if (ParameterCommand != null)
            {
                if (dev != null)
                {
                    switch (ParameterCommand)
                    {
                        case "SwitchLearnMode":
                            // Toggles learn mode: writes "0" while it is active and "1" otherwise,
                            // based on the state from the last ReadFromDevice.
                            if (IsLearnmodeActive)
                                dev.Parameters[EnOceanLearnModeParaId].WriteToDevice("0", 0);
                            else dev.Parameters[EnOceanLearnModeParaId].WriteToDevice("1", 0);
                            break;

                        case "DropLastReceivedData":
                            // Writes 1 to the learn mode parameter, then zeroes the id, EEP and
                            // room fields that hold the last received data.
                            dev.Parameters[EnOceanLearnModeParaId].WriteToDevice((byte)0x01, 0);
                            // clear device, eep and sensor type fields
                            dev.Parameters[EnOceanTechID].WriteToDevice((uint)0x00000000, 0);
                            dev.Parameters[EnOceanTeachRorg].WriteToDevice((byte)0x00, 0);
                            dev.Parameters[EnOceanTeachFunc].WriteToDevice((byte)0x00, 0);
                            dev.Parameters[EnOceanTeachType].WriteToDevice((byte)0x00, 0);
                            dev.Parameters[EnOceanTeachRoom].WriteToDevice((byte)0x00, 0);
                            break;

                        case "SaveDeviceData":
                            // Confirms the received device by writing 1 to the acknowledgement
                            // parameter.
                            dev.Parameters[EnOceanTeachInAck].WriteToDevice((byte)0x01, 0);
                            break;
                        case "SubmitEEpData":
                            // Writes the three user-selected EEP bytes in the order RORG, FUNC,
                            // TYP.
                            dev.Parameters[EnOceanTeachRorg].WriteToDevice(SelectedEEpRORG, 0);
                            dev.Parameters[EnOceanTeachFunc].WriteToDevice(SelectedEEpFUNC, 0);
                            dev.Parameters[EnOceanTeachType].WriteToDevice(SelectedEEpTYP, 0);
                            break;
                        case "SubmitSensorName":
                            // Writes the Key string of the chosen sensor entry to the room
                            // parameter.
                            dev.Parameters[EnOceanTeachRoom].WriteToDevice(SelectedSensorValue.Key, 0);
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Generic hook for views: only "IsOkButtonVisible" is answered, and any other name returns
        /// null.
        /// </summary>
        public override object GetProperty(string Property)
        {
            if (Property == "IsOkButtonVisible")
                return IsTeachInOkVisible();
            else
                return null;
        }

        /// <summary>
        /// Überschreibt ReadFromDevice
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            // The learn state is read as a raw string and parsed. An unparsable value becomes 0,
            // i.e. GotNothing, which also marks learn mode inactive.
            String val = crawler.RawValue(EnOceanLearnModeParaId, 0);

            byte stateId = 0;
            byte.TryParse(val, out stateId);
            LearnState = stateId;

            if (LearnState == (byte)LearnActionState_e.LearnAction_GotNothing)
                IsLearnmodeActive = false;
            else
                IsLearnmodeActive = true;

            // The remaining fields are read after the state, and each raises its own notifications
            // only when its value changes.
            DeviceId = crawler.ReadFromDevice<UInt32>(EnOceanTechID, 0);
            eepRORG = crawler.ReadFromDevice<byte>(EnOceanTeachRorg, 0);
            eepFUNC = crawler.ReadFromDevice<byte>(EnOceanTeachFunc, 0);
            eepTYP = crawler.ReadFromDevice<byte>(EnOceanTeachType, 0);
            SensorName = crawler.ReadFromDevice<byte>(EnOceanTeachRoom, 0);

            // RawValue is bound in the UI, so it is assigned on the dispatcher thread. Without a
            // running WPF application it stays unchanged, and a failed dispatch is ignored.
            if (Application.Current != null)
            {
                try
                {
                    Application.Current.Dispatcher.Invoke(() => RawValue = val);
                }
                catch { }
            }
        }
        #endregion
    }
}
