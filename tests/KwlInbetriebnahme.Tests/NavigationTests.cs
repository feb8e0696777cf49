using KwlInbetriebnahme.Model;
using KwlInbetriebnahme.ViewModel;
using Xunit;

namespace KwlInbetriebnahme.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void EditOnBinaryPushesEditViewAndBackPopsIt()
        {
            MainViewModel viewModel = new MainViewModel();
            // Connect removes the connection view and leaves home.
            viewModel.ViewStack.Pop();
            viewModel.SelectedParameter = new ParameterBinary { Name = "Schalter", RawValue = "0" };

            viewModel.ChangeViewCommand.Execute("Edit");

            Assert.IsType<ParameterEditViewTypeViewModel>(viewModel.SelectedView);
            Assert.True(viewModel.IsBackButtonVisible);

            viewModel.ChangeViewCommand.Execute("Back");

            Assert.IsType<HomeViewTypeViewModel>(viewModel.SelectedView);
            Assert.Null(viewModel.SelectedParameter);
            Assert.False(viewModel.IsBackButtonVisible);
        }
    }
}
