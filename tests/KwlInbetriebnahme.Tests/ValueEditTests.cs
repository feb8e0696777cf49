/*
 * Tests how entries are edited through MainViewModel and how Model.WriteParameterToDevice puts
 * them on a simulated unit, checking what the unit's parameters then hold. Selecting an entry
 * fills EditParameter with a working copy, and the Edit command picks a view by entry type. OK
 * visibility follows typed text against the entry's limits. Other tests write entries of several
 * types straight through the model: multi-sub-id time, date and address values, virtual entries
 * that map onto other parameters, and a switch-test output that is written when its edit opens.
 */
using System;
using System.Globalization;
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
        /// <summary>
        /// The view model at home, with the model that Connect would have set, after choosing the
        /// entry in a list (SelectedParameter, then ChangeViewCommand "Edit").
        /// </summary>
        private static MainViewModel Edit(Model.Model model, ParameterBase entry)
        {
            // The model may be null, as in the plus/minus and dataset tests, which edit without
            // any unit attached.
            MainViewModel viewModel = SimulatedUnit.ViewModel(model);
            viewModel.SelectedParameter = entry;
            viewModel.ChangeViewCommand.Execute("Edit");
            return viewModel;
        }

        [Fact]
        public void TypedNumberShowsOkAndOkWritesIt()
        {
            Device dev = SimulatedUnit.Find();
            Model.Model model = SimulatedUnit.Connect(dev);
            // KwlEntry reads the shipped KWL content, so the entry carries its real parameter id,
            // which is read back at 3731.
            MainViewModel viewModel = Edit(model, SimulatedUnit.KwlEntry<ParameterFloat>("Öffnungstemperatur (°C)"));

            Assert.IsType<ParameterStringValueEditViewTypeViewModel>(viewModel.SelectedView);
            ((ParameterFloat)viewModel.EditParameter).EditText = "25";
            Assert.True(viewModel.IsOkButtonVisible);

            // The test calls the write OK would trigger, and the typed "25" arrives on the unit
            // unchanged.
            model.WriteParameterToDevice(viewModel.EditParameter);

            Assert.Equal("25", dev.Parameters[3731].RawValue(0));
        }

        [Fact]
        public void NumberWithoutTypedValueWritesRawValue()
        {
            // OK on the switch test's message writes its enter action as a ParameterFloat without
            // EditText.
            Device dev = SimulatedUnit.Find();
            ParameterAction action = SimulatedUnit.KwlEntry<ParameterGroupWithMsgAndAction>("Schalttest").ActionOnEnter;
            // The action's ParaId is text and is parsed to the ushort id. With no EditText set,
            // the raw value is what reaches parameter 3760.
            SimulatedUnit.Connect(dev).WriteParameterToDevice(new ParameterFloat { ParaId = ushort.Parse(action.ParaId), RawValue = action.Value });

            Assert.Equal("1", dev.Parameters[3760].RawValue(0));
        }

        [Fact]
        public void DecimalTypedUnderGermanFormatReadsBackAsTheSameNumber()
        {
            // The thread culture is saved here and restored in finally, so a failed assertion
            // cannot leave de-DE in place for later tests on this thread.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Device dev = SimulatedUnit.Find();
                Model.Model model = SimulatedUnit.Connect(dev);
                var entry = SimulatedUnit.KwlEntry<ParameterFloat>("Öffnungstemperatur (°C)");
                // Typing goes into a shallow copy, so the original entry receives its value only
                // through the crawl below.
                var edit = (ParameterFloat)entry.ShallowCopy();
                edit.EditText = "21,5";
                model.WriteParameterToDevice(edit);

                // The crawl hands the unit's text to the entry; − steps from the number written.
                entry.RawValue = new ParameterCrawler(dev).RawValue(entry.ParaId, entry.SubId);
                // Going from "21,5" to "20,5" shows that the written text was taken as 21.5, not
                // 215. The step is 1, and the German comma is kept in the result.
                entry.ValueDecrement();
                Assert.Equal("20,5", entry.RawValue);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Both limits are inclusive: 10 and 30 show OK, while 9, 31 and text that is not a number
        /// hide it.
        /// </summary>
        [Theory]
        [InlineData("31", false)]
        [InlineData("9", false)]
        [InlineData("abc", false)]
        [InlineData("10", true)]
        [InlineData("30", true)]
        public void TypedNumberMustLieWithinLimits(string typed, bool okVisible)
        {
            // Assigning SelectedParameter alone fills EditParameter, so no model or Edit command
            // is needed for the limit check.
            var viewModel = new MainViewModel();
            viewModel.SelectedParameter = new ParameterFloat { RawValue = "20", MinValue = 10, MaxValue = 30 };
            ((ParameterFloat)viewModel.EditParameter).EditText = typed;

            Assert.Equal(okVisible, viewModel.IsOkButtonVisible);
        }

        [Fact]
        public void TypedNumberIsCheckedAgainstLimitsReadFromUnit()
        {
            // The boost flow lies between the nominal and the intensive flow the unit holds (180..240).
            var parameter = SimulatedUnit.KwlEntry<ParameterFloatWithMinMaxDependency>("Volumenstrom Stoßlüftung (m³/h)");
            // The model built with this entry crawls the unit, and that crawl is how the entry
            // gets bounds that 170 falls below and 200 lies within.
            SimulatedUnit.Connect(SimulatedUnit.Find(), parameter).CrawlParameters();

            var viewModel = new MainViewModel();
            viewModel.SelectedParameter = parameter;
            ((ParameterFloat)viewModel.EditParameter).EditText = "170";
            Assert.False(viewModel.IsOkButtonVisible);
            ((ParameterFloat)viewModel.EditParameter).EditText = "200";
            Assert.True(viewModel.IsOkButtonVisible);
        }

        [Fact]
        public void PlusAndMinusStopAtLimits()
        {
            // Worked through: 8 + 4 = 12 is clamped to 10. Then 10 − 4 = 6, 6 − 4 = 2, and 2 − 4
            // is clamped to 0. At each bound the matching command reports that it cannot execute.
            MainViewModel viewModel = Edit(null, new ParameterVirtualFloat { RawValue = "8", MinValue = 0, MaxValue = 10, Increment = 4 });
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
            // All stepping went to the copy, so the selected entry still holds its original 8.
            Assert.Equal("8", viewModel.SelectedParameter.RawValue);
        }

        [Fact]
        public void DatasetListOpensAtTheFirstDatasetWhateverTheUnitHolds()
        {
            var dataset = SimulatedUnit.KwlEntry<ParameterDataset>("Gerätedatensatz");
            // The unit's value points at the second dataset, yet the list still opens at 400101.
            dataset.RawValue = "400102";

            MainViewModel viewModel = Edit(null, dataset);

            Assert.IsType<ParameterDatasetViewTypeViewModel>(viewModel.SelectedView);
            Assert.Equal("400101", viewModel.SelectedValueString.Key);
        }

        [Fact]
        public void EditedTextLandsOnUnit()
        {
            Device dev = SimulatedUnit.Find();
            var text = SimulatedUnit.KwlEntry<ParameterString>("Anlagenbezeichnung");
            // For a text entry SelectedValue is what gets written, and the umlaut arrives intact.
            text.SelectedValue = "Büro";
            SimulatedUnit.Connect(dev).WriteParameterToDevice(text);

            Assert.Equal("Büro", dev.Parameters[3742].RawValue(0));
        }

        [Fact]
        public void TimeLandsOnUnitAsHourAndMinute()
        {
            Device dev = SimulatedUnit.Find();
            Model.Model model = SimulatedUnit.Connect(dev);
            MainViewModel viewModel = Edit(model, SimulatedUnit.KwlEntry<ParameterTime>("Uhrzeit einstellen"));
            // The PC's time is preselected on the copy that OK writes.
            Assert.True(((ParameterTime)viewModel.EditParameter).SelectedTime > TimeSpan.Zero);

            ((ParameterTime)viewModel.EditParameter).SelectedTime = new TimeSpan(9, 5, 30);
            // Only the hour and minute go to sub-ids 3 and 4 of parameter 3750, and the seconds
            // are dropped. Sub-ids 0 to 2 keep the year, month and day the unit already held.
            model.WriteParameterToDevice(viewModel.EditParameter);

            Assert.Equal(new[] { "2026", "12", "13", "9", "5" }, SubValues(dev, 3750, 5));
        }

        [Fact]
        public void DateLandsOnUnitAsYearMonthDay()
        {
            Device dev = SimulatedUnit.Find();
            var date = SimulatedUnit.KwlEntry<ParameterDate>("Datum einstellen");
            // Only the year, month and day go to sub-ids 0 to 2. Sub-ids 3 and 4 keep the 9 and 30
            // the unit already held.
            date.SelectedDate = new DateTime(2025, 3, 15);
            SimulatedUnit.Connect(dev).WriteParameterToDevice(date);

            Assert.Equal(new[] { "2025", "3", "15", "9", "30" }, SubValues(dev, 3750, 5));
        }

        [Fact]
        public void AddressLandsOnUnitAsFourOctets()
        {
            Device dev = SimulatedUnit.Find();
            var address = SimulatedUnit.KwlEntry<ParameterIpAdr>("IP-Adresse");
            // Oktett2 is left as loaded and reads back as "0" at sub-id 1.
            address.Oktett1 = 192;
            address.Oktett3 = 2;
            address.Oktett4 = 10;
            SimulatedUnit.Connect(dev).WriteParameterToDevice(address);

            Assert.Equal(new[] { "192", "0", "2", "10" }, SubValues(dev, 1153, 4));
        }

        /// <summary>
        /// Reads sub-ids 0 to count − 1 of one parameter into an array, so a multi-part value is
        /// compared in a single assertion.
        /// </summary>
        private static string[] SubValues(Device dev, ushort paraId, int count)
        {
            var values = new string[count];
            for (ushort subId = 0; subId < count; subId++)
                values[subId] = dev.Parameters[paraId].RawValue(subId);
            return values;
        }

        /// <summary>
        /// Level 5 sets the flag at parameter 229 to 1 and writes 3 to parameter 225. Level 2
        /// clears the flag and writes 2. Reading both back through CreateValueString yields the
        /// level that was written.
        /// </summary>
        [Theory]
        [InlineData("5", "1", "3")]
        [InlineData("2", "0", "2")]
        public void FanLevelWriteIsReadBackInTheNextCrawlRound(string level, string flag229, string level225)
        {
            Device dev = SimulatedUnit.Find();
            // The flag is set beforehand, so the level-2 case proves that the write clears it.
            dev.Parameters[229].WriteToDevice("1", 0);
            var fanLevel = SimulatedUnit.KwlEntry<ParameterVirtualMultiState>("Lüftungsstufe");
            fanLevel.RawValue = level;
            SimulatedUnit.Connect(dev).WriteParameterToDevice(fanLevel);

            Assert.Equal(flag229, dev.Parameters[229].RawValue(0));
            Assert.Equal(level225, dev.Parameters[225].RawValue(0));
            // The value a crawl round gives the entry (it hands it over through the WPF dispatcher,
            // which does not run here).
            Assert.Equal(level, typeof(ParameterVirtualMultiState).GetMethod("CreateValueString", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(fanLevel, new object[] { fanLevel.Identifier, new ParameterCrawler(dev) }));
        }

        /// <summary>
        /// With season 0 at parameter 523, mode 5 is written to parameter 522 as 1 and mode 2 as 2.
        /// With season 1, mode 5 is written as 5.
        /// </summary>
        [Theory]
        [InlineData("5", "0", "1")]
        [InlineData("2", "0", "2")]
        [InlineData("5", "1", "5")]
        public void OperatingModeSeasonRule(string mode, string season523, string mode522)
        {
            Device dev = SimulatedUnit.Find();
            dev.Parameters[523].WriteToDevice(season523, 0);
            SimulatedUnit.Connect(dev).WriteParameterToDevice(new ParameterVirtualMultiStateBetriebsart { Identifier = "HomeBetriebsart", RawValue = mode });

            Assert.Equal(mode522, dev.Parameters[522].RawValue(0));
        }

        [Theory]
        [InlineData(false, "0", "0")]
        [InlineData(true, "0", "1")]
        [InlineData(true, "1", "0")]
        public void SwitchTestWritesOnlyWhenAllowed(bool enabled, string state, string written)
        {
            Device dev = SimulatedUnit.Find();
            dev.Parameters[3761].WriteToDevice(state, 0);
            var output = SimulatedUnit.KwlEntry<ParameterSchalttest>("Zuluftventilator");
            output.RawValue = state;
            output.IsElementEnabled = enabled;

            Edit(SimulatedUnit.Connect(dev), output);

            Assert.Equal(written, dev.Parameters[3761].RawValue(0));
        }
    }
}
