using Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents;
using System.Collections.ObjectModel;
using System.Windows;

namespace Example
{
    /// <summary>
    /// The main window, which shows a view for each of two option groups.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Creates the window with its groups as its DataContext.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            DataContext = new ObservableCollection<IDisplayGroup>
            {
                new OptionGroup("Units", new Option("Millimetres")),
                new OptionGroup("Colour", new Option("Red"), new Option("Green"), new Option("Blue"))
            };
        }
    }
}
