using System.Collections.Generic;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using KwlInbetriebnahme.Model;
using Xunit;

namespace KwlInbetriebnahme.Tests
{
    public class VisibilityDependencyTests
    {
        private static Device Unit()
        {
            HERMESParaInterface hermes = new HERMESParaInterface();
            hermes.UsbLookForDevices(0x1252, -1);
            return hermes.Devices[0];
        }

        private static bool Check(ParameterVisibilityDependency dependency, Device dev)
        {
            dependency.CheckDependency(new ParameterCrawler(dev), dev, false, false);
            return dependency.GetDependencyInfo();
        }

        [Fact]
        public void CrawlShowsNoticeEntryWhileANoticeIsActive()
        {
            HERMESParaInterface hermes = new HERMESParaInterface();
            hermes.UsbLookForDevices(0x1252, -1);
            Device dev = hermes.Devices[0];
            dev.Parameters[521].WriteToDevice("32", 0);
            ParameterGroup hinweise = new ParameterGroup
            {
                Name = "Hinweise",
                VisibilityDependency = new List<ParameterVisibilityDependency> { new ParameterVisibilityDependency { Identifier = "IstHinweiseAktiv" } }
            };
            KwlInbetriebnahme.Model.Model model = new KwlInbetriebnahme.Model.Model();
            model.CompleteParameterList.Add(hinweise);
            model.Initialize(hermes, dev);

            Assert.True(model.CrawlParameters());
            Assert.True(hinweise.IsElementVisible);
        }

        [Theory]
        [InlineData("IstHinweiseAktiv", "31", false)]
        [InlineData("IstHinweiseAktiv", "32", true)]
        [InlineData("_IstHinweiseAktiv", "32", false)]
        [InlineData("_IstHinweiseAktiv", "31", true)]
        [InlineData("Unbekannt", "0", true)]
        [InlineData("_Unbekannt", "0", false)]
        public void IdentifierRules(string identifier, string notices, bool expected)
        {
            Device dev = Unit();
            dev.Parameters[521].WriteToDevice(notices, 0);
            Assert.Equal(expected, Check(new ParameterVisibilityDependency { Identifier = identifier }, dev));
        }

        [Theory]
        [InlineData("IsNotZero", "1A", null, true)]
        [InlineData("IsNotZero", "0", null, false)]
        [InlineData("IsZero", "0", null, true)]
        [InlineData("HasValue", "3", "3", true)]
        [InlineData("IsLower", "2", "3", true)]
        [InlineData("IsGreater", "2", "3", false)]
        [InlineData("Unbekannt", "1", "1", false)]
        public void OperationsWinOverTheIdentifier(string instruction, string deviceValue, string value, bool expected)
        {
            Device dev = Unit();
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
