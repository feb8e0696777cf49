/*
 * Turns one entry of a device error stack into display text. ReadFromDevice reads four configured
 * stack parameters at this object's SubId. It packs id, sub-id and a packed timestamp into
 * RawValue as "id|subid|dt" on the UI dispatcher, and it sets IsPending from the pending flag.
 * Value later splits that string, looks up the id pair in ErrorList and appends the timestamp
 * decoded by GetErrorDTString. When no entry matches, Value returns UnknownErrorString.
 */
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ReadOnlyParameterError : ReadOnlyParameterBase
    {
        protected bool _isPending;

        public override string Name { get; set; }

        /// <summary>
        /// Value searches this list in order and uses the first entry whose ErrorId and ErrorSubId
        /// both match, so a later duplicate pair is never reached.
        /// </summary>
        public List<ErrorDefinition> ErrorList { get; set; }

        /// <summary>
        /// ErrorStackParaId, ErrorStackSubId, ErrorStackDT and ErrorStackPending are device
        /// parameter IDs. Each is read at this object's SubId only when the device reports that the
        /// parameter exists; otherwise its part stays 0.
        /// </summary>
        public UInt16 ErrorStackParaId { get; set; }

        public UInt16 ErrorStackSubId { get; set; }

        public UInt16 ErrorStackDT { get; set; }

        public UInt16 ErrorStackPending { get; set; }

        public string UnknownErrorString { get; set; }

        /// <summary>
        /// Raises PropertyChanged on every set, including when the value does not change.
        /// </summary>
        public bool IsPending
        {
            get
            {
                return _isPending;
            }

            set
            {
                _isPending = value;
                OnPropertyChanged("IsPending");
            }
        }
        public string IsPendingIconPath { get; set; }
        public string IsNotPendingIconPath { get; set; }

        /// <summary>
        /// Parses the three '|' parts with TryParse, so a part that is not a number counts as 0.
        /// Example: "12|3|0" with an entry (12, 3, "text") gives "text" plus two spaces, because a
        /// zero timestamp decodes to an empty string.
        /// </summary>
        public override string Value
        {
            get
            {
                string errTxt = "";

                string[] strPar = this.RawValue.Split(new char[] { '|' });
                if (strPar != null)
                {
                    {
                        UInt16 iId = 0;
                        UInt16.TryParse(strPar[0], out iId);
                        UInt16 iSubId = 0;
                        UInt16.TryParse(strPar[1], out iSubId);
                        uint uiDT = 0;
                        uint.TryParse(strPar[2], out uiDT);

                        foreach (var ele in ErrorList)
                        {
                            if (ele.ErrorId == iId && ele.ErrorSubId == iSubId)
                            {
                                errTxt = ele.ErrorText;
                                return errTxt + "  " + GetErrorDTString(uiDT);
                            }
                        }
                    }
                }

                return UnknownErrorString;
            }
        }

        /// <summary>
        /// Takes the packed value apart by bit fields: bits 0-6 plus 2000, bits 7-10, bits 11-15,
        /// bits 16-21 and bits 22-26. The output order is bits 11-15, bits 7-10, the year value,
        /// four spaces, then bits 22-26 and bits 16-21, followed by " Uhr". Example: 0x00010180
        /// gives "00.03.2000    00:01 Uhr".
        /// </summary>
        private string GetErrorDTString(uint DT)
        {
            uint iSec = ((DT >> 16) & (uint)0x3f);
            uint iMon = ((DT >> 16 >> 6) & (uint)0x1f);
            uint iYr = ((DT & 0x7F) + 2000);
            uint iDay = ((DT >> 7) & (uint)0x0f);
            uint iHor = ((DT >> 11) & (uint)0x1f);

            // The year bits are not checked here, so a value that has only bits 0-6 set, such as
            // 5, gives an empty string.
            if ((0 == iSec) && (0 == iMon) && (0 == iHor) && (0 == iDay))
                return "";
            // The custom format "00." pads to two digits and shows no decimal part.
            string unix = string.Format("{0:00.}", iHor) + "." + string.Format("{0:00.}", iDay) + "." + string.Format("{0:0000.}", iYr) + "    ";
            return unix + string.Format("{0:00.}", iMon) + ":" + string.Format("{0:00.}", iSec) + " Uhr";
        }

        /// <summary>
        /// The timestamp is read as a typed uint. Id, sub-id and pending come from the crawler's
        /// text form and are parsed, so a failed parse or a missing parameter leaves 0.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {


            string errId;
            string errSubId;
            string errPending;
            uint iId = 0;
            uint iSubId = 0;
            uint iDt = 0;
            UInt16 pending = 0;

            if (dev.ParameterExists(ErrorStackParaId))
            {
                errId = crawler.RawValue(ErrorStackParaId, SubId);
                uint.TryParse(errId, out iId);
            }

            if (dev.ParameterExists(ErrorStackSubId))
            {
                errSubId = crawler.RawValue(ErrorStackSubId, SubId);
                uint.TryParse(errSubId, out iSubId);
            }

            if (dev.ParameterExists(ErrorStackDT))
                iDt = crawler.ReadFromDevice<uint>(ErrorStackDT, SubId);

            if (dev.ParameterExists(ErrorStackPending))
            {
                errPending = crawler.RawValue(ErrorStackPending, SubId);
                UInt16.TryParse(errPending, out pending);
            }

            // Example: id 12, sub-id 3 and timestamp 0 give "12|3|0", the layout that Value splits
            // on '|'.
            var strVar = iId.ToString() + "|" + iSubId.ToString() + "|" + iDt.ToString();
            WriteToRawValue(strVar);
            // IsPending is set after the RawValue write has been dispatched, and this set happens
            // on the calling thread.
            if (pending != 0)
                IsPending = true;
            else
                IsPending = false;
        }

        /// <summary>
        /// Assigns RawValue and then clears Name through synchronous Dispatcher.Invoke calls, so
        /// both run on the UI thread while the caller waits. Without an application object nothing
        /// is stored. Any exception from either call is discarded, which can leave RawValue set
        /// while Name is not cleared.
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
