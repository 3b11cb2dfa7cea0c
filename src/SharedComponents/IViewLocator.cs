using System.Collections.Generic;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents
{
    /// <summary>
    /// Defines a service that locates the views of models.
    /// </summary>
    public interface IViewLocator<TLocatable> where TLocatable : class
    {
        /// <summary>
        /// Locates a view for each of the given models.
        /// </summary>
        /// <param name="models">The models whose views are located.</param>
        /// <returns>The located views, each paired with its model.</returns>
        IEnumerable<LocatedView<TLocatable>> GetViews(IEnumerable<TLocatable> models);
    }
}
