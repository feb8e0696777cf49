using System;
using System.Xml.Serialization;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// IP address of the unit, one octet per sub-id (0..3). Each crawl round reads the unit's
    /// address into the octets, so the edit copy starts from it.
    /// </summary>
    [Serializable]
    public class ParameterIpAdr : EditableParameterBase
    {
        public override string Name { get; set; }

        /// <summary>
        /// The address with dots; RawValue holds the four octets joined by "|" as read.
        /// </summary>
        public override string Value { get { return RawValue.Replace('|', '.'); } }

        /// <summary>
        /// The address a.b.c.d as Oktett1 = a (sub-id 0) to Oktett4 = d (sub-id 3).
        /// </summary>
        [XmlIgnore]
        public byte Oktett1 { get; set; }
        [XmlIgnore]
        public byte Oktett2 { get; set; }
        [XmlIgnore]
        public byte Oktett3 { get; set; }
        [XmlIgnore]
        public byte Oktett4 { get; set; }

        /// <summary>
        /// The octets are read before the value itself.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            Oktett1 = crawler.ReadFromDevice<byte>(ParaId, 0);
            Oktett2 = crawler.ReadFromDevice<byte>(ParaId, 1);
            Oktett3 = crawler.ReadFromDevice<byte>(ParaId, 2);
            Oktett4 = crawler.ReadFromDevice<byte>(ParaId, 3);
            base.ReadFromDevice(dev, crawler);
        }

        public override void WriteToDevice(Device dev)
        {
            dev.Parameters[ParaId].WriteToDevice<byte>(Oktett1, 0);
            dev.Parameters[ParaId].WriteToDevice<byte>(Oktett2, 1);
            dev.Parameters[ParaId].WriteToDevice<byte>(Oktett3, 2);
            dev.Parameters[ParaId].WriteToDevice<byte>(Oktett4, 3);
        }
    }
}
