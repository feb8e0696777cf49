/*
 * Tests how a ParameterVisibilityDependency decides visibility from a simulated unit's parameter
 * values. Check runs the dependency against a crawler on the unit and returns its result. The
 * dependency can be driven either by a named identifier or by an operation that compares one
 * parameter, and the operation's result decides when both are set.
 */
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using KwlInbetriebnahme.Model;
using Xunit;

namespace KwlInbetriebnahme.Tests
{
    public class VisibilityDependencyTests
    {
        /// <summary>
        /// The same two false flags are passed in every case, so only the identifier or operation
        /// varies.
        /// </summary>
        private static bool Check(ParameterVisibilityDependency dependency, Device dev)
        {
            dependency.CheckDependency(new ParameterCrawler(dev), dev, false, false);
            return dependency.GetDependencyInfo();
        }

        /// <summary>
        /// For IstHinweiseAktiv, 31 at parameter 521 gives false and 32 gives true. The underscore
        /// form gives false at 32. An unknown identifier gives true.
        /// </summary>
        [Theory]
        [InlineData("IstHinweiseAktiv", "31", false)]
        [InlineData("IstHinweiseAktiv", "32", true)]
        [InlineData("_IstHinweiseAktiv", "32", false)]
        [InlineData("Unbekannt", "0", true)]
        public void IdentifierRules(string identifier, string notices, bool expected)
        {
            Device dev = SimulatedUnit.Find();
            dev.Parameters[521].WriteToDevice(notices, 0);
            Assert.Equal(expected, Check(new ParameterVisibilityDependency { Identifier = identifier }, dev));
        }

        /// <summary>
        /// "1A" counts as not zero. Of the comparisons, 2 is lower than 3 but not greater, and an
        /// unknown instruction gives false even when the values match.
        /// </summary>
        [Theory]
        [InlineData("IsNotZero", "1A", null, true)]
        [InlineData("IsNotZero", "0", null, false)]
        [InlineData("IsZero", "0", null, true)]
        [InlineData("IsZero", "1A", null, false)]
        [InlineData("HasValue", "3", "3", true)]
        [InlineData("IsLower", "2", "3", true)]
        [InlineData("IsGreater", "2", "3", false)]
        [InlineData("Unbekannt", "1", "1", false)]
        public void OperationsWinOverTheIdentifier(string instruction, string deviceValue, string value, bool expected)
        {
            Device dev = SimulatedUnit.Find();
            dev.Parameters[300].WriteToDevice(deviceValue, 0);
            ParameterVisibilityDependency dependency = new ParameterVisibilityDependency
            {
                // The identifier alone would give the opposite state.
                Identifier = expected ? "TestFalse" : "TestTrue",
                ParameterOperation = new ParameterVisibilityDependency.Operation { ParaId = 300, OperationInstruction = instruction, Value = value }
            };
            Assert.Equal(expected, Check(dependency, dev));
        }
    }
}
