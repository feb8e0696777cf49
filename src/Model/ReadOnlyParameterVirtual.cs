/*
 * Builds a display value and a display name for one sensor or EnOcean device slot, chosen by
 * Identifier. ReadFromDevice calls CreateValueString and then CreateNameString. Both dispatch on
 * the same identifier names to a builder for a sensor, a duo sensor or an EnOcean device, and they
 * pass a zero-based slot index. The builders read enable, type and measurement parameters through
 * the crawler, and the EnOcean name builder also reads through dev.Parameters; labels come from
 * the application's resources. Both results are then assigned to RawValue and Name on the UI
 * thread, and Value returns RawValue unchanged.
 */
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using System;
using System.Xml.Serialization;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ReadOnlyParameterVirtual : ReadOnlyParameterBase
    {
        #region IBaseParameter Members

        /// <summary>
        /// Used as Name when Identifier matches no known slot, or when the slot yields no label: a
        /// disabled sensor, an unhandled type, or no EnOcean device. In those cases the value text
        /// is "", or "Typ:" for an EnOcean slot.
        /// </summary>
        public string FallbackValue;
        /// <summary>
        /// Selects the builder and the slot index; for example, "ActSensor3" uses index 2 and
        /// "ActEnOceanDev1" uses index 0.
        /// </summary>
        public string Identifier;

        public override string Name { get; set; }

        #endregion

        #region IExtValueParameter Members

        public override string Value
        {
            get
            {
                return RawValue;
            }
        }

        /// <summary>
        /// Builds both strings first, on the calling thread, so the dispatched work only assigns
        /// them. Each Dispatcher.Invoke blocks until its assignment has run on the UI thread.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            //get the actual values and set...

            string val = CreateValueString(Identifier, dev, crawler);
            string n = CreateNameString(Identifier, dev, crawler);
            // With no application object, neither value is stored. An exception in either Invoke
            // is discarded, which can leave RawValue updated while Name keeps its old text.
            if (null != App.Current)
            {
                try
                {
                    App.Current.Dispatcher.Invoke(new Func<string>(() => { return RawValue = val; }));
                    App.Current.Dispatcher.Invoke(new Func<string>(() => { return Name = n; }));
                }
                catch (Exception)
                { }
                return;
            }
        }

        #endregion

        /// <summary>
        /// Each identifier passes a zero-based index, which the sensor builders use as the sub-ID
        /// for their parameters. An unknown identifier returns FallbackValue.
        /// </summary>
        private string CreateNameString(String Ident, Device dev, ParameterCrawler crawler)
        {
            switch (Ident)
            {
                case "DuoActSensor1":
                    {
                        return CreateNameStringDuoSensor(dev, crawler, 0);
                    }

                case "DuoActSensor2":
                    {
                        return CreateNameStringDuoSensor(dev, crawler, 1);
                    }

                case "ActSensor1":
                    {
                        return CreateNameStringSensor(dev, crawler, 0);
                    }

                case "ActSensor2":
                    {
                        return CreateNameStringSensor(dev, crawler, 1);
                    }

                case "ActSensor3":
                    {
                        return CreateNameStringSensor(dev, crawler, 2);
                    }

                case "ActSensor4":
                    {
                        return CreateNameStringSensor(dev, crawler, 3);
                    }

                case "ActEnOceanDev1":
                    {
                        return CreateActNameStringEnOcean(dev, crawler, 0);
                    }
                case "ActEnOceanDev2":
                    {
                        return CreateActNameStringEnOcean(dev, crawler, 1);
                    }
                case "ActEnOceanDev3":
                    {
                        return CreateActNameStringEnOcean(dev, crawler, 2);
                    }
                case "ActEnOceanDev4":
                    {
                        return CreateActNameStringEnOcean(dev, crawler, 3);
                    }
                case "ActEnOceanDev5":
                    {
                        return CreateActNameStringEnOcean(dev, crawler, 4);
                    }
                case "ActEnOceanDev6":
                    {
                        return CreateActNameStringEnOcean(dev, crawler, 5);
                    }
                case "ActEnOceanDev7":
                    {
                        return CreateActNameStringEnOcean(dev, crawler, 6);
                    }
                case "ActEnOceanDev8":
                    {
                        return CreateActNameStringEnOcean(dev, crawler, 7);
                    }

                default:
                    {
                        return FallbackValue;
                    }
            }
        }
        /// <summary>
        /// Uses the same identifier table as CreateNameString, but an unknown identifier gives an
        /// empty string instead of FallbackValue.
        /// </summary>
        private string CreateValueString(String Ident, Device dev, ParameterCrawler crawler)
        {
            switch (Ident)
            {
                case "DuoActSensor1":
                    {
                        return CreateValueStringDuoSensor(dev, crawler, 0);
                    }

                case "DuoActSensor2":
                    {
                        return CreateValueStringDuoSensor(dev, crawler, 1);
                    }

                case "ActSensor1":
                    {
                        return CreateValueStringSensor(dev, crawler, 0);
                    }

                case "ActSensor2":
                    {
                        return CreateValueStringSensor(dev, crawler, 1);
                    }

                case "ActSensor3":
                    {
                        return CreateValueStringSensor(dev, crawler, 2);
                    }

                case "ActSensor4":
                    {
                        return CreateValueStringSensor(dev, crawler, 3);
                    }

                case "ActEnOceanDev1":
                    {
                        return CreateActValueStringEnOcean(dev, crawler, 0);
                    }

                case "ActEnOceanDev2":
                    {
                        return CreateActValueStringEnOcean(dev, crawler, 1);
                    }

                case "ActEnOceanDev3":
                    {
                        return CreateActValueStringEnOcean(dev, crawler, 2);
                    }

                case "ActEnOceanDev4":
                    {
                        return CreateActValueStringEnOcean(dev, crawler, 3);
                    }

                case "ActEnOceanDev5":
                    {
                        return CreateActValueStringEnOcean(dev, crawler, 4);
                    }

                case "ActEnOceanDev6":
                    {
                        return CreateActValueStringEnOcean(dev, crawler, 5);
                    }

                case "ActEnOceanDev7":
                    {
                        return CreateActValueStringEnOcean(dev, crawler, 6);
                    }

                case "ActEnOceanDev8":
                    {
                        return CreateActValueStringEnOcean(dev, crawler, 7);
                    }

                default:
                    {
                        return "";
                    }
            }
        }

        /// <summary>
        /// SensorEnabledParaId, SensorTypeParaId and SensorNameParaId are the parameter IDs for the
        /// enable flag, the type and the room naming. Each is read at the slot index as sub-ID.
        /// They have public setters and are 0 unless assigned.
        /// </summary>
        public UInt16 SensorEnabledParaId { get; set; }
        public UInt16 SensorTypeParaId { get; set; }
        public UInt16 SensorNameParaId { get; set; }
        /// <summary>
        /// A sensor counts as enabled when its flag parses to a value above 0; text that does not
        /// parse counts as disabled. Enabled CO2, RF and VOC types return a resource label. Digital
        /// and any other type fall through to FallbackValue, and so does a disabled sensor. If the
        /// resource key is missing, TryFindResource returns null.
        /// </summary>
        private string CreateNameStringSensor(Device dev, ParameterCrawler crawler, UInt16 SubId)
        {
            string en = crawler.RawValue(SensorEnabledParaId, SubId);
            string tp = crawler.RawValue(SensorTypeParaId, SubId);
            UInt16 iEn = 0;
            UInt16.TryParse(en, out iEn);
            if (iEn > 0)
            {
                UInt16 iTp = 0;
                UInt16.TryParse(tp, out iTp);
                switch ((SensorTyp_e)iTp)
                {
                    case SensorTyp_e.SENSOR_TYP_CO2:
                        {
                            return App.Instance.TryFindResource("Co2Wert") as string;
                        }

                    case SensorTyp_e.SENSOR_TYP_RF:    // feuchte
                        {
                            return App.Instance.TryFindResource("FeuchteWert") as string;
                        }

                    case SensorTyp_e.SENSOR_TYP_VOC:
                        {
                            return App.Instance.TryFindResource("VocWert") as string;
                        }

                    case SensorTyp_e.SENSOR_TYP_DIGITAL:
                        {
                            break;
                        }
                }
            }
            return FallbackValue;
        }

        /// <summary>
        /// Works like CreateNameStringSensor but also accepts the combined types: CO2_RF is
        /// labelled as CO2 and VOC_RF as VOC. Digital has no case here, so a digital duo sensor
        /// gets FallbackValue.
        /// </summary>
        private string CreateNameStringDuoSensor(Device dev, ParameterCrawler crawler, UInt16 SubId)
        {
            string en = crawler.RawValue(SensorEnabledParaId, SubId);
            string tp = crawler.RawValue(SensorTypeParaId, SubId);
            UInt16 iEn = 0;
            UInt16.TryParse(en, out iEn);
            if (iEn > 0)
            {
                UInt16 iTp = 0;
                UInt16.TryParse(tp, out iTp);
                switch ((SensorTyp_e)iTp)
                {
                    case SensorTyp_e.SENSOR_TYP_CO2_RF:
                    case SensorTyp_e.SENSOR_TYP_CO2:
                        {
                            return App.Instance.TryFindResource("Co2Wert") as string;
                        }

                    case SensorTyp_e.SENSOR_TYP_RF:
                        {
                            return App.Instance.TryFindResource("FeuchteWert") as string;
                        }

                    case SensorTyp_e.SENSOR_TYP_VOC_RF:
                    case SensorTyp_e.SENSOR_TYP_VOC:
                        {
                            return App.Instance.TryFindResource("VocWert") as string;
                        }
                }
            }
            return FallbackValue;
        }

        /// <summary>
        /// Unlike the other builders, this reads through dev.Parameters and first refreshes
        /// parameters 980 and 987 from the device. It needs a value above 0 in parameter 980 at sub
        /// 0. A device ID of 0 yields FallbackValue.
        /// </summary>
        private string CreateActNameStringEnOcean(Device dev, ParameterCrawler crawler, UInt16 SubId)
        {
            dev.Parameters[980].ReadFromDevice();
            string nn = dev.Parameters[980].RawValue(0);
            UInt16 In = 0;
            UInt16.TryParse(nn, out In);
            if (In > 0)
            {
                dev.Parameters[987].ReadFromDevice();
                // this.SubId is the object's own SubId property, not the argument of the same
                // name, so the sub-ID read here comes from the instance and not from the slot
                // index.
                uint did = dev.Parameters[987].ReadFromDevice<uint>(this.SubId);
                if (did != 0)
                {
                    // Prints the ID as eight uppercase hex digits after the "DeviceID" resource
                    // text; for example, 255 ends in " 000000FF".
                    return (string.Format((App.Instance.TryFindResource("DeviceID") as string) + " {0:X8}", did));
                }
            }
            return FallbackValue;
        }

        /// <summary>
        /// Returns "" when the sensor is disabled or its type has no case. For CO2, RF and VOC it
        /// reads the measurement from parameter 270, 272 or 274 at the slot index. It parses that
        /// with float.TryParse, using the current culture, and a failed parse gives 0.
        /// </summary>
        private string CreateValueStringSensor(Device dev, ParameterCrawler crawler, UInt16 SubId)
        {
            string en = crawler.RawValue(SensorEnabledParaId, SubId);
            string tp = crawler.RawValue(SensorTypeParaId, SubId);
            string nm = crawler.RawValue(SensorNameParaId, SubId);
            UInt16 iEn = 0;
            UInt16.TryParse(en, out iEn);
            UInt16 iNm = 0;
            UInt16.TryParse(nm, out iNm);
            if (iEn > 0)
            {
                float rv = 0;
                UInt16 iTp = 0;
                UInt16.TryParse(tp, out iTp);
                switch ((SensorTyp_e)iTp)
                {
                    case SensorTyp_e.SENSOR_TYP_CO2:
                        {
                            string val = crawler.RawValue(270, SubId);
                            float.TryParse(val, out rv);
                            // The format "{1:0.}" rounds to a whole number: the room text, two
                            // spaces, then for example 612.6 shown as "613ppm".
                            return string.Format("{0}  {1:0.}ppm", CreateRoomString(iNm), rv);
                        }

                    case SensorTyp_e.SENSOR_TYP_RF:    // feuchte
                        {
                            string val = crawler.RawValue(272, SubId);
                            float.TryParse(val, out rv);
                            return string.Format("{0}  {1:0.}%", CreateRoomString(iNm), rv);
                        }

                    case SensorTyp_e.SENSOR_TYP_VOC:
                        {
                            string val = crawler.RawValue(274, SubId);
                            float.TryParse(val, out rv);
                            return string.Format("{0}  {1:0.}ppm", CreateRoomString(iNm), rv);
                        }

                    // Digital sensors show only the resource text, with no room name and no
                    // measurement.
                    case SensorTyp_e.SENSOR_TYP_DIGITAL:
                        {
                            return App.Instance.TryFindResource("Digital") as string;
                        }
                }
            }

            return "";
        }

        /// <summary>
        /// The duo counterpart of CreateValueStringSensor, reading parameters 4040, 4020 and 4050.
        /// The combined CO2_RF and VOC_RF types show the CO2 and VOC readings.
        /// </summary>
        private string CreateValueStringDuoSensor(Device dev, ParameterCrawler crawler, UInt16 SubId)
        {
            string en = crawler.RawValue(SensorEnabledParaId, SubId);
            string tp = crawler.RawValue(SensorTypeParaId, SubId);
            string nm = crawler.RawValue(SensorNameParaId, SubId);
            UInt16 iEn = 0;
            UInt16.TryParse(en, out iEn);
            UInt16 iNm = 0;
            UInt16.TryParse(nm, out iNm);
            if (iEn > 0)
            {
                float rv = 0;
                UInt16 iTp = 0;
                UInt16.TryParse(tp, out iTp);
                switch ((SensorTyp_e)iTp)
                {
                    case SensorTyp_e.SENSOR_TYP_CO2_RF:
                    case SensorTyp_e.SENSOR_TYP_CO2:
                        {
                            string val = crawler.RawValue(4040, SubId);
                            float.TryParse(val, out rv);
                            return string.Format("{0}  {1:0.}ppm", CreateRoomString(iNm), rv);
                        }
                    case SensorTyp_e.SENSOR_TYP_RF:
                        {
                            string val = crawler.RawValue(4020, SubId);
                            float.TryParse(val, out rv);
                            return string.Format("{0}  {1:0.}%", CreateRoomString(iNm), rv);
                        }
                    case SensorTyp_e.SENSOR_TYP_VOC_RF:
                    case SensorTyp_e.SENSOR_TYP_VOC:
                        {
                            string val = crawler.RawValue(4050, SubId);
                            float.TryParse(val, out rv);
                            return string.Format("{0}  {1:0.}ppm", CreateRoomString(iNm), rv);
                        }
                    case SensorTyp_e.SENSOR_TYP_DIGITAL:
                        {
                            // The value builder has a digital case but the duo name builder does
                            // not, so a digital duo sensor shows the "Digital" text as its value
                            // while its name is FallbackValue.
                            return App.Instance.TryFindResource("Digital") as string;
                        }
                }
            }

            return "";
        }

        /// <summary>
        /// Reads parameter 980 at sub 0 through the crawler, without the explicit refresh that
        /// CreateActNameStringEnOcean does. ReadFromDevice calls this before the name builder, so
        /// this read comes before that refresh.
        /// </summary>
        private string CreateActValueStringEnOcean(Device dev, ParameterCrawler crawler, UInt16 SubId)
        {

            string nn = crawler.RawValue(980, 0);
            UInt16 In = 0;
            UInt16.TryParse(nn, out In);
            // When parameter 980 does not parse to a value above 0, the bare "Typ:" prefix is
            // returned, not an empty string.
            string res = "Typ:";
            if (In > 0)
            {
                // The byte at 995, read at this.SubId, holds two type codes: the low nibble first
                // and the high nibble second. Either code above 6 makes the whole result empty;
                // for example, 0x70 has a low nibble of 0 but a high nibble of 7, so "" is
                // returned.
                byte bty = crawler.ReadFromDevice<byte>(995, this.SubId);
                uint ty = (uint)(bty & 0x0F);
                uint ty2 = (uint)((bty >> 4) & 0x0F);
                if (ty > 6)
                {
                    return "";
                }
                if (ty2 > 6)
                {
                    return ("");
                }
                // The first label is appended directly after "Typ:". UNKNOWN0, UNKNOWN6 and any
                // code without a case add nothing.
                switch ((EnOceanDeviceType_e)ty)
                {
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_CO2:
                        {
                            res = string.Format("{0}{1}", res, App.Instance.TryFindResource("CO2") as string);
                            break;
                        }
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_RF:
                        {
                            res = string.Format("{0}{1}", res, App.Instance.TryFindResource("rF") as string);
                            break;
                        }
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_VOC:
                        {
                            res = string.Format("{0}{1}", res, App.Instance.TryFindResource("VOC") as string);
                            break;
                        }
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_TASTER:
                        {
                            res = string.Format("{0}{1}", res, App.Instance.TryFindResource("EnOceanTaster") as string);
                            break;
                        }
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_TEMPERATUR:
                        {
                            // The TEMPERATUR type uses a fixed "T" instead of a resource lookup,
                            // here and for the second code.
                            res = string.Format("{0}{1}", res, "T");
                            break;
                        }
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_UNKNOWN0:
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_UNKNOWN6:
                        {
                            break;
                        }
                }

                // The second label is preceded by four spaces, so a byte whose two nibbles are
                // both handled gives "Typ:", the first label, four spaces, then the second label.
                switch ((EnOceanDeviceType_e)ty2)
                {
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_CO2:
                        {
                            res = string.Format("{0}    {1}", res, App.Instance.TryFindResource("CO2") as string);
                            break;
                        }
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_RF:
                        {
                            res = string.Format("{0}    {1}", res, App.Instance.TryFindResource("rF") as string);
                            break;
                        }
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_VOC:
                        {
                            res = string.Format("{0}    {1}", res, App.Instance.TryFindResource("VOC") as string);
                            break;
                        }
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_TASTER:
                        {
                            res = string.Format("{0}    {1}", res, App.Instance.TryFindResource("EnOceanTaster") as string);
                            break;
                        }
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_TEMPERATUR:
                        {
                            res = string.Format("{0}    {1}", res, "T");
                            break;
                        }
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_UNKNOWN0:
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_UNKNOWN6:
                        {
                            break;
                        }
                }                
            }
            return res;
            
        }

        /// <summary>
        /// Maps the room-naming value to a resource label. Values of 12 or more, and values below
        /// 12 that no case covers, give "". A missing resource key yields null, which string.Format
        /// prints as empty.
        /// </summary>
        private string CreateRoomString(UInt16 val)
        {
            if (val < 12)
            {
                switch ((SensorBenennung_e)val)
                {
                    case SensorBenennung_e.SENSOR_1:
                        {
                            return App.Instance.TryFindResource("Sensor1") as string;
                        }

                    case SensorBenennung_e.SENSOR_2:
                        {
                            return App.Instance.TryFindResource("Sensor2") as string;
                        }

                    case SensorBenennung_e.SENSOR_3:
                        {
                            return App.Instance.TryFindResource("Sensor3") as string;
                        }

                    case SensorBenennung_e.SENSOR_4:
                        {
                            return App.Instance.TryFindResource("Sensor4") as string;
                        }

                    case SensorBenennung_e.SENSOR_BAD:    // b
                        {
                            return App.Instance.TryFindResource("Bad") as string;
                        }

                    case SensorBenennung_e.SENSOR_WC:    // bk
                        {
                            return App.Instance.TryFindResource("WC") as string;
                        }

                    case SensorBenennung_e.SENSOR_KINDERZIMMER:    // kz
                        {
                            return App.Instance.TryFindResource("Kinderzimmer") as string;
                        }

                    case SensorBenennung_e.SENSOR_KUECHE:    // k
                        {
                            return App.Instance.TryFindResource("Küche") as string;
                        }

                    case SensorBenennung_e.SENSOR_SCHLAFZIMMER:    // sz
                        {
                            return App.Instance.TryFindResource("Schlafzimmer") as string;
                        }

                    case SensorBenennung_e.SENSOR_WOHNZIMMER:    // wz
                        {
                            return App.Instance.TryFindResource("Wohnzimmer") as string;
                        }

                    case SensorBenennung_e.SENSOR_ZONE1:    // z1
                        {
                            return App.Instance.TryFindResource("Zone1") as string;
                        }

                    case SensorBenennung_e.SENSOR_ZONE2:    // z2
                        {
                            return App.Instance.TryFindResource("Zone2") as string;
                        }
                }
            }
            return ("");
        }
    }
}
