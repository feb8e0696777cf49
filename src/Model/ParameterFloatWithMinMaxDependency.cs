using System;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Number whose limits are other values of the unit: each crawl round reads MinValue and
    /// MaxValue from the parameters the content names, so the typed value is checked against them.
    /// </summary>
    [Serializable]
    public class ParameterFloatWithMinMaxDependency : ParameterFloat
    {
        /// <summary>
        /// Unit parameter and sub-id that hold the lower limit.
        /// </summary>
        public ushort MinValueParaId { get; set; }
        public ushort MinValueSubId { get; set; }

        /// <summary>
        /// Unit parameter and sub-id that hold the upper limit.
        /// </summary>
        public ushort MaxValueParaId { get; set; }
        public ushort MaxValueSubId { get; set; }

        /// <summary>
        /// The limits are read before the value itself.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            MinValue = crawler.ReadFromDevice<float>(MinValueParaId, MinValueSubId);
            MaxValue = crawler.ReadFromDevice<float>(MaxValueParaId, MaxValueSubId);
            base.ReadFromDevice(dev, crawler);
        }
    }
}
