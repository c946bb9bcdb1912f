// Stand-in for I2 Localization's ILocalizationParamsManager (namespace I2.Loc): whatever supplies values for the
// {[NAME]} parameters inside translations. Global ones sit in LocalizationManager.ParamManagers; local ones are
// components on the object whose text is localized.
namespace I2.Loc
{
    public interface ILocalizationParamsManager
    {
        /// <summary>The value for the parameter, or null when this manager does not know it.</summary>
        string GetParameterValue(string Param);
    }
}
