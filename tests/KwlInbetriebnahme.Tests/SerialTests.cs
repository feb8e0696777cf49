/*
 * Covers three things: the serial number format rule, the choice of a factory dataset by a
 * serial's part number, and the upload of a chosen dataset to a simulated unit. KwlSerial judges
 * the format. KwlDataset loads a dataset file of one device type, then checks a serial and returns
 * the matching dataset. Model.UploadFactorySettings writes each dataset value and the serial to
 * the unit, stores them, and reports progress through OnFactoryDatasetUploadProgressChange. The
 * test passes those reports on to the view model's private handler.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using KwlInbetriebnahme.ViewModel;
using Xunit;

namespace KwlInbetriebnahme.Tests
{
    public class SerialTests
    {
        /// <summary>
        /// Only the 14-digit string counts as valid. A string one digit short, a string of the same
        /// length holding a hyphen, and null are each rejected, and null gives false rather than an
        /// exception.
        /// </summary>
        [Theory]
        [InlineData("40010120260001", true)]
        [InlineData("4001012026001", false)]
        [InlineData("4001012026-001", false)]
        [InlineData(null, false)]
        public void SerialRule(string serial, bool valid)
        {
            Assert.Equal(valid, new KwlSerial(serial).IsSerialValid);
        }

        [Fact]
        public void KnownPartNumberGivesItsDatasetAndUnknownGivesError()
        {
            KwlDataset datasets = new KwlDataset();
            Assert.True(datasets.ReadDatasetFromFile("KWL_Werkseinstellungen.Dataset", KwlDatasetType_e.DATASET_TYPE_KWL));

            Assert.Equal(KwlDatasetError_e.ERROR_NONE, datasets.CheckSerialForKnownDataset("40010120260001"));
            // The serial begins with 400101, and the dataset returned carries exactly that part
            // number.
            Assert.Equal("400101", datasets.GetDatasetFromSerial("40010120260001").ArtikelnummerAlsTeilDerSeriennummer);

            Assert.Equal(KwlDatasetError_e.ERROR_UNKNOWN_PART_NUMBER, datasets.CheckSerialForKnownDataset("99999920260001"));
            // A bare six-digit part number fails as a malformed serial, so it reports
            // ERROR_SERIAL_INVALID rather than an unknown part number.
            Assert.Equal(KwlDatasetError_e.ERROR_SERIAL_INVALID, datasets.CheckSerialForKnownDataset("400101"));
        }

        /// <summary>
        /// A missing file and a DLZ file read as the KWL type both make ReadDatasetFromFile return
        /// false. The lookup then reports ERROR_NO_DATASET_LOADED for a serial that would otherwise
        /// match.
        /// </summary>
        [Theory]
        [InlineData("Fehlt.Dataset", KwlDatasetType_e.DATASET_TYPE_KWL)]
        [InlineData("DLZ_Werkseinstellungen.Dataset", KwlDatasetType_e.DATASET_TYPE_KWL)]
        public void FileMissingOrOfOtherTypeLoadsNothing(string fileName, KwlDatasetType_e type)
        {
            KwlDataset datasets = new KwlDataset();

            Assert.False(datasets.ReadDatasetFromFile(fileName, type));
            Assert.Equal(KwlDatasetError_e.ERROR_NO_DATASET_LOADED, datasets.CheckSerialForKnownDataset("40010120260001"));
        }

        [Fact]
        public void UploadWritesDatasetAndSerialAndStores()
        {
            Device dev = SimulatedUnit.Find();
            KwlInbetriebnahme.Model.Model model = SimulatedUnit.Connect(dev);

            KwlDataset datasets = new KwlDataset();
            datasets.ReadDatasetFromFile("KWL_Werkseinstellungen.Dataset", KwlDatasetType_e.DATASET_TYPE_KWL);
            const string serial = "40010120269999";
            KwlDataset.ExportDataStructure dataset = datasets.GetDatasetFromSerial(serial);

            // The progress also goes to the view model, as Connect hands it on.
            MainViewModel viewModel = SimulatedUnit.ViewModel(model);
            // Reflection binds the private progress handler as an EventHandler, so each report can
            // be handed to it as the model's callback would.
            var shown = (EventHandler)typeof(MainViewModel).GetMethod("FactorySettingsUploadProgressChange", BindingFlags.NonPublic | BindingFlags.Instance)
                .CreateDelegate(typeof(EventHandler), viewModel);
            List<string> raised = new List<string>();
            viewModel.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            List<double> values = new List<double>();
            FactorySettingsUpdateProgress last = null;
            // Each report is forwarded to the view model, kept as the latest
            // FactorySettingsUpdateProgress, and its Progress.Value is recorded in order.
            model.OnFactoryDatasetUploadProgressChange = (sender, e) =>
            {
                shown(sender, e);
                last = (FactorySettingsUpdateProgress)sender;
                values.Add(last.Progress.Value);
            };

            model.UploadFactorySettings(dataset, serial);

            foreach (KwlDataset.DatasetValue value in dataset.Werte)
                Assert.Equal(value.Value, dev.Parameters[value.ParaId].RawValue(value.SubId));
            Assert.Equal(serial, dev.Parameters[94].RawValue());
            // Flash and NVRAM are each stored once for the whole upload, not once per written
            // value.
            Assert.Equal(1, dev.FlashStoreCount);
            Assert.Equal(1, dev.NvRamStoreCount);

            Assert.Equal(FactorySettingsUpdateState_e.UPDATE_STATE_DONE, last.State);
            // At DONE the progress value has reached its maximum, and the view model mirrors that
            // maximum and raises PropertyChanged for it.
            Assert.Equal(last.Progress.Maximum, (int)last.Progress.Value);
            Assert.Equal(last.Progress.Maximum, viewModel.FactoryProgressMax);
            Assert.Contains("FactoryProgressMax", raised);
            // One report at the start, one after each value, one at the end.
            Assert.Equal(dataset.Werte.Count + 2, values.Count);
        }
    }
}
