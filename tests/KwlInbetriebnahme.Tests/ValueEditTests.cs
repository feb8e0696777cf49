using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using KwlInbetriebnahme.Model;
using KwlInbetriebnahme.ViewModel;
using Xunit;

namespace KwlInbetriebnahme.Tests
{
    public class ValueEditTests
    {
        private static Device Unit()
        {
            var hermes = new HERMESParaInterface();
            hermes.UsbLookForDevices(0x1252, -1);
            return hermes.Devices[0];
        }

        private static Model.Model Connect(Device dev, params ParameterBase[] parameters)
        {
            var model = new Model.Model();
            model.CompleteParameterList.AddRange(parameters);
            model.Initialize(null, dev);
            return model;
        }

        /// <summary>
        /// The view model at home, with the model that Connect would have set.
        /// </summary>
        private static MainViewModel ViewModel(Model.Model model)
        {
            var viewModel = new MainViewModel();
            viewModel.ViewStack.Pop();
            typeof(MainViewModel).GetField("KwlModel", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(viewModel, model);
            return viewModel;
        }

        private static List<ParameterValueState> States(params string[] keys)
        {
            var states = new List<ParameterValueState>();
            foreach (string key in keys)
                states.Add(new ParameterValueState { Key = key, Value = "Zustand " + key });
            return states;
        }

        [Fact]
        public void TypedNumberShowsOkAndOkWritesIt()
        {
            Device dev = Unit();
            Model.Model model = Connect(dev);
            MainViewModel viewModel = ViewModel(model);
            viewModel.SelectedParameter = new ParameterFloat { ParaId = 61001, RawValue = "20", MinValue = 10, MaxValue = 30 };
            viewModel.ChangeViewCommand.Execute("Edit");

            Assert.IsType<ParameterStringValueEditViewTypeViewModel>(viewModel.SelectedView);
            ((ParameterFloat)viewModel.EditParameter).EditText = "25";
            Assert.True(viewModel.IsOkButtonVisible);

            model.WriteParameterToDevice(viewModel.EditParameter);

            Assert.Equal("25", dev.Parameters[61001].RawValue(0));
        }

        [Fact]
        public void NumberWithoutTypedValueWritesRawValue()
        {
            // Group actions build a ParameterFloat without EditText.
            Device dev = Unit();
            Connect(dev).WriteParameterToDevice(new ParameterFloat { ParaId = 61001, SubId = 0, RawValue = "7" });

            Assert.Equal("7", dev.Parameters[61001].RawValue(0));
        }

        [Fact]
        public void DecimalTypedUnderGermanFormatReadsBackAsTheSameNumber()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Device dev = SimulatedUnit.Find();
                Model.Model model = Model.Model.ReadFromDir("KWL_Content_DE");
                model.Initialize(null, dev);
                ParameterFloat entry = model.CompleteParameterList.OfType<ParameterFloat>().Single(p => p.Name == "Öffnungstemperatur (°C)");
                var edit = (ParameterFloat)entry.ShallowCopy();
                edit.EditText = "21,5";
                model.WriteParameterToDevice(edit);

                // The crawl hands the unit's text to the entry; − steps from the number written.
                entry.RawValue = new ParameterCrawler(dev).RawValue(entry.ParaId, entry.SubId);
                entry.ValueDecrement();
                Assert.Equal("20,5", entry.RawValue);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Theory]
        [InlineData("31", false)]
        [InlineData("9", false)]
        [InlineData("abc", false)]
        [InlineData("10", true)]
        [InlineData("30", true)]
        public void TypedNumberMustLieWithinLimits(string typed, bool okVisible)
        {
            var viewModel = new MainViewModel();
            viewModel.SelectedParameter = new ParameterFloat { RawValue = "20", MinValue = 10, MaxValue = 30 };
            ((ParameterFloat)viewModel.EditParameter).EditText = typed;

            Assert.Equal(okVisible, viewModel.IsOkButtonVisible);
        }

