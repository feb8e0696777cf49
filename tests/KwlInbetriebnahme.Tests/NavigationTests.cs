/*
 * Drives MainViewModel through ChangeViewCommand over the KWL content on a simulated unit, and
 * checks which lists, views and buttons each step leaves. Every test gets a fresh unit, model and
 * view model from the constructor. Open selects an entry by name and executes "Edit", which opens
 * a group or a value's editor. Some of the view model's work comes from events or dispatcher calls
 * that do not run under test. There the tests reach non-public members by reflection, or push the
 * views that OK would leave, and then press Back.
 */
using System;
using System.Collections.Generic;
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
    public class NavigationTests
    {
        /// <summary>
        /// Flags for the non-public handler, field, property and method the tests reach by
        /// reflection.
        /// </summary>
        private const BindingFlags Intern = BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly Device dev = SimulatedUnit.Find();
        private readonly Model.Model model;
        private readonly MainViewModel viewModel;

        /// <summary>
        /// The KWL content on the simulated unit after one crawl round, in a view model at home, as
        /// Connect leaves it.
        /// </summary>
        public NavigationTests()
        {
            // The Documents folder adds the documentation entries that one test opens.
            model = Model.Model.AddDokumentationParameter(Model.Model.ReadFromDir("KWL_Content_DE"), "Documents");
            model.Initialize(null, dev);
            model.CrawlParameters();
            viewModel = SimulatedUnit.ViewModel(model);
        }

        private void Open(string name)
        {
            // First match by name, so a name used twice in the content opens its first entry.
            viewModel.SelectedParameter = model.CompleteParameterList.First(p => p.Name == name);
            viewModel.ChangeViewCommand.Execute("Edit");
        }

        private static List<string> Names(IEnumerable<ParameterBase> list)
        {
            return list.Select(p => p.Name).ToList();
        }

        [Fact]
        public void GroupOpenedFromAGroupListsItsOwnSubGroupsAlsoAfterBack()
        {
            Open("Einstellungen");
            List<string> einstellungen = Names(viewModel.ParameterGroupsParameter);
            Assert.Contains("EnOcean", einstellungen);

            Open("WLAN und Netzwerk");
            // Lists the sub-groups of the group just opened, not of the one opened before it.
            Assert.Equal(new[] { "WLAN 1", "WLAN 2", "WLAN 3", "WLAN 4", "WLAN 5" }, Names(viewModel.ParameterGroupsParameter));

            viewModel.ChangeViewCommand.Execute("Back");
            // Back restores the parent's list exactly, and a group opened from there lists its own
            // sub-groups.
            Assert.Equal(einstellungen, Names(viewModel.ParameterGroupsParameter));

            Open("EnOcean");
            Assert.Equal("Sensor anlernen", viewModel.ParameterGroupsParameter.First().Name);
        }

        [Fact]
        public void OperatingModeIsChosenAtHomeWhereTheClearedSelectionLeavesNoHomeButton()
        {
            // The operating-mode entry is reached from the home list, not from a group.
            ParameterBase mode = viewModel.HomeLeftGroupsParameter.Single(p => p is ParameterVirtualMultiStateBetriebsart);

            viewModel.SelectedParameter = mode;
            viewModel.ChangeViewCommand.Execute("Edit");
            Assert.IsType<ParameterVirtualMultiStateEditViewTypeViewModel>(viewModel.SelectedView);
            // Back leaves the list as OK does after a mode write: one pop, selection cleared.
            viewModel.ChangeViewCommand.Execute("Back");

            Assert.IsType<HomeViewTypeViewModel>(viewModel.SelectedView);
            Assert.Null(viewModel.SelectedParameter);
            Assert.False(viewModel.IsHomeButtonVisible);
            // The home list still holds its three entries, in this order, after the editor is
            // left.
            Assert.Equal(new[] { "HomeLuftstufe", "HomeBetriebsart", "HomeJahreszeit" },
                viewModel.HomeLeftGroupsParameter.OfType<ParameterVirtualMultiState>().Select(p => p.Identifier));
        }

        [Fact]
        public void CancellingTheLeaveMessageReturnsToTheGroupViewAsBefore()
        {
            Open("Einstellungen");
            Open("Schalttest");
            var group = (ParameterGroupWithMsgAndAction)viewModel.SelectedParameter;
            // What OK on the enter message leaves behind.
            viewModel.ViewStack.Pop();
            group.ViewState = ParameterGroupWithMsgAndAction.ViewState_e.ViewState_GroupEntered;
            viewModel.ViewStack.Push(new ParameterGroupWithMsgAndActionViewTypeViewModel { Parameter = group });
            // Snapshot of the stack, compared view by view after the message is cancelled.
            List<ViewTypeViewModelBase> before = viewModel.ViewStack.ToList();

            // The first Back brings up the leave message; the second Back cancels it.
            viewModel.ChangeViewCommand.Execute("Back");
            Assert.IsType<MessageViewTypeViewModel>(viewModel.SelectedView);
            viewModel.ChangeViewCommand.Execute("Back");

            Assert.Equal(before, viewModel.ViewStack.ToList());
            Assert.Same(group, viewModel.SelectedParameter);
            Assert.Equal(ParameterGroupWithMsgAndAction.ViewState_e.ViewState_GroupEntered, group.ViewState);
            Assert.True(viewModel.IsHomeButtonVisible);
        }

        [Fact]
        public void AfterTheUnitIsLostNoButtonShowsAndTheNextConnectionListsItsOwnMenu()
        {
            var lost = new ManualResetEventSlim();
            // Binds the view model's non-public handler, so the test can both run it and learn
            // when it has run.
            var handler = (EventHandler)typeof(MainViewModel).GetMethod("DeviceConnectionLost", Intern).CreateDelegate(typeof(EventHandler), viewModel);
            model.OnDeviceConnectionLost = (s, e) => { handler(s, e); lost.Set(); };
            Assert.NotEmpty(viewModel.HomeLeftGroupsParameter);
            Assert.NotEmpty(viewModel.RootGroupsParameter);
            Open("Einstellungen");
            Open("Bypass");
            Open("Bypassbetrieb");
            // A value editor three levels deep shows OK before the unit is lost.
            Assert.True(viewModel.IsOkButtonVisible);

            dev.Unplug();

            Assert.True(lost.Wait(TimeSpan.FromSeconds(10)));
            Assert.IsType<ConnectionViewTypeViewModel>(viewModel.SelectedView);
            Assert.False(viewModel.IsOkButtonVisible);
            Assert.False(viewModel.IsBackButtonVisible);
            Assert.False(viewModel.IsHomeButtonVisible);

            // Connect again, to a unit of another type.
            typeof(MainViewModel).GetField("KwlModel", Intern).SetValue(viewModel, Model.Model.ReadFromDir("DLZO_Content_DE"));
            // Popping the connection view leads to home and root lists from the model now in the
            // field; none of their entries may belong to the lost model.
            viewModel.ViewStack.Pop();
            Assert.NotEmpty(viewModel.HomeLeftGroupsParameter);
            Assert.DoesNotContain(viewModel.HomeLeftGroupsParameter, p => model.CompleteParameterList.Any(q => ReferenceEquals(p, q)));
            Assert.DoesNotContain(viewModel.RootGroupsParameter, p => model.CompleteParameterList.Any(q => ReferenceEquals(p, q)));
        }

        [Fact]
        public void OkShowsForAnOnOffValueTheWlanChoiceAndAReceivedSensor()
        {

            Open("Sommerbypass");
            Assert.IsType<ParameterEditViewTypeViewModel>(viewModel.SelectedView);
            Assert.True(viewModel.IsOkButtonVisible);

            Open("Mit diesem WLAN verbinden");
            Assert.IsType<ParameterWlanSsidSelectViewTypeViewModel>(viewModel.SelectedView);
            Assert.True(viewModel.IsOkButtonVisible);

            Open("Anlernmodus");
            // Without a received sensor, the teach-in view offers no OK.
            Assert.False(viewModel.IsOkButtonVisible);
            var raised = new List<string>();
            // Records property names, so the test sees that a change of IsOkButtonVisible was
            // announced and not only that its value changed.
            viewModel.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            // The state byte the crawl reads when the unit reports a received sensor (981 = 2);
            // the crawl hands it over through the WPF dispatcher, which does not run here.
            typeof(ParameterEnOceanAnlernmodus).GetProperty("LearnState", Intern).SetValue(viewModel.SelectedParameter, (byte)2);
            // What the teach-in view runs when its info text changes.
            viewModel.ChangeViewCommand.Execute("CheckIfOkButtonVisible");

            Assert.Contains("IsOkButtonVisible", raised);
            Assert.True(viewModel.IsOkButtonVisible);
        }

        [Fact]
        public void FactoryResetAndDocumentListsOpenAtAStateAfterACrawlRound()
        {
            // Non-public, so it is called by reflection with a fresh ParameterCrawler on the unit.
            MethodInfo createValueString = typeof(ParameterVirtualMultiState).GetMethod("CreateValueString", Intern);

            List<ParameterVirtualMultiState> lists = model.CompleteParameterList.OfType<ParameterVirtualMultiState>()
                .Where(p => p.Identifier == "Werkseinstellung" || p.Identifier == "Anleitung").ToList();
            // Both kinds must exist, with the factory-reset list ahead of the documentation lists.
            Assert.Equal(new[] { "Werkseinstellung", "Anleitung" }, lists.Select(p => p.Identifier).Distinct());

            foreach (ParameterVirtualMultiState list in lists)
            {
                // The path the entry was loaded with, kept for comparison after the crawl value is
                // set.
                string path = list.RawValue;
                // The value a crawl round gives the entry (it hands it over through the WPF
                // dispatcher, which does not run here).
                list.RawValue = (string)createValueString.Invoke(list, new object[] { list.Identifier, new ParameterCrawler(dev) });
                viewModel.SelectedParameter = list;
                viewModel.ChangeViewCommand.Execute("Edit");

                Assert.NotNull(viewModel.SelectedValueString);
                // A documentation list opens at the state keyed by its file path; the
                // factory-reset list opens at key "0".
                Assert.Equal(list.Identifier == "Anleitung" ? path : "0", viewModel.SelectedValueString.Key);
                // Back closes the editor before the next list is opened.
                viewModel.ChangeViewCommand.Execute("Back");
            }
        }
    }
}
