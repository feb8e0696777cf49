/*
 * Checks what each command of the EnOcean teach-in entry, the paired-sensor entries and the WLAN
 * choice writes to a simulated unit. Each test finds a fresh simulated unit, sets a command name
 * and the chosen values on an entry, calls WriteToDevice and reads raw values back by parameter id
 * and sub-id. The teach-in entry is built by TeachIn with fixed ids. The paired-sensor and status
 * entries are fetched by name and slot through SimulatedUnit.KwlEntry, so their ids, such as 987,
 * 995 and 996, are the ones those entries carry.
 */
using HERMES.Interface;
using KwlInbetriebnahme.Model;
using Xunit;

namespace KwlInbetriebnahme.Tests
{
    public class EnOceanTests
    {
        /// <summary>
        /// Builds a teach-in entry with learn mode at 981, received id at 982, EEP RORG, FUNC and
        /// type at 983 to 985, room at 986 and acknowledge at 988; the tests then read these ids
        /// back.
        /// </summary>
        private static ParameterEnOceanAnlernmodus TeachIn(string command)
        {
            return new ParameterEnOceanAnlernmodus
            {
                ParameterCommand = command,
                EnOceanLearnModeParaId = 981,
                EnOceanTechID = 982,
                EnOceanTeachRorg = 983,
                EnOceanTeachFunc = 984,
                EnOceanTeachType = 985,
                EnOceanTeachRoom = 986,
                EnOceanTeachInAck = 988
            };
        }

        /// <summary>
        /// The command flips the learn mode from the state last read into IsLearnmodeActive:
        /// inactive writes "1" and active writes "0".
        /// </summary>
        [Theory]
        [InlineData(false, "1")]
        [InlineData(true, "0")]
        public void SwitchLearnModeWritesTheOppositeOfTheLastReadState(bool active, string written)
        {
            Device dev = SimulatedUnit.Find();
            ParameterEnOceanAnlernmodus teachIn = TeachIn("SwitchLearnMode");
            teachIn.IsLearnmodeActive = active;

            teachIn.WriteToDevice(dev);

            Assert.Equal(written, dev.Parameters[981].RawValue());
        }

        [Fact]
        public void DropLastReceivedDataKeepsLearnModeOnAndClearsIdEepAndRoom()
        {
            Device dev = SimulatedUnit.Find();

            // Dropping the received data leaves 981 at "1", so teach-in goes on, and zeroes the
            // received id, EEP and room at 982 to 986.
            TeachIn("DropLastReceivedData").WriteToDevice(dev);

            Assert.Equal("1", dev.Parameters[981].RawValue());
            foreach (ushort paraId in new ushort[] { 982, 983, 984, 985, 986 })
                Assert.Equal("0", dev.Parameters[paraId].RawValue());
        }

        [Fact]
        public void SaveDeviceDataAcknowledgesTheReceivedSensor()
        {
            Device dev = SimulatedUnit.Find();

            // Saving the device data sets the acknowledge parameter 988 to "1".
            TeachIn("SaveDeviceData").WriteToDevice(dev);

            Assert.Equal("1", dev.Parameters[988].RawValue());
        }

        [Fact]
        public void ManualEepLandsInTheReceivedEepParameters()
        {
            Device dev = SimulatedUnit.Find();
            ParameterEnOceanAnlernmodus teachIn = TeachIn("SubmitEEpData");
            // The EEP bytes land as decimal text: 0xD2 becomes "210", 0x01 "1" and 0x12 "18".
            teachIn.SelectedEEpRORG = 0xD2;
            teachIn.SelectedEEpFUNC = 0x01;
            teachIn.SelectedEEpTYP = 0x12;

            teachIn.WriteToDevice(dev);

            Assert.Equal("210", dev.Parameters[983].RawValue());
            Assert.Equal("1", dev.Parameters[984].RawValue());
            Assert.Equal("18", dev.Parameters[985].RawValue());
        }

