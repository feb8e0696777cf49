using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for MessageView.
    /// </summary>
    public partial class MessageView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageView"/> class.
        /// </summary>
        public MessageView()
        {
            // InitializeComponent builds the message view from XAML; named elements exist only
            // after this.
            this.InitializeComponent();
        }
        #endregion
    }
}
