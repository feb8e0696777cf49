/*
 * Checks the commissioning protocol that Model.CreateInstallationDokument writes as a text file
 * named after the unit's serial number. The test gives the simulated unit a unique serial and
 * connects a model with two entries, one for the protocol and one excluded from it. It then fills
 * in project, customer and notes, reads the single matching file and deletes it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using HERMES.Interface;
using KwlInbetriebnahme.Model;
using Xunit;

namespace KwlInbetriebnahme.Tests
{
    public class InbetriebnahmeTests
    {
        [Fact]
        public void ProtocolHoldsTheDocumentDataAndTheEntriesNotExcluded()
        {
            Device dev = SimulatedUnit.Find();
            // A new GUID per run keeps the serial, and so the file name, unique, so Single finds
            // only this run's file.
            string serial = "4001" + Guid.NewGuid().ToString("N");
            dev.Parameters[94].WriteToDevice(serial, 0);
            var model = SimulatedUnit.Connect(dev,
                new ParameterString { Name = "Zuluft Nenn", RawValue = "120" },
                new ParameterString { Name = "Servicecode", RawValue = "4711", ExcludedFromProtocoll = true });
            var dokument = new ParameterInbetriebnahmeAbschluss { Notizen = "Filter getauscht" };
            dokument.Projekt.Bezeichnung = "Haus Sonnenweg";
            dokument.Kunde.Name = "Krämer";
            dokument.Kunde.PlzOrt = "12345 Lindenau";

            model.CreateInstallationDokument(dokument);

            // The file goes to Inbetriebnahmeprotokolle under the base directory, named serial,
            // underscore and more text, ending in .txt.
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
                // An excluded entry leaves out both its name and its value.
                Assert.DoesNotContain("Servicecode", text);
                Assert.DoesNotContain("4711", text);
            }
            finally
            {
                // Deleted in finally, so a failed assertion still removes the file.
                File.Delete(file);
            }
        }
    }
}
