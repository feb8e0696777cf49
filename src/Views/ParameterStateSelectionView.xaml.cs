using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterStateSelectionView.
    /// </summary>
    public partial class ParameterStateSelectionView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterStateSelectionView"/> class.
        /// </summary>
        public ParameterStateSelectionView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
