using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents;
using Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents.Navigation;
using System.Windows;

namespace Example
{
    /// <summary>
    /// The example application, which registers the view locators that the behaviours resolve.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Sets the service locator and registers a view locator for each model type.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            SimpleIoc.Default.Register<IViewLocator<IDisplayable>, ViewLocator<IDisplayable>>();
            SimpleIoc.Default.Register<IViewLocator<IDisplayGroup>, ViewLocator<IDisplayGroup>>();

            base.OnStartup(e);
        }
    }
}
