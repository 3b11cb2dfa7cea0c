using System.Windows;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents
{
    /// <summary>
    /// A view paired with the model that it was located for.
    /// </summary>
    public class LocatedView<TLocatable> where TLocatable : class
    {
        /// <summary>
        /// Creates a located view.
        /// </summary>
        /// <param name="element">The view.</param>
        /// <param name="obj">The model that the view was located for.</param>
        public LocatedView(FrameworkElement element, TLocatable obj)
        {
            Element = element;
            Object = obj;
        }

        /// <summary>
        /// Gets the view.
        /// </summary>
        public FrameworkElement Element { get; }

        /// <summary>
        /// Gets the model that the view was located for.
        /// </summary>
        public TLocatable Object { get; }
    }
}
