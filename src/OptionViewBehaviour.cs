using Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents;
using Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents.Navigation;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.Behaviours
{
    /// <summary>
    /// Defines an behaviour that makes the element in which it is used
    /// display a View from a IDisplayable ItemsSource.
    /// </summary>
    public class OptionViewBehaviour : ViewLocatorBehaviour<IDisplayable>
    {
    }
}
