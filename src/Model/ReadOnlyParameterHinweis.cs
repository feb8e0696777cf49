/*
 * Shows one of up to five active hint slots of the device as text. ReadFromDevice reads the byte
 * list at ParaId and walks it while counting the entries that count as hints. It stores a code
 * string for the entry at the slot that Identifier selects, or "0" when that slot is empty. Value
 * then maps the stored code through ParameterStates to display text. Every store goes through the
 * UI dispatcher.
 */
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ReadOnlyParameterHinweis : ReadOnlyParameterBase
    {
        #region IBaseParameter Members

        public string FallbackValue;
        /// <summary>
        /// Selects the slot. "Hinweis1" to "Hinweis5" map to indexes 0 to 4; any other text,
        /// including null, uses index 0.
        /// </summary>
        public string Identifier;
        public override string Name { get; set; }
        /// <summary>
        /// Lookup table for Value. Keys are compared as integers, and a key that does not parse
        /// counts as 0.
        /// </summary>
        public List<ParameterValueState> ParameterStates { get; set; }

        #endregion

        #region IExtValueParameter Members

        /// <summary>
        /// A RawValue that does not parse is treated as 0. The first state whose key equals it
        /// wins, and with no match the result is "-". Example: RawValue "8" with states keyed "0"
        /// and "8" returns the value of the "8" entry.
        /// </summary>
        public override string Value
        {
            get
            {
                int iRawVal = 0;
                int.TryParse(RawValue, out iRawVal);
                foreach (var vs in ParameterStates)
                {
                    int iKey = 0;
                    int.TryParse( vs.Key, out iKey );
                    if (iRawVal == iKey)
	                    return vs.Value;
                }
                return "-";
            }
        }

        /// <summary>
        /// The codes written are not the byte values themselves: byte 10 writes "2" and byte 9
        /// writes "3", for example. Value looks these written codes up, so the ParameterStates keys
        /// have to match the codes and not the raw bytes.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            byte[] array;
            // When the device lacks ParaId, a single zero byte is used instead. Byte 0 is no hint,
            // so the slot ends up as "0".
            if (dev.ParameterExists(ParaId))
            { array = crawler.ReadFromDevice<byte>(ParaId); }
            else
            {
                array = new byte[1];
            }
            int iHindex = 0;
            switch (Identifier)
            {
                case "Hinweis1":
                    {
                        iHindex = 0;
                        break;
                    }
                case "Hinweis2":
                    {
                        iHindex = 1;
                        break;
                    }
                case "Hinweis3":
                    {
                        iHindex = 2;
                        break;
                    }
                case "Hinweis4":
                    {
                        iHindex = 3;
                        break;
                    }
                case "Hinweis5":
                    {
                        iHindex = 4;
                        break;
                    }
                default:
                    {
                        iHindex = 0;
                        break;
                    }
            }
            // Hints are counted in array order. Bytes 0, 1, 3, 11 and anything above 18 are not
            // hints and do not advance the count. E.g. with {0,2,0,9,4} and Hinweis2, the 2 is
            // hint 0 and the 9 writes "3". "0" is written when there are no more hints than this
            // slot's index, so the slot shows no hint that is no longer active.
            int numAktHints = 0;
            // Stops at the first hint whose position equals the slot index; bytes after it are not
            // read.
            for (var xy = 0; xy < array.Length; xy++)
            {
                switch (array[xy])
                {
                    case 0:
                    case 1:
                        {
                            break;
                        }
                    // Every hint case follows the same pattern: if this is the slot's hint, write
                    // its code and return; otherwise count it and go on. Example: Hinweis3 (index
                    // 2) with {2, 0, 4, 13}: byte 2 raises the count to 1, byte 0 is skipped, byte
                    // 4 raises it to 2, and byte 13 writes "20".
                    case 2:
                        {
                            if(numAktHints == iHindex)
                            {
                                WriteToRawValue("7");
                                return;
                            }
                            numAktHints++;                            
                            break;
                        }

                    case 3:
                        {
                            break;
                        }

                    case 4:
                        {
                            if (numAktHints == iHindex)
                            {
                                WriteToRawValue("8");
                                return;
                            }
                            numAktHints++;                            
                            break;
                        }

                    // The codes do not follow the byte order: byte 5 writes "10", byte 8 writes
                    // "19" and byte 13 writes "20".
                    case 5:
                        {
                            if (numAktHints == iHindex)
                            {
                                WriteToRawValue("10");
                                return;
                            }
                            numAktHints++;                            
                            break;
                        }

                    case 6:
                        {
                            if (numAktHints == iHindex)
                            {
                                WriteToRawValue("11");
                                return;
                            }
                            numAktHints++;
                            break;
                        }

                    case 7:
                        {
                            if (numAktHints == iHindex)
                            {
                                WriteToRawValue("12");
                                return;
                            }
                            numAktHints++;
                            break;
                        }

                    case 8:
                        {
                            if (numAktHints == iHindex)
                            {
                                WriteToRawValue("19");
                                return;
                            }
                            numAktHints++;
                            break;
                        }

                    case 9:
                        {
                            if (numAktHints == iHindex)
                            {
                                WriteToRawValue("3");
                                return;
                            }
                            numAktHints++;                            
                            break;
                        }
                    case 10:
                        {
                            if (numAktHints == iHindex)
                            {
                                WriteToRawValue("2");
                                return;
                            }
                            numAktHints++;                            
                            break;
                        }

                    case 11:
                        {
                            break;
                        }

                    case 12:
                        {
                            if (numAktHints == iHindex)
                            {
                                WriteToRawValue("4");
                                return;
                            }
                            numAktHints++;                            
                            break;
                        }
                    case 13:
                        {
                            if (numAktHints == iHindex)
                            {
                                WriteToRawValue("20");
                                return;
                            }
                            numAktHints++;                            
                            break;
                        }

                    case 14:
                        {
                            if (numAktHints == iHindex)
                            {
                                WriteToRawValue("17");
                                return;
                            }
                            numAktHints++;                            
                            break;
                        }

                    case 15:
                        {
                            if (numAktHints == iHindex)
                            {
                                WriteToRawValue("15");
                                return;
                            }
                            numAktHints++;                            
                            break;
                        }

                    case 16:
                        {
                            if (numAktHints == iHindex)
                            {
                                WriteToRawValue("14");
                                return;
                            }
                            numAktHints++;                            
                            break;
                        }

                    case 17:
                        {
                            if (numAktHints == iHindex)
                            {
                                WriteToRawValue("13");
                                return;
                            }
                            numAktHints++;
                            break;
                        }

                    case 18:
                        {
                            if (numAktHints == iHindex)
                            {
                                WriteToRawValue("9");
                                return;
                            }
                            numAktHints++;
                            break;
                        }
                }
            }
            // default bei
            WriteToRawValue("0");
        }

        #endregion

        /// <summary>
        /// Writes the code to RawValue and clears Name, each through a blocking Dispatcher.Invoke
        /// onto the UI thread. With no application object nothing is written. Exceptions are
        /// swallowed, so a failed write leaves the previous code in place.
        /// </summary>
        private void WriteToRawValue(string val)
        {
            if (null != App.Current)
            {
                try
                {
                    App.Current.Dispatcher.Invoke(new Func<string>(() => { return RawValue = val; }));
                    App.Current.Dispatcher.Invoke(new Func<string>(() => { return Name = ""; }));
                }
                catch (Exception)
                { }
                return;
            }
        }
    }
}
