using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterZpDaySelectionView.
    /// </summary>
    public partial class ParameterZpDaySelectionView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterZpDaySelectionView"/> class.
        /// </summary>
        public ParameterZpDaySelectionView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
