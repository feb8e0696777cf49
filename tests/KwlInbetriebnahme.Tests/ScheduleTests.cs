/*
 * Tests the week schedule. ZeitprogrammEdit edits one day of four segments in quarter-hour steps.
 * ParameterScheduleEdit and ParameterScheduleCopy read the week from a simulated unit and write
 * edited or copied days back. The MainViewModel views for day selection and segment editing are
 * tested as well. A day is stored on the unit as twelve sub-ids, start, end and level for each
 * segment, and ReadWeek loads the days from id 1600 on. Edits made through SelectedElementType,
 * SelectedTime or SelectedParameterState reach the day only when SetzeZeitImZeitprogramm or
 * SetzeLuftstufeImZeitprogramm runs, as OK does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;
using KwlInbetriebnahme.Model;
using KwlInbetriebnahme.ViewModel;
using Xunit;

namespace KwlInbetriebnahme.Tests
{
    public class ScheduleTests
    {
        // The simulated unit's week: Monday 1600 to Sunday 1606, twelve sub-ids per day.
        private const string Werktag = "24|32|3|32|68|2|68|88|3|88|96|2";
        private const string Wochenende = "0|32|2|32|40|3|40|88|3|88|96|2";

        /// <summary>
        /// Joins sub-ids 0 to 11 of the day's id in the same form as the constants.
        /// </summary>
        private static string DayOnUnit(Device dev, int day)
        {
            DeviceParameter p = dev.Parameters[(ushort)(1600 + day)];
            return string.Join("|", Enumerable.Range(0, 12).Select(s => p.RawValue((ushort)s)));
        }

        private static T ReadWeek<T>(Device dev, T parameter) where T : ParameterBase
        {
            // The first day's id, from which the read takes the whole week.
            parameter.ParaId = 1600;
            parameter.ReadFromDevice(dev, new ParameterCrawler(dev));
            return parameter;
        }

        [Theory]
        [InlineData(8, 44, 34)]
        [InlineData(23, 59, 96)]
        public void TimeEditRoundsDownToQuarterHourAndTakes2359As2400(int h, int m, byte step)
        {
            // 8:44 is 524 minutes, which is 34 whole quarter hours with 14 minutes dropped; 23:59
            // would round down to 95 but is taken as 96, the end of the day.
            var zp = new ZeitprogrammEdit();
            zp.SelectedElementType = ZpSelectedElementType.EndZeitSeg3;
            zp.SelectedTime = new TimeSpan(h, m, 0);

            zp.SetzeZeitImZeitprogramm();

            Assert.Equal(step, zp.Tag.Segment[2].EndZeit);
            // Setting the end leaves the segment's start at 0.
            Assert.Equal(0, zp.Tag.Segment[2].StartZeit);
        }

        [Fact]
        public void LevelEditSetsChosenLevelAndOkWithoutChoiceKeepsSegment()
        {
            var zp = new ZeitprogrammEdit();
            zp.ParameterStates = Enumerable.Range(0, 5).Select(i => new ParameterValueState { Key = i.ToString(), Value = "L" + i }).ToList();
            zp.Tag.Segment[1].Luftstufe = 2;
            zp.Tag.Segment[3].StartZeit = 88;

            zp.SelectedElementType = ZpSelectedElementType.LuftstufeSeg2;
            // Choosing a level element preselects the segment's current level, here key "2".
            Assert.Equal("2", zp.SelectedParameterState.Key);
            zp.SelectedParameterState = zp.ParameterStates[4];
            zp.SetzeLuftstufeImZeitprogramm();
            Assert.Equal(4, zp.Tag.Segment[1].Luftstufe);

            // OK without a new choice keeps the value shown, also after an earlier edit.
            zp.SelectedElementType = ZpSelectedElementType.LuftstufeSeg1;
            zp.SetzeLuftstufeImZeitprogramm();
            // Segment 1 was never set and keeps level 0.
            Assert.Equal(0, zp.Tag.Segment[0].Luftstufe);
            zp.SelectedElementType = ZpSelectedElementType.StartZeitSeg4;
            // Start 88 is shown as 22:00, 88 quarter hours into the day.
            Assert.Equal(new TimeSpan(22, 0, 0), zp.SelectedTime);
            zp.SetzeZeitImZeitprogramm();
            Assert.Equal(88, zp.Tag.Segment[3].StartZeit);
        }

        [Fact]
        public void ReadingFillsWeekAndCurrentDayIsFirstChosenDay()
        {
            ParameterScheduleEdit schedule = ReadWeek(SimulatedUnit.Find(), new ParameterScheduleEdit());

            // Index 5 is Saturday, a weekend day whose second segment ends at 40.
            schedule.AuswahlTageBoolean[5] = true;
            Assert.Equal(40, schedule.ZeitprogrammAktuellerTag.Segment[1].EndZeit);

            // Adding Tuesday at index 1 makes it the first chosen day, so the shown day switches
            // to the workday values.
            schedule.AuswahlTageBoolean[1] = true;
            Assert.Equal(24, schedule.ZeitprogrammAktuellerTag.Segment[0].StartZeit);
            Assert.Equal(3, schedule.ZeitprogrammAktuellerTag.Segment[2].Luftstufe);
        }

        [Fact]
        public void WriteLandsDayOnEachChosenDayAndLeavesOthers()
        {
            Device dev = SimulatedUnit.Find();
            ParameterScheduleEdit schedule = ReadWeek(dev, new ParameterScheduleEdit());
            var zp = new ZeitprogrammEdit();
            // Segment s runs from s*20 to s*20+10 at level s+1, which gives the string checked
            // below.
            for (int s = 0; s < 4; s++)
                zp.Tag.Segment[s] = new ZeitprogrammSegment { StartZeit = (byte)(s * 20), EndZeit = (byte)(s * 20 + 10), Luftstufe = (byte)(s + 1) };
            // Monday and Sunday are chosen; the other days must keep what the unit held.
            zp.AuswahlTage = new[] { true, false, false, false, false, false, true };
            schedule.StoreZp = zp;

            schedule.WriteToDevice(dev);

            string neu = "0|10|1|20|30|2|40|50|3|60|70|4";
            Assert.Equal(neu, DayOnUnit(dev, 0));
            Assert.Equal(neu, DayOnUnit(dev, 6));
            Assert.Equal(Werktag, DayOnUnit(dev, 1));
            Assert.Equal(Wochenende, DayOnUnit(dev, 5));
        }

        [Fact]
        public void CopyLandsSourceDayOnTargetDays()
        {
            Device dev = SimulatedUnit.Find();
            ParameterScheduleCopy copy = ReadWeek(dev, new ParameterScheduleCopy());
            copy.AuswahlTageBoolean[6] = true;
            var zp = new ZeitprogrammEdit();
            // The Sunday read from the unit is the source, and DeepClone gives zp a day object of
            // its own.
            zp.Tag = copy.ZeitprogrammAktuellerTag.DeepClone();
            // Targets Monday and Wednesday; Tuesday must stay a workday.
            zp.AuswahlTargetTage = new[] { true, false, true, false, false, false, false };
            copy.StoreZp = zp;

            copy.WriteToDevice(dev);

            Assert.Equal(Wochenende, DayOnUnit(dev, 0));
            Assert.Equal(Wochenende, DayOnUnit(dev, 2));
            Assert.Equal(Werktag, DayOnUnit(dev, 1));
        }

        [Fact]
        public void GraphPointsFollowSegments()
        {
            ParameterScheduleEdit schedule = ReadWeek(SimulatedUnit.Find(), new ParameterScheduleEdit());

            schedule.CreateGraphDataFromSchedule(schedule.ZeitprogrammAktuellerTag);

            string punkte = string.Join(" ", schedule.GraphData.Select(p => p.IndependentValue + "=" + p.DependentValue));
            // Each segment gives a point at its start and at its end with its level, so segment
            // borders show as steps, and 96 is drawn as 23:59.
            Assert.Equal("06:00=3 08:00=3 08:00=2 17:00=2 17:00=3 22:00=3 22:00=2 23:59=2", punkte);
        }

        [Fact]
        public void BackFromSegmentEditReturnsToEmptyDaySelection()
        {
            var vm = new MainViewModel();
            vm.ViewStack.Pop();
            var schedule = new ParameterScheduleEdit { Name = "Zeitprogramm" };
            vm.SelectedParameter = schedule;
            // Edit gives the view model an EditParameter apart from the selected entry, and the
            // test sets the state on both.
            vm.ChangeViewCommand.Execute("Edit");
            ((ParameterScheduleEdit)vm.EditParameter).AuswahlTageBoolean[3] = true;
            // What OK in day selection leaves behind.
            schedule.ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;
            ((ParameterScheduleEdit)vm.EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;
            vm.ViewStack.Push(new ParameterZpEditViewTypeViewModel { Parameter = schedule });

            // Back from the segment editor returns to day selection and clears the days chosen on
            // the copy.
            vm.ChangeViewCommand.Execute("Back");

            Assert.IsType<ParameterZpDaySelectionViewTypeViewModel>(vm.SelectedView);
            var copy = (ParameterScheduleEdit)vm.EditParameter;
            Assert.Equal(ZpViewState_e.ZP_VIEW_STATE_DAY_SELECTION, copy.ViewState);
            Assert.DoesNotContain(true, copy.AuswahlTageBoolean);
        }

        [Fact]
        public void TypedTimeIsAnsweredBackUntilOk()
        {
            var zp = new ZeitprogrammEdit();
            zp.Tag.Segment[2].StartZeit = 68;
            zp.SelectedElementType = ZpSelectedElementType.StartZeitSeg3;

            // The time box reads the value back after each update.
            zp.SelectedTime = new TimeSpan(7, 10, 0);

            // The typed time is shown back as typed, while the segment keeps 68 until OK applies
            // it.
            Assert.Equal(new TimeSpan(7, 10, 0), zp.SelectedTime);
            Assert.Equal(68, zp.Tag.Segment[2].StartZeit);
        }

        [Fact]
        public void BackFromValueEditorKeepsDayChoiceAndEdits()
        {
            var vm = new MainViewModel();
            vm.ViewStack.Pop();
            ParameterScheduleEdit schedule = ReadWeek(SimulatedUnit.Find(), new ParameterScheduleEdit { Name = "Zeitprogramm" });
            vm.SelectedParameter = schedule;
            vm.ChangeViewCommand.Execute("Edit");
            var copy = (ParameterScheduleEdit)vm.EditParameter;
            copy.AuswahlTageBoolean[4] = true;
            // What OK in day selection and OK on a new level for segment 2 leave behind.
            vm.SelectedZp.Tag = copy.ZeitprogrammAktuellerTag.DeepClone();
            vm.SelectedZp.Tag.Segment[1].Luftstufe = 4;
            schedule.ViewState = copy.ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;
            vm.ViewStack.Push(new ParameterZpEditViewTypeViewModel { Parameter = schedule });

            // Opens the start-time editor of segment 3, where a time is typed but not confirmed.
            vm.ChangeViewCommand.Execute("ZpEditStartSeg3");
            vm.SelectedZp.SelectedTime = new TimeSpan(7, 10, 0);
            // Back leaves only that editor: the copy, its day choice and the level edit stay, and
            // the unconfirmed time is not applied.
            vm.ChangeViewCommand.Execute("Back");

            // The next OK goes from this copy's EDIT_VALUES to the plot of SelectedZp's day.
            Assert.IsType<ParameterZpEditViewTypeViewModel>(vm.SelectedView);
            Assert.Same(copy, vm.EditParameter);
            Assert.Equal(ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES, copy.ViewState);
            Assert.True(copy.AuswahlTageBoolean[4]);
            Assert.Equal(4, vm.SelectedZp.Tag.Segment[1].Luftstufe);
            Assert.Equal(68, vm.SelectedZp.Tag.Segment[2].StartZeit);
        }
    }
}
