/*
 * Selects German as the app language and merges its dictionary before InitializeComponent, then
 * binds a new MainViewModel and sets the window title.
 */
using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			App.Language = App.AppLanguages.DEUTSCH;
			App.Instance.ChangeLanguage(App.AppLanguages.DEUTSCH);
			this.InitializeComponent();
			this.DataContext = new ViewModel.MainViewModel();
			this.Title = "WS 75 Inbetriebnahme";
		}
	}
}
