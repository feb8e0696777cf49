using System.Collections.Generic;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using KwlInbetriebnahme.Model;
using Xunit;

namespace KwlInbetriebnahme.Tests
{
    public class EnOceanTests
    {
        private static Device Unit()
        {
            var hermes = new HERMESParaInterface();
            hermes.UsbLookForDevices(0x1252, -1);
            return hermes.Devices[0];
        }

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

        [Theory]
        [InlineData(false, "1")]
        [InlineData(true, "0")]
        public void SwitchLearnModeWritesTheOppositeOfTheLastReadState(bool active, string written)
        {
            Device dev = Unit();
            ParameterEnOceanAnlernmodus teachIn = TeachIn("SwitchLearnMode");
            teachIn.IsLearnmodeActive = active;

            teachIn.WriteToDevice(dev);

            Assert.Equal(written, dev.Parameters[981].RawValue());
        }

        [Fact]
        public void DropLastReceivedDataKeepsLearnModeOnAndClearsIdEepAndRoom()
        {
            Device dev = Unit();

            TeachIn("DropLastReceivedData").WriteToDevice(dev);

            Assert.Equal("1", dev.Parameters[981].RawValue());
            foreach (ushort paraId in new ushort[] { 982, 983, 984, 985, 986 })
                Assert.Equal("0", dev.Parameters[paraId].RawValue());
        }

        [Fact]
        public void SaveDeviceDataAcknowledgesTheReceivedSensor()
        {
            Device dev = Unit();

            TeachIn("SaveDeviceData").WriteToDevice(dev);

            Assert.Equal("1", dev.Parameters[988].RawValue());
        }

        [Fact]
        public void ManualEepLandsInTheReceivedEepParameters()
        {
            Device dev = Unit();
            ParameterEnOceanAnlernmodus teachIn = TeachIn("SubmitEEpData");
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
            Device dev = Unit();
            ParameterEnOceanAnlernmodus teachIn = TeachIn("SubmitSensorName");
            teachIn.SelectedSensorValue = new ParameterValueState { Key = "4", Value = "Bad" };

            teachIn.WriteToDevice(dev);

            Assert.Equal("4", dev.Parameters[986].RawValue());
        }

        [Fact]
        public void RenamingAPairedSensorWritesTheRoomOfItsSlotOnly()
        {
            Device dev = Unit();
            var sensor = new ParameterEnOceanDeviceEdit
            {
                SubId = 2,
                EnOceanRoomParaId = 996,
                ParameterCommand = "SubmitSensorName",
                SelectedSensorValue = new ParameterValueState { Key = "7", Value = "Küche" }
            };

            sensor.WriteToDevice(dev);

            Assert.Equal("7", dev.Parameters[996].RawValue(2));
            Assert.Equal("0", dev.Parameters[996].RawValue(1));
        }

        [Fact]
        public void DeletingAPairedSensorEmptiesItsSlotOnly()
        {
            Device dev = Unit();
            dev.Parameters[987].WriteToDevice("10597059", 3);
            dev.Parameters[995].WriteToDevice("33", 3);
            dev.Parameters[996].WriteToDevice("5", 3);
            dev.Parameters[987].WriteToDevice("4711", 4);
            var sensor = new ParameterEnOceanDeviceEdit { SubId = 3, EnOceanRoomParaId = 996, ParameterCommand = "DeleteDevice" };

            sensor.WriteToDevice(dev);

            Assert.Equal("0", dev.Parameters[987].RawValue(3));
            Assert.Equal("0", dev.Parameters[995].RawValue(3));
            Assert.Equal("0", dev.Parameters[996].RawValue(3));
            Assert.Equal("4711", dev.Parameters[987].RawValue(4));
        }

        [Fact]
        public void StatusShowsIdAndRoomOfThePairedSensorAndNothingWhileEnOceanIsOff()
        {
            Device dev = Unit();
            dev.Parameters[987].WriteToDevice("10597059", 1);
            dev.Parameters[996].WriteToDevice("7", 1);
            var status = new ReadOnlyParameterEnOceanDeviceStatus
            {
                SubId = 1,
                EnOceanRoomParaId = 996,
                SensorTypesListed = new List<ParameterValueState> { new ParameterValueState { Key = "4", Value = "Bad" }, new ParameterValueState { Key = "7", Value = "Küche" } }
            };

            Assert.Equal("00A1B2C3", status.ReadStatus(new ParameterCrawler(dev)));
            Assert.Equal("Küche", status.SensorNameString);

            dev.Parameters[980].WriteToDevice("0", 0);
            Assert.Equal("-", status.ReadStatus(new ParameterCrawler(dev)));
        }

        [Fact]
        public void ChoosingAFoundNetworkWritesItsSsid()
        {
            Device dev = Unit();
            var wlan = new ParameterWlanSsidSelect { ParaId = 3110, SsidListParaId = 3100 };

            List<ParameterValueState> found = wlan.ReadFoundNetworks(new ParameterCrawler(dev));
            Assert.Equal(new[] { "Haus,Signalstärke: -67 dB", "Gast,Signalstärke: -80 dB" }, found.ConvertAll(x => x.Value));

            wlan.SelectedNetwork = found[1];
            wlan.ParameterCommand = "UseSelectedSSid";
            wlan.WriteToDevice(dev);

            Assert.Equal("Gast", dev.Parameters[3110].RawValue());
        }
    }
}