        [Fact]
        public void ChosenRoomLandsForTheSensorBeingTaughtIn()
        {
            Device dev = SimulatedUnit.Find();
            ParameterEnOceanAnlernmodus teachIn = TeachIn("SubmitSensorName");
            // Only the state's key is written; the room text is for display.
            teachIn.SelectedSensorValue = new ParameterValueState { Key = "4", Value = "Bad" };

            teachIn.WriteToDevice(dev);

            Assert.Equal("4", dev.Parameters[986].RawValue());
        }

        [Fact]
        public void RenamingAPairedSensorWritesTheRoomOfItsSlotOnly()
        {
            Device dev = SimulatedUnit.Find();
            // The entry for paired-sensor slot 2. Its room list is searched by text, so the test
            // relies on "Küche" being listed with key "7".
            var sensor = SimulatedUnit.KwlEntry<ParameterEnOceanDeviceEdit>("Raum ändern", 2);
            sensor.ParameterCommand = "SubmitSensorName";
            sensor.SelectedSensorValue = sensor.SensorTypesListed.Find(room => room.Value == "Küche");

            sensor.WriteToDevice(dev);

            // Room 996 is kept per slot: slot 2 takes the new key and slot 1 keeps "0".
            Assert.Equal("7", dev.Parameters[996].RawValue(2));
            Assert.Equal("0", dev.Parameters[996].RawValue(1));
        }

        [Fact]
        public void DeletingAPairedSensorEmptiesItsSlotOnly()
        {
            Device dev = SimulatedUnit.Find();
            // Slot 3 is filled on 987, 995 and 996, and slot 4 gets an id of its own, so the test
            // can see that deleting slot 3 leaves its neighbour alone.
            dev.Parameters[987].WriteToDevice("10597059", 3);
            dev.Parameters[995].WriteToDevice("33", 3);
            dev.Parameters[996].WriteToDevice("5", 3);
            dev.Parameters[987].WriteToDevice("4711", 4);
            var sensor = SimulatedUnit.KwlEntry<ParameterEnOceanDeviceEdit>("Raum ändern", 3);
            sensor.ParameterCommand = "DeleteDevice";

            sensor.WriteToDevice(dev);

            Assert.Equal("0", dev.Parameters[987].RawValue(3));
            Assert.Equal("0", dev.Parameters[995].RawValue(3));
            Assert.Equal("0", dev.Parameters[996].RawValue(3));
            Assert.Equal("4711", dev.Parameters[987].RawValue(4));
        }

        [Fact]
        public void CrawlShowsIdAndRoomOfThePairedSensorAndNoIdWhileEnOceanIsOff()
        {
            Device dev = SimulatedUnit.Find();
            // 10597059 is 0xA1B2C3, so the crawl shows the id as eight hex digits, "00A1B2C3";
            // room key "7" shows as "Küche".
            dev.Parameters[987].WriteToDevice("10597059", 1);
            dev.Parameters[996].WriteToDevice("7", 1);
            var status = SimulatedUnit.KwlEntry<ReadOnlyParameterEnOceanDeviceStatus>("Status", 1);
            Model.Model model = SimulatedUnit.Connect(dev, status);

            model.CrawlParameters();
            Assert.Equal("00A1B2C3", status.DeviceIdString);
            Assert.Equal("Küche", status.SensorNameString);

            // With 0 written at 980, the next crawl round shows the id as all zeros.
            dev.Parameters[980].WriteToDevice("0", 0);
            model.CrawlParameters();
            Assert.Equal("00000000", status.DeviceIdString);
        }

        [Fact]
        public void ChoosingAFoundNetworkWritesItsSsid()
        {
            Device dev = SimulatedUnit.Find();
            var wlan = new ParameterWlanSsidSelect { ParaId = 3110, SsidListParaId = 3100 };
            // Key holds the bare SSID and Value the list text with the signal strength; only the
            // key reaches 3110.
            wlan.SelectedNetwork = new ParameterValueState { Key = "Gast", Value = "Gast,Signalstärke: -80 dB" };
            wlan.ParameterCommand = "UseSelectedSSid";

            wlan.WriteToDevice(dev);

            Assert.Equal("Gast", dev.Parameters[3110].RawValue());
        }
    }
}
