using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterStringEditView.
    /// </summary>
    public partial class ParameterStringEditView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterStringEditView"/> class.
        /// </summary>
        public ParameterStringEditView()
        {
            // Loads the XAML markup for this view; named elements and bindings are created only by
            // this call.
            this.InitializeComponent();
        }
        #endregion
    }
}