        [Fact]
        public void TypedNumberIsCheckedAgainstLimitsReadFromUnit()
        {
            Device dev = Unit();
            dev.Parameters[61002].WriteToDevice("15", 0);
            var parameter = new ParameterFloatWithMinMaxDependency
            {
                ParaId = 61001, MinValueParaId = 61002, MaxValueParaId = 61001, RawValue = "20"
            };
            Connect(dev, parameter).CrawlParameters();

            var viewModel = new MainViewModel();
            viewModel.SelectedParameter = parameter;
            ((ParameterFloat)viewModel.EditParameter).EditText = "14";
            Assert.False(viewModel.IsOkButtonVisible);
            ((ParameterFloat)viewModel.EditParameter).EditText = "20";
            Assert.True(viewModel.IsOkButtonVisible);
        }

        [Fact]
        public void PlusAndMinusStopAtLimits()
        {
            var viewModel = new MainViewModel();
            viewModel.ViewStack.Pop();
            viewModel.SelectedParameter = new ParameterVirtualFloat { RawValue = "8", MinValue = 0, MaxValue = 10, Increment = 4 };
            viewModel.ChangeViewCommand.Execute("Edit");
            Assert.IsType<ParameterEditViewTypeViewModel>(viewModel.SelectedView);
            var copy = (EditableParameterBase)viewModel.EditParameter;

            Assert.True(viewModel.EditParameterCommand.CanExecute("IncrementTempValue"));
            copy.ValueIncrement();
            Assert.Equal("10", copy.RawValue);
            Assert.False(viewModel.EditParameterCommand.CanExecute("IncrementTempValue"));

            copy.ValueDecrement();
            copy.ValueDecrement();
            copy.ValueDecrement();
            Assert.Equal("0", copy.RawValue);
            Assert.False(viewModel.EditParameterCommand.CanExecute("DecrementTempValue"));
            Assert.Equal("8", viewModel.SelectedParameter.RawValue);
        }

        [Fact]
        public void ChosenDatasetLandsOnUnit()
        {
            Device dev = Unit();
            Model.Model model = Connect(dev);
            MainViewModel viewModel = ViewModel(model);
            viewModel.SelectedParameter = new ParameterDataset { ParaId = 61002, RawValue = "0", ParameterStates = States("0", "1", "2") };
            viewModel.ChangeViewCommand.Execute("Edit");
            Assert.Equal("0", viewModel.SelectedValueString.Key);

            viewModel.SelectedValueString = ((ParameterDataset)viewModel.SelectedParameter).ParameterStates[2];
            viewModel.EditParameter.RawValue = viewModel.SelectedValueString.Key;
            model.WriteParameterToDevice(viewModel.EditParameter);

            Assert.Equal("2", dev.Parameters[61002].RawValue(0));
        }

        [Fact]
        public void EditedTextLandsOnUnit()
        {
            Device dev = Unit();
            Connect(dev).WriteParameterToDevice(new ParameterString { ParaId = 61003, SelectedValue = "Büro" });

            Assert.Equal("Büro", dev.Parameters[61003].RawValue(0));
        }

        [Fact]
        public void TimeLandsOnUnitAsHourAndMinute()
        {
            Device dev = Unit();
            Model.Model model = Connect(dev);
            MainViewModel viewModel = ViewModel(model);
            viewModel.SelectedParameter = new ParameterTime { ParaId = 61004 };
            viewModel.ChangeViewCommand.Execute("Edit");
            // The PC's time is preselected on the copy that OK writes.
            Assert.True(((ParameterTime)viewModel.EditParameter).SelectedTime > TimeSpan.Zero);

            ((ParameterTime)viewModel.EditParameter).SelectedTime = new TimeSpan(9, 5, 30);
            model.WriteParameterToDevice(viewModel.EditParameter);

            Assert.Equal(new[] { "2024", "1", "1", "9", "5" }, SubValues(dev, 61004, 5));
        }

