/*
 * Exercises Model against simulated units: loading the shipped content for each unit type, crawl
 * rounds that read values and switch visibility, writes of edited copies, loss of the connection,
 * and documentation entries built from a folder. Content is loaded with ReadFromDir or
 * ReadFromFile and bound to a unit by Initialize or SimulatedUnit.Connect. It is then read by
 * CrawlParameters, which returns false once the unit is gone. Writes go through a ShallowCopy of
 * an entry, and the unit is then read back by id and sub-id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using KwlInbetriebnahme.Model;
using Xunit;
using KwlModel = KwlInbetriebnahme.Model.Model;

namespace KwlInbetriebnahme.Tests
{
    public class ModelTests
    {
        [Theory]
        [InlineData("KWL_Content_DE", "KWL")]
        [InlineData("DLZ-K_UserInterface.content", "DLZ-K")]
        [InlineData("DLZO_Content_DE", "DLZ-O")]
        public void ShippedContentConnectsToItsUnitWhichHoldsEveryIdItsEntriesRead(string content, string kind)
        {
            // As MainViewModel.Connect loads them: the DLZ-K content is one file, the others a folder.
            KwlModel model = content.EndsWith(".content") ? KwlModel.ReadFromFile(content) : KwlModel.ReadFromDir(content);
            // kind picks which simulated unit type answers; its serial at id 94 must parse as a
            // valid KwlSerial before the ids are checked.
            Device dev = SimulatedUnit.Find(kind);
            Assert.True(new KwlSerial(dev.Parameters[94].RawValue()).IsSerialValid);

            // Model.CrawlParameters skips an entry whose read throws, and under Mono each read stops
            // where it names WPF; so the ids a crawl round reads for each entry are looked up instead.
            foreach (ParameterBase p in model.CompleteParameterList)
            {
                // Reflection gathers every ushort property whose name marks a parameter id by
                // suffix or prefix, so an id property named any other way escapes this check.
                List<ushort> ids = p.GetType().GetProperties()
                    .Where(x => x.PropertyType == typeof(ushort) && (x.Name.EndsWith("ParaId") || x.Name.StartsWith("EnOcean") || x.Name.StartsWith("ErrorStack")))
                    .Select(x => (ushort)x.GetValue(p)).ToList();
                // Dependencies without a ParameterOperation read no id of their own and are
                // skipped.
                ids.AddRange(p.VisibilityDependency.Concat(p.EnabledDependency).Concat(p.EnabledStyleDependency)
                    .Where(d => d.ParameterOperation != null).Select(d => d.ParameterOperation.ParaId));
                ParameterMultiStateWithEnterMsg withMsg = p as ParameterMultiStateWithEnterMsg;
                if (withMsg != null && withMsg.MessageDependency != null)
                    ids.Add(ushort.Parse(withMsg.MessageDependency.ParaId));
                // 0 marks an id that is not set, so it needs no parameter on the unit.
                foreach (ushort id in ids.Where(id => id != 0))
                    Assert.True(dev.ParameterExists(id), p.Name + " reads " + id);
            }
        }

        [Fact]
        public void CrawlReadsValuesAndShowsServiceEntriesOnceTheServiceCodeIsWritten()
        {
            KwlModel model = KwlModel.ReadFromDir("KWL_Content_DE");
            model.Initialize(null, SimulatedUnit.Find());
            // Service entries are those whose visibility hangs on the ServiceMode identifier;
            // Bypassbetrieb is taken as an entry outside that set.
            List<ParameterBase> service = model.CompleteParameterList
                .Where(p => p.VisibilityDependency.Any(d => d.Identifier == "ServiceMode")).ToList();
            ParameterBase plain = model.CompleteParameterList.First(p => p.Name == "Bypassbetrieb");
            Assert.NotEmpty(service);

            // true means the round reached the unit; the service entries must then still be
            // hidden.
            Assert.True(model.CrawlParameters());

            Assert.All(service, p => Assert.False(p.IsElementVisible, p.Name));
            Assert.True(plain.IsElementVisible);
            // Date entries show the unit's clock as the date, four spaces and the time.
            Assert.Equal("13.12.2026    09:30", model.CompleteParameterList.OfType<ReadOnlyParameterDatumUhrzeit>().First().RawValue);

            // OK on the code view writes a copy whose code unlocked service mode.
            ParameterCodeInput code = (ParameterCodeInput)model.CompleteParameterList.OfType<ParameterCodeInput>().Single().ShallowCopy();
            code.IsServiceModeEnabled = true;
            // Visibility is checked only after a crawl round that follows the write.
            model.WriteParameterToDevice(code);
            model.CrawlParameters();

            Assert.All(service, p => Assert.True(p.IsElementVisible, p.Name));
        }

        [Fact]
        public void WritingAMultiStateChangesTheUnitValueAtItsSubIdOnly()
        {
            Device dev = SimulatedUnit.Find();
            ParameterMultiState room = SimulatedUnit.KwlEntry<ParameterMultiState>("Raum", 1);
            ParameterMultiState edit = (ParameterMultiState)room.ShallowCopy();
            // The state's key, not its text, becomes the raw value.
            edit.RawValue = edit.ParameterStates.Single(s => s.Value == "Küche").Key;

            SimulatedUnit.Connect(dev).WriteParameterToDevice(edit);

            // The entry sits at sub-id 1, so the write lands there and sub-id 0 keeps its "9".
            Assert.Equal("7", dev.Parameters[room.ParaId].RawValue(1));
            Assert.Equal("9", dev.Parameters[room.ParaId].RawValue(0));
        }

        [Fact]
        public void UnpluggingTheUnitRaisesConnectionLostOnce()
        {
            KwlModel model = new KwlModel();
            // The model holds a single group and no values to read.
            model.CompleteParameterList.Add(new ParameterGroup { Name = "Gruppe", GroupId = 10, BaseGroupId = 1 });
            int raised = 0;
            ManualResetEventSlim lost = new ManualResetEventSlim();
            // The handler counts with Interlocked and signals lost, because the test thread waits
            // on it while the event may be raised on another thread.
            model.OnDeviceConnectionLost = (s, e) => { Interlocked.Increment(ref raised); lost.Set(); };
            Device dev = SimulatedUnit.Find();
            model.Initialize(null, dev);

            dev.Unplug();

            // Waits up to ten seconds. A crawl after the loss must report false, and the count
            // must still be 1.
            Assert.True(lost.Wait(TimeSpan.FromSeconds(10)));
            Assert.False(model.CrawlParameters());
            Assert.Equal(1, raised);
        }

        [Fact]
        public void DocumentationEntriesAppearForTheFilesOfTheFolder()
        {
            KwlModel model = KwlModel.ReadFromDir("KWL_Content_DE");
            int before = model.CompleteParameterList.Count;
            // The documentation group must take the next group id after the highest one loaded.
            int maxGroupId = model.CompleteParameterList.Max(p => p.GroupId);

            KwlModel.AddDokumentationParameter(model, "Documents");

            // The group is appended right after the loaded entries, followed by one entry per
            // file.
            ParameterBase group = model.CompleteParameterList[before];
            Assert.IsType<ParameterGroup>(group);
            Assert.Equal(2, group.BaseGroupId);
            Assert.Equal(maxGroupId + 1, group.GroupId);
            List<ParameterVirtualMultiState> docs = model.CompleteParameterList.Skip(before + 1).Cast<ParameterVirtualMultiState>().ToList();
            string[] files = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Documents"));
            Assert.NotEmpty(files);
            // Entries follow the full paths in ordinal order; each holds its path as raw value and
            // as the key of its only state.
            Assert.Equal(files.OrderBy(f => f, StringComparer.Ordinal), docs.Select(d => d.RawValue));
            Assert.All(docs, d =>
            {
                Assert.Equal("Anleitung", d.Identifier);
                Assert.Equal(group.GroupId, d.GroupId);
                Assert.Equal(d.RawValue, d.ParameterStates.Single().Key);
            });

            int count = model.CompleteParameterList.Count;
            // A folder that does not exist adds nothing, not even the group.
            KwlModel.AddDokumentationParameter(model, "KeinOrdner");
            Assert.Equal(count, model.CompleteParameterList.Count);
        }
    }
}
