using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using KwlInbetriebnahme.UIServices;


namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for EnOceanEditView.
    /// </summary>
    public partial class EnOceanEditView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EnOceanEditView"/> class.
        /// </summary>
        public EnOceanEditView()
        {
            // Loads the XAML markup and hooks up every handler it names; a method below cannot be
            // removed while markup still names it.
            this.InitializeComponent();
        }
        #endregion

        private void Grid_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            CheckIfOkButtonVisible();
        }

        private void TextBlock_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            CheckIfOkButtonVisible();
        }

        /// <summary>
        /// The crawl changed the teach-in state (or the user clicked its values): the window's OK
        /// button asks the parameter again whether a received sensor can be saved.
        /// </summary>
        private void CheckIfOkButtonVisible()
        {
            ViewModel.MainViewModel viewModel = DataContext as ViewModel.MainViewModel;
            if (viewModel != null)
                viewModel.ChangeViewCommand.Execute("CheckIfOkButtonVisible");
        }
    }
}
