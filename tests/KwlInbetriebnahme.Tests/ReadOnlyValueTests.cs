/*
 * Checks how read-only entries turn a raw value from the unit into display text. Single errors and
 * the error history are matched against an error table, notices and multi-states against their
 * state lists, and floats are shown with decimals and unit in the thread's culture. Each test
 * builds an entry from its table or list and a raw value, then reads Value; one test also writes
 * an error reset to a simulated unit.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using HERMES.Interface;
using KwlInbetriebnahme.Model;
using Xunit;

namespace KwlInbetriebnahme.Tests
{
    public class ReadOnlyValueTests
    {
        // 15.03.2024 09:05 packed as the unit's error stack keeps it.
        private const string ErrorDT = "38107544";

        /// <summary>
        /// Two texts share error number 5 and differ only by sub-number, so a lookup has to match
        /// both.
        /// </summary>
        private static List<ErrorDefinition> Errors()
        {
            return new List<ErrorDefinition>
            {
                new ErrorDefinition { ErrorId = 5, ErrorSubId = 0, ErrorText = "Fühler defekt" },
                new ErrorDefinition { ErrorId = 5, ErrorSubId = 1, ErrorText = "Filter verschmutzt" }
            };
        }

        [Fact]
        public void ErrorResetWritesZeroToTheUnit()
        {
            Device dev = SimulatedUnit.Find();
            dev.Parameters[300].WriteToDevice("5", 0);
            KwlInbetriebnahme.Model.Model model = SimulatedUnit.Connect(dev);

            ParameterSingleError error = new ParameterSingleError { ParaId = 300, ErrorList = Errors(), RawValue = "5" };
            // A bare "5" finds sub-number 0.
            Assert.Equal("Fühler defekt", error.Value);
            // Written through a copy; the value at 300, set to "5" above, must end as "0".
            model.WriteParameterToDevice(error.ShallowCopy());

            Assert.Equal("0", dev.Parameters[300].RawValue(0));
        }

        [Theory]
        [InlineData("5|1", "Filter verschmutzt")]
        [InlineData("5|2", "unbekannt")]
        [InlineData("7", "unbekannt")]
        public void SingleErrorTextNeedsNumberAndSubNumber(string raw, string expected)
        {
            // The raw value is number, pipe and sub-number. "5|2" has no sub-number 2 in the table
            // and "7" no number 7, so both show UnknownErrorString.
            ParameterSingleError error = new ParameterSingleError { ErrorList = Errors(), UnknownErrorString = "unbekannt", RawValue = raw };
            Assert.Equal(expected, error.Value);
        }

        [Theory]
        [InlineData("5|1|" + ErrorDT, "Filter verschmutzt  15.03.2024    09:05 Uhr")]
        [InlineData("5|1|0", "Filter verschmutzt  ")]
        [InlineData("5|3|" + ErrorDT, "unbekannt")]
        public void ErrorHistoryShowsTextWithDate(string raw, string expected)
        {
            // The history adds a packed date and time as a third field. "0" there leaves the text
            // with its two trailing spaces and no date, and an unmatched error shows only the
            // unknown text.
            ReadOnlyParameterError error = new ReadOnlyParameterError { ErrorList = Errors(), UnknownErrorString = "unbekannt", RawValue = raw };
            Assert.Equal(expected, error.Value);
        }

        [Theory]
        [InlineData("7", "Filter wechseln")]
        [InlineData("8", "-")]
        public void NoticeShowsTextOfItsCode(string raw, string expected)
        {
            ReadOnlyParameterHinweis notice = new ReadOnlyParameterHinweis
            {
                ParameterStates = new List<ParameterValueState> { new ParameterValueState { Key = "7", Value = "Filter wechseln" } },
                RawValue = raw
            };
            // A code without a state shows "-".
            Assert.Equal(expected, notice.Value);
        }

        [Theory]
        [InlineData("21,46", 1, "°C", "21,5 °C")]
        [InlineData("3", 0, null, "3")]
        [InlineData("", 0, "ppm", "")]
        public void FloatReadsAndShowsInCurrentCulture(string raw, int decimals, string unit, string expected)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // CurrentCulture is per thread, so it is set to German for the comma decimal and
            // restored in finally for later tests on this thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                ReadOnlyParameterFloat value = new ReadOnlyParameterFloat { Decimals = decimals, Unit = unit, RawValue = raw };
                // "21,46" with one decimal rounds to "21,5", and the unit follows after a space.
                // No unit adds nothing, and an empty raw value stays empty even when a unit is
                // set.
                Assert.Equal(expected, value.Value);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Theory]
        [InlineData("01", "Ein")]
        [InlineData("2", "-")]
        public void MultiStateShowsTextOfItsKey(string raw, string expected)
        {
            ReadOnlyParameterMultiState state = new ReadOnlyParameterMultiState
            {
                ParameterStates = new List<ParameterValueState>
                {
                    new ParameterValueState { Key = "0", Value = "Aus" },
                    new ParameterValueState { Key = "1", Value = "Ein" }
                },
                RawValue = raw
            };
            // "01" finds key "1", so the raw value is not compared as plain text; a key without a
            // state shows "-".
            Assert.Equal(expected, state.Value);
        }
    }
}