        [Fact]
        public void DateLandsOnUnitAsYearMonthDay()
        {
            Device dev = Unit();
            Connect(dev).WriteParameterToDevice(new ParameterDate { ParaId = 61004, SelectedDate = new DateTime(2025, 3, 15) });

            Assert.Equal(new[] { "2025", "3", "15", "0", "0" }, SubValues(dev, 61004, 5));
        }

        [Fact]
        public void AddressLandsOnUnitAsFourOctets()
        {
            Device dev = Unit();
            Connect(dev).WriteParameterToDevice(new ParameterIpAdr { ParaId = 61005, Oktett1 = 192, Oktett2 = 0, Oktett3 = 2, Oktett4 = 10 });

            Assert.Equal(new[] { "192", "0", "2", "10" }, SubValues(dev, 61005, 4));
        }

        [Fact]
        public void DateTimeAndAddressShowTheirReadSubIdsReadably()
        {
            Assert.Equal("05.03.2026", new ParameterDate { RawValue = "2026|3|5" }.Value);
            Assert.Equal("09:05", new ParameterTime { RawValue = "2026|3|5|9|5" }.Value);
            Assert.Equal("192.0.2.10", new ParameterIpAdr { RawValue = "192|0|2|10" }.Value);
        }

        private static string[] SubValues(Device dev, ushort paraId, int count)
        {
            var values = new string[count];
            for (ushort subId = 0; subId < count; subId++)
                values[subId] = dev.Parameters[paraId].RawValue(subId);
            return values;
        }

        [Theory]
        [InlineData("5", "1", "3")]
        [InlineData("2", "0", "2")]
        public void FanLevelWrite(string level, string flag229, string level225)
        {
            Device dev = Unit();
            dev.Parameters[229].WriteToDevice("1", 0);
            Connect(dev).WriteParameterToDevice(new ParameterVirtualMultiState { Identifier = "HomeLuftstufe", RawValue = level });

            Assert.Equal(flag229, dev.Parameters[229].RawValue(0));
            Assert.Equal(level225, dev.Parameters[225].RawValue(0));
        }

        [Theory]
        [InlineData("4", "0", "1")]
        [InlineData("5", "0", "1")]
        [InlineData("2", "0", "2")]
        [InlineData("5", "1", "5")]
        public void OperatingModeSeasonRule(string mode, string season523, string mode522)
        {
            Device dev = Unit();
            dev.Parameters[523].WriteToDevice(season523, 0);
            Connect(dev).WriteParameterToDevice(new ParameterVirtualMultiStateBetriebsart { Identifier = "HomeBetriebsart", RawValue = mode });

            Assert.Equal(mode522, dev.Parameters[522].RawValue(0));
        }

        [Theory]
        [InlineData(false, "0", "0")]
        [InlineData(true, "0", "1")]
        [InlineData(true, "1", "0")]
        public void SwitchTestWritesOnlyWhenAllowed(bool enabled, string state, string written)
        {
            Device dev = Unit();
            dev.Parameters[61006].WriteToDevice(state, 0);
            MainViewModel viewModel = ViewModel(Connect(dev));
            viewModel.SelectedParameter = new ParameterSchalttest { ParaId = 61006, RawValue = state, IsElementEnabled = enabled };

            viewModel.ChangeViewCommand.Execute("Edit");

            Assert.Equal(written, dev.Parameters[61006].RawValue(0));
        }

        [Fact]
        public void CodeInputTurnsServiceModeOnForNextCrawl()
        {
            Device dev = Unit();
            var serviceEntry = new ParameterGroup
            {
                VisibilityDependency = new List<ParameterVisibilityDependency> { new ParameterVisibilityDependency { Identifier = "ServiceMode" } }
            };
            Model.Model model = Connect(dev, serviceEntry);
            model.CrawlParameters();
            Assert.False(serviceEntry.IsElementVisible);

            model.WriteParameterToDevice(new ParameterCodeInput { IsServiceModeEnabled = true });
            model.CrawlParameters();

            Assert.True(serviceEntry.IsElementVisible);
        }
    }
}
