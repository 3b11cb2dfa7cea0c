using Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents;
using System.Windows;
using System.Windows.Controls;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.Behaviours
{
    /// <summary>
    /// Defines an behaviour that makes the element in which it is used
    /// display a View from a IDisplayGroup ItemsSource.
    /// </summary>
    public class OptionGroupViewBehaviour : ViewLocatorBehaviour<IDisplayGroup>
    {

    }
}
