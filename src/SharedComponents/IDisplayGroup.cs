namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.SharedComponents
{
    /// <summary>
    /// Defines a model that is displayed as a group of options.
    /// </summary>
    public interface IDisplayGroup
    {
    }
}
