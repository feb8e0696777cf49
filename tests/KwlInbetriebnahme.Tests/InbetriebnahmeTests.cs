using System;
using System.IO;
using System.Linq;
using HERMES.Interface;
using KwlInbetriebnahme.Model;
using KwlInbetriebnahme.Properties;
using Xunit;

namespace KwlInbetriebnahme.Tests
{
    public class InbetriebnahmeTests
    {
        [Fact]
        public void ProtocolHoldsTheDocumentDataAndTheEntriesNotExcluded()
        {
            var hermes = new HERMESParaInterface();
            hermes.UsbLookForDevices(0x1252, -1);
            Device dev = hermes.Devices[0];
            string serial = "4001" + Guid.NewGuid().ToString("N");
            dev.Parameters[94].WriteToDevice(serial, 0);
            var model = new KwlInbetriebnahme.Model.Model();
            model.CompleteParameterList.Add(new ParameterString { Name = "Zuluft Nenn", RawValue = "120" });
            model.CompleteParameterList.Add(new ParameterString { Name = "Servicecode", RawValue = "4711", ExcludedFromProtocoll = true });
            model.Initialize(hermes, dev);
            var dokument = new ParameterInbetriebnahmeAbschluss { Notizen = "Filter getauscht" };
            dokument.Projekt.Bezeichnung = "Haus Sonnenweg";
            dokument.Kunde.Name = "Krämer";
            dokument.Kunde.PlzOrt = "12345 Lindenau";

            model.CreateInstallationDokument(dokument);

            string file = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Inbetriebnahmeprotokolle"), serial + "_*.txt").Single();
            try
            {
                string text = File.ReadAllText(file);
                Assert.Contains("Seriennummer: " + serial, text);
                Assert.Contains("Haus Sonnenweg", text);
                Assert.Contains("Krämer", text);
                Assert.Contains("12345 Lindenau", text);
                Assert.Contains("Filter getauscht", text);
                Assert.Contains("Zuluft Nenn: 120", text);
                Assert.DoesNotContain("Servicecode", text);
                Assert.DoesNotContain("4711", text);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void StoredEntriesComeBackInTheNextDocument()
        {
            string firma = Settings.Default.KundeFirma;
            string notizen = Settings.Default.NotizenIBS;
            try
            {
                new InbetriebnameKundeInfo { Firma = "Lüftungsbau Krämer" }.StoreDefaultValue();
                Settings.Default.NotizenIBS = "Zugang über Keller";

                Assert.Equal("Lüftungsbau Krämer", new InbetriebnameKundeInfo().Firma);
                var dokument = new ParameterInbetriebnahmeAbschluss();
                Assert.Equal("Lüftungsbau Krämer", dokument.Kunde.Firma);
                Assert.Equal("Zugang über Keller", dokument.Notizen);
            }
            finally
            {
                Settings.Default.KundeFirma = firma;
                Settings.Default.NotizenIBS = notizen;
                Settings.Default.Save();
            }
        }
    }
}
