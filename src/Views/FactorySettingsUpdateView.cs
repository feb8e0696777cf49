using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for FactorySettingsUpdateView.
    /// </summary>
    public partial class FactorySettingsUpdateView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FactorySettingsUpdateView"/> class.
        /// </summary>
        public FactorySettingsUpdateView()
        {
            // InitializeComponent builds the view from its XAML markup; named elements are unset
            // before this call.
            this.InitializeComponent();
        }
        #endregion
    }
}
