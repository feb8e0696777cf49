/*
 * Formats five UInt16 words read from the device as text. ReadFromDevice fetches the word array
 * for ParaId through the crawler and stores the result in RawValue, and Value returns RawValue as
 * it is.
 */
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using System;
using System.Xml.Serialization;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ReadOnlyParameterDatumUhrzeit : ReadOnlyParameterBase
    {
        #region IBaseParameter Members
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

        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            var strAnzeige = "";
            if (null != dev)
            {
                var rl = crawler.ReadFromDevice<UInt16>(this.ParaId);
                if (null != rl)
                {
                    if (rl.Length >= 5)
                    {
                        // Needs at least five words; with a null device, a null result or a
                        // shorter array, RawValue keeps its earlier text. Example: {1, 2, 3, 4, 5}
                        // becomes "03.02.1    04:05".
                        strAnzeige = @rl[2].ToString("00") + "." + rl[1].ToString("00") + "." + rl[0].ToString();
                        strAnzeige += "    ";
                        strAnzeige = strAnzeige + rl[3].ToString("00") + ":" + rl[4].ToString("00");
                        RawValue = strAnzeige;
                    }
                }
            }
        }

        #endregion
    }
}
