namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents.Navigation
{
    /// <summary>
    /// Defines a model that is displayed as an option.
    /// </summary>
    public interface IDisplayable
    {
    }
}
