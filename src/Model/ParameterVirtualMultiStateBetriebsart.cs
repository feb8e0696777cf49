/*
 * Operating-mode entry that also tracks season parameter 523. Reads record whether that parameter
 * is 1, and writes are suppressed for raw values "4" and "5" while it reads 0.
 */
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using System;

namespace KwlInbetriebnahme.Model
{
    [Serializable]
    public class ParameterVirtualMultiStateBetriebsart : ParameterVirtualMultiState
    {
        /// <summary>        
        /// Prüft ob der Rohwert 4 oder 5 (WRG- bzw. ECO-Betrieb) ist
        /// </summary>
        public bool CheckEcoBeforeChange()
        {
            // Compared as strings, so "04" or " 5" return false.
            if (RawValue == "5")
                return true;
            else if(RawValue == "4")
                return true;
            else
                return false;
        }

        public string ActualMessage { get; set; }

        public bool IstSommer { get; set; }

        public override void WriteToDevice(Device dev)
        {
            // The season is read from the device at write time; IstSommer is not used here.
            ushort HomeJahreszeitSommerWinter = dev.Parameters[523].ReadFromDevice<ushort>(0);
            if (HomeJahreszeitSommerWinter == 0)
            {
                // Beim Wechsel von Lüftemodus auf Sommer 
                // bleiben der WRG und ECO-Betrieb erhalten
                if (RawValue == "5") return;
                if (RawValue == "4") return;                
            }

            base.WriteToDevice(dev);
        }

        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            ushort HomeJahreszeitSommerWinter = crawler.ReadFromDevice<ushort>(523, 0);
            // True only for 1; 0 and any other value give false. It is set before the base read
            // builds the name and value.
            IstSommer = (HomeJahreszeitSommerWinter == 1 ? true : false);
            base.ReadFromDevice(dev, crawler);
        }
    }
}
