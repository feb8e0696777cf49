using System.Windows;
using System.Windows.Controls;
using KwlInbetriebnahme.UIServices;


namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ConnectionView.
    /// </summary>
    public partial class ConnectionView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionView"/> class.
        /// </summary>
        public ConnectionView()
        {
            // Loads the XAML markup; any handler or named element declared there is wired up only
            // by this call.
            this.InitializeComponent();
        }
        #endregion

        private void USB_Click_1(object sender, RoutedEventArgs e)
        {
          
        }
    }
}
